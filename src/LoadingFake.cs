using UnityEngine;

public class LoadingFake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 100 degrees per second clockwise about z, one turn every 3.6 seconds.
        gameObject.transform.Rotate(0, 0, -100 * Time.deltaTime);
    }
}
