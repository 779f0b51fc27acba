// Stand-in for the image effect of the Camera Filter Pack asset: with no renderer it has nothing to do.
using UnityEngine;

public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour { }
