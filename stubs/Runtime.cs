// Stand-in for the Unity engine's time, input, saved settings, log, meshes, sound and the coroutine wait:
// one frame is 1/60 s, the host sets the input for a frame, there is no sound device or renderer.
using System.Globalization;

namespace UnityEngine;

public static class Time {
    public static float timeScale = 1;
    public static float time { get; internal set; }
    /// <summary>
    /// A fixed 1/60 s scaled by timeScale, unlike Unity, which measures each frame's real length.
    /// </summary>
    public static float deltaTime => timeScale / 60;
}

public enum KeyCode { Escape }

public static class Input {
    public static readonly HashSet<KeyCode> keysDown = new();
    public static bool mouseButtonUp;
    public static float mouseX;
    public static Vector3 mousePosition;

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

    public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;

    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

    internal static void Clear() {
        keysDown.Clear();
        mouseButtonUp = false;
        mouseX = 0;
    }
}

public static class PlayerPrefs {
    static Dictionary<string, object> values;

    static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

    static Dictionary<string, object> Values {
        get {
            if (values != null) return values;
            values = new();
            if (File.Exists(Path))
                foreach (var fields in File.ReadAllLines(Path).Select(l => l.Split('\t')))
                    values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2]) : float.Parse(fields[2], CultureInfo.InvariantCulture);
            return values;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) => Values.GetValueOrDefault(key) is int i ? i : defaultValue;

    public static float GetFloat(string key, float defaultValue = 0) => Values.GetValueOrDefault(key) is float f ? f : defaultValue;

    public static void SetInt(string key, int value) => Values[key] = value;

    public static void SetFloat(string key, float value) => Values[key] = value;

    public static void DeleteAll() => Values.Clear();

    public static void Save() => File.WriteAllLines(Path, Values.Select(v =>
        v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

    public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
}

public class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Mesh {
    Vector3[] points = { };

    public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
    public int vertexCount => points.Length;

    /// <summary>
    /// Has no effect here, unlike Unity, which recomputes the normals from the triangles.
    /// </summary>
    public void RecalculateNormals() { }

    public void RecalculateBounds() { }
}

public class MeshFilter : Component {
    public Mesh mesh = new();
}

public class AudioSource : Component {
    public bool isPlaying { get; private set; }

    /// <summary>
    /// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that doesn't
    /// loop ends.
    /// </summary>
    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class Sprite : Object { }

public class WebCamTexture { }
