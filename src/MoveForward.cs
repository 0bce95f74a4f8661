/*
 * Launches this object once along an object tagged rocketPos, then destroys it on its first
 * collision or after ten seconds, whichever comes first.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{

    GameObject target;
    int moveSpeed = 50;

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("rocketPos");
        transform.rotation = target.transform.rotation;
        transform.GetComponent<Rigidbody>().AddForce(target.transform.forward * 20000);
        Invoke("DestroyRocket", 10f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void DestroyRocket()
    {
        Destroy(transform.gameObject);
    }
    void OnCollisionEnter()
    {
        Destroy(transform.gameObject);
    }

}
