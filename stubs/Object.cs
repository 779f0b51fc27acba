// Stand-in for the Unity engine's objects and frame loop: no editor, no renderer; the host builds
// scenes from code and calls Engine.Frame. Leaves out everything that src/ and example/ don't call.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal bool destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    public static void Destroy(Object o) => Engine.destroying.Add(o);
}

public class GameObject : Object {
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public string tag = "Untagged";

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// This only sets a flag: no OnEnable or OnDisable runs, and Awake waits for a frame, unlike
    /// Unity, which runs them inside SetActive.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Awake waits for the next frame or scene load, unlike Unity, which calls it inside
    /// AddComponent on an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Reaches the behaviours of an inactive object too and ignores a missing method, unlike Unity,
    /// which skips inactive objects and by default logs an error when nothing receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value) {
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            Engine.Call(b, methodName, value);
    }

    static IEnumerable<GameObject> Active => Engine.objects.Where(g => g && g.activeInHierarchy);

    public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);

    /// <summary>
    /// A tag that is not defined gives null here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);

    public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

    public static void print(object message) => Debug.Log(message);
}

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }

/// <summary>The host's side of the engine: the build list, the active scene's objects and the frame loop.</summary>
public static class Engine {
    internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; public int frame; }

    public static readonly List<(string name, Action build)> scenes = new();
    public static List<GameObject> objects { get; private set; } = new();
    internal static readonly List<Object> destroying = new();
    internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new();
    static readonly List<Routine> routines = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    internal static int frameCount, sceneIndex;
    internal static int? loading;
    internal static AsyncOperation loadingAsync;

    public static void Frame() {
        frameCount++;
        Time.time += Time.deltaTime;
        Awake();
        var live = Behaviours();
        foreach (var b in live.Where(Live))
            if (!b.started) { b.started = true; Call(b, "Start"); }
        foreach (var b in live.Where(Live))
            Call(b, "Update");
        // Runs once a frame unless time is stopped, unlike Unity, which runs FixedUpdate per 0.02
        // s of game time, so zero or more times a frame.
        if (Time.timeScale != 0)
            foreach (var b in live.Where(Live))
                Call(b, "FixedUpdate");
        foreach (var r in routines.ToList())
            if (r.frame < frameCount && Time.time >= r.until) {
                routines.Remove(r);
                if (r.owner) Resume(r);
            }
        foreach (var i in invokes.ToList())
            if (Time.time >= i.time) {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
        foreach (var o in destroying.ToList())
            Kill(o);
        destroying.Clear();
        Input.Clear();
        if (loadingAsync != null && loadingAsync.allowSceneActivation)
            loading = loadingAsync.scene;
        if (loading is int index)
            Load(index);
    }

    static void Load(int index) {
        foreach (var g in objects.ToList())
            Kill(g);
        loading = null;
        loadingAsync = null;
        routines.Clear();
        invokes.Clear();
        objects = new List<GameObject>();
        sceneIndex = index;
        scenes[index].build();
        Awake();
    }

    static List<MonoBehaviour> Behaviours() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    static bool Live(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

    static void Awake() {
        foreach (var b in Behaviours())
            if (!b.awoken && Live(b)) { b.awoken = true; Call(b, "Awake"); }
    }

    static void Kill(Object o) {
        o.destroyed = true;
        if (o is Component c) { c.gameObject.components.Remove(c); return; }
        var g = (GameObject)o;
        objects.Remove(g);
        g.transform.parent?.children.Remove(g.transform);
        foreach (var child in g.transform.children.ToList())
            Kill(child.gameObject);
        foreach (var part in g.components)
            part.destroyed = true;
    }

    internal static void Resume(Routine r) {
        if (!r.steps.MoveNext()) return;
        r.frame = frameCount;
        r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        routines.Add(r);
    }

    internal static void Call(MonoBehaviour b, string name, params object[] args) {
        if (!methods.TryGetValue((b.GetType(), name), out var m)) {
            for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            methods[(b.GetType(), name)] = m;
        }
        try {
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        } catch (TargetInvocationException e) {
            Debug.Log(e.InnerException);
        }
    }
}
