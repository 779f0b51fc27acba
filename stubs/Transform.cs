// Stand-in for the Unity engine's Transform: a parent chain with position, rotation and scale.
namespace UnityEngine;

public class Transform : Component {
    Transform parentTransform;
    internal readonly List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);

    public Transform parent {
        get => parentTransform;
        // Keeps the world position and rotation across a change of parent, but localScale stays as
        // it was, unlike Unity, whose parent setter also adjusts localScale to keep the world
        // scale.
        set {
            Vector3 world = position;
            Quaternion turn = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
            rotation = turn;
        }
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public Vector3 position {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Quaternion rotation {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    public Vector3 up => rotation * Vector3.up;

    public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);

    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

    public void Translate(Vector3 translation) => position += rotation * translation;

    Vector3 TransformPoint(Vector3 point) {
        Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
        return parent == null ? p : parent.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint(Vector3 point) => Unscale(InverseTransformDirection(point - position));

    public Vector3 InverseTransformVector(Vector3 vector) => Unscale(InverseTransformDirection(vector));

    public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

    Vector3 Unscale(Vector3 v) => Vector3.Scale(v, new Vector3(1 / lossyScale.x, 1 / lossyScale.y, 1 / lossyScale.z));
}
