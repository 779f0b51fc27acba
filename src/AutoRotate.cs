using UnityEngine;

public class AutoRotate : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        // Turns 20 degrees per second about y, so a full turn takes 18 seconds.
        transform.Rotate(0, 20 * Time.deltaTime, 0);
    }
}
