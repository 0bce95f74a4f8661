using UnityEngine;
using UnityEngine.SceneManagement;

public class RCC_ResetScene : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Releasing R reloads the active scene by build index and drops all runtime state.
        if (Input.GetKeyUp(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
	
	}
}
