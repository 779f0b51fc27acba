using UnityEngine;

/// <summary>
/// Marks a part as the hood: MeshDeformer.Crush throws it up.
/// </summary>
public class HoodCar : MonoBehaviour {
}
