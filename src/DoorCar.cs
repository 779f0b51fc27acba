using UnityEngine;

/// <summary>
/// Marks a part as a door: MeshDeformer.Crush throws a left door to -x, a right one to +x.
/// </summary>
public class DoorCar : MonoBehaviour {

    public bool leftRightDoor;
}
