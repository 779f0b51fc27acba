/*
 * Gives its rigidbody one push along the local direction times speed at start, then destroys
 * itself on any collision.
 */
using UnityEngine;

public class Crusher : MonoBehaviour {

    public float speed;
    public Vector3 direction;

    // Use this for initialization
    void Start () {
        GetComponent<Rigidbody>().AddRelativeForce(direction * speed);
    }

    void OnCollisionEnter(Collision collision){
        Destroy(gameObject);
    }

}
