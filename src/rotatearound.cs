using UnityEngine;

public class rotatearound : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 20 degrees per second about the local x axis, one full turn every 18 seconds at
        // any frame rate.
        transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * 20);
    }
}
