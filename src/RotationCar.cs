using UnityEngine;

/// <summary>
/// Turns the car about y while UserActions reports a drag, and sends taps on the car to its parts:
/// in crashing mode to the part's MeshDeformer, else to a wheel's WheelCar.
/// </summary>
public class RotationCar : MonoBehaviour {

    public int speed = 5;
    public float lerpSpeed;

    [HideInInspector]
    public bool isCrashing;
    [HideInInspector]
    public bool isDragging;
    [HideInInspector]
    public bool isClicked = true;

    private float angle;
    private float targetAngle;

    void Start () {
        // The speed saved by the settings panel wins over the inspector value.
        speed = (int)PlayerPrefs.GetFloat("Speed", speed);
        lerpSpeed = speed;
    }

    void Update () {
        if (isDragging)
        {
            targetAngle += Input.GetAxis("Mouse X") * speed;
        }
        angle = Mathf.Lerp(angle, targetAngle, lerpSpeed * Time.deltaTime);
        transform.rotation = Quaternion.Euler(0, angle, 0);

        // UserActions clears isClicked while dragging, so the end of a drag is no tap.
        RaycastHit hit;
        if (Input.GetMouseButtonUp(0) && isClicked && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            MeshDeformer deformer = hit.transform.GetComponent<MeshDeformer>();
            WheelCar wheel = hit.transform.GetComponent<WheelCar>();
            if (isCrashing && deformer)
            {
                deformer.Crush(hit.transform.GetComponent<MeshFilter>(), hit.transform.gameObject);
            }
            else if (wheel)
            {
                if (wheel.target == 0)
                    wheel.open = true;
                else
                    wheel.close = true;
            }
        }
    }
}
