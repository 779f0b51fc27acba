// Stand-in for the Unity engine's physics and camera: no physics engine. Rigidbody only keeps the
// velocity that forces give it, the host hands collisions in with SendMessage, and Raycast tests
// box colliders; the camera has no projection (a screen pixel is a world unit).
namespace UnityEngine;

public class Rigidbody : Component {
    public bool isKinematic;
    public Vector3 velocity;

    // One fixed step of 0.02 s on a body of mass 1.
    public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force * 0.02f;
}

public class Collider : Component { }

public struct ContactPoint {
    public Vector3 point, normal;
}

public class Collision {
    public ContactPoint[] contacts;
    public Vector3 relativeVelocity;
}

public struct Ray {
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
    public Collider collider;
    public Transform transform => collider.transform;
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hit) {
        hit = default;
        float nearest = float.MaxValue;
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy)) {
            var box = g.GetComponent<Collider>();
            if (box == null) continue;
            Vector3 low = g.transform.position - Abs(g.transform.lossyScale) / 2, high = low + Abs(g.transform.lossyScale);
            float enter = 0, exit = float.MaxValue;
            for (int axis = 0; axis < 3; axis++) {
                float o = Get(ray.origin, axis), d = Get(ray.direction, axis), a = (Get(low, axis) - o) / d, b = (Get(high, axis) - o) / d;
                if (d == 0) {
                    if (o < Get(low, axis) || o > Get(high, axis)) exit = -1;
                    continue;
                }
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            if (enter <= exit && enter < nearest) {
                nearest = enter;
                hit.collider = box;
            }
        }
        return hit.collider != null;
    }

    static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

    static Vector3 Abs(Vector3 v) => new(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
}

public class Camera : Component {
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 position) => new(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
}
