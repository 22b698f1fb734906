// Stand-in for the Unity engine (UnityEngine): a plain frame loop that runs the game's scripts, with
// only the members that the scripts and the start call. Not Unity's code; no rendering and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
    public string name;

    /// <summary>Takes effect at the end of the frame.</summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    /// <summary>Copies the prefab with its components and their values into the scene; boxes don't turn, so rotation is unused.</summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.SetActive(original.activeSelf);
        // Only this object's components are copied, each with MemberwiseClone, so their reference
        // fields still point where the original's did. Unity's Instantiate also copies child
        // objects and redirects references inside the copied hierarchy to the copies. Skip(1)
        // leaves out the source Transform, since the new object already has its own.
        foreach (var component in original.components.Skip(1)) {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour script) script.awoken = script.started = false;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        Engine.roots.Add(copy);
        return copy;
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    internal readonly List<Component> components = new();

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// No OnEnable or OnDisable message is sent here, unlike in Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>The first object of that name that is active in the current scene's hierarchy.</summary>
    public static GameObject Find(string name) => Engine.Objects().Find(o => o.name == name);
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
    /// <summary>
    /// There is one world position and no local one, so moving a parent leaves its children where
    /// they are in this stub, unlike in Unity.
    /// </summary>
    public Vector3 position;
    internal readonly List<Transform> children = new();
    Transform parentTransform;

    public Transform parent {
        get => parentTransform;
        set {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

    public void StartCoroutine(string methodName) =>
        StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
}

public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HideInInspector : Attribute { }

/// <summary>A box around the transform's position, moved by offset.</summary>
public class Collider2D : Behaviour {
    public Vector2 offset, size;
    internal Vector2 centre => (Vector2)transform.position + offset;
}

public class Rigidbody2D : Component {
    public float gravityScale = 1;
    internal float fallSpeed;
    public override string ToString() => transform.position.ToString();
}

public class Camera : Behaviour {
    public override string ToString() => enabled ? "on" : "off";
}

/// <summary>No sound device: Play does nothing, mute is kept.</summary>
public class AudioSource : Behaviour {
    public bool mute;
    public void Play() { }
    public override string ToString() => mute ? "muted" : "";
}

public static class AudioListener {
    public static float volume = 1;
}

/// <summary>Keeps its parameters; no animation is played.</summary>
public class Animator : Behaviour {
    readonly Dictionary<string, bool> bools = new();
    string lastTrigger;

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetTrigger(string name) => lastTrigger = name;

    public override string ToString() =>
        string.Join(", ", bools.Where(b => b.Value).Select(b => b.Key).Append(lastTrigger == null ? null : "trigger " + lastTrigger).Where(s => s != null));
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 down => new(0, -1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public struct Quaternion {
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new Vector3(x, y, z) };
}

public static class Mathf {
    public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
}

public static class Random {
    static System.Random random = new();

    public static void InitState(int seed) => random = new System.Random(seed);

    /// <summary>max excluded.</summary>
    public static int Range(int min, int max) => random.Next(min, max);

    /// <summary>max included.</summary>
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
}

/// <summary>Scaled by timeScale: time and timeSinceLevelLoad stand still at 0.</summary>
public static class Time {
    public static float time, timeSinceLevelLoad, timeScale = 1;
}

public static class Application {
    public static int targetFrameRate = 60;

    /// <summary>The GAME_SAVE_PATH setting, or a folder under the temporary folder; the folder is made if it is missing.</summary>
    public static string persistentDataPath {
        get {
            var path = Environment.GetEnvironmentVariable("GAME_SAVE_PATH") ?? Path.Combine(Path.GetTempPath(), "game-saves");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>Public fields only.</summary>
public static class JsonUtility {
    /// <summary>
    /// System.Text.Json here also writes and reads public properties and skips private fields
    /// marked SerializeField. Unity's JsonUtility handles serializable fields only.
    /// </summary>
    static readonly JsonSerializerOptions options = new() { IncludeFields = true };
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

/// <summary>The player loop: scripts' messages found by name, coroutines, falling bodies and box triggers.</summary>
public static class Engine {
    internal static readonly List<GameObject> roots = new(), destroyed = new();
    static readonly List<Routine> routines = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static int frame;

    class Routine {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float wake;
        public int frame;
    }

    /// <summary>Every object active in the current scene's hierarchy, parents before children.</summary>
    public static List<GameObject> Objects() {
        var found = new List<GameObject>();
        foreach (var root in roots.ToList()) Collect(root, found);
        return found;
    }

    static void Collect(GameObject o, List<GameObject> found) {
        if (!o.activeSelf) return;
        found.Add(o);
        foreach (var child in o.transform.children) Collect(child.gameObject, found);
    }

    static List<MonoBehaviour> Scripts() => Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    internal static void Load(GameObject root) {
        roots.Clear();
        routines.Clear();
        touching.Clear();
        roots.Add(root);
        foreach (var script in Scripts()) Awake(script);
    }

    /// <summary>One frame at Application.targetFrameRate, scaled by Time.timeScale.</summary>
    public static void Frame() {
        SceneManager.LoadPending();
        frame++;
        float dt = Time.timeScale / Application.targetFrameRate;
        Time.time += dt;
        Time.timeSinceLevelLoad += dt;
        var scripts = Scripts();
        foreach (var script in scripts) if (!script.awoken) Awake(script);
        foreach (var script in scripts) {
            if (script.enabled && !script.started && script.gameObject.activeInHierarchy) {
                script.started = true;
                Send(script, "Start");
            }
        }
        // FixedUpdate runs once a frame, before physics, rather than on Unity's fixed timestep, so
        // how often it runs per second follows targetFrameRate.
        foreach (var script in scripts) if (Running(script)) Send(script, "FixedUpdate");
        Physics(dt);
        foreach (var script in scripts) if (Running(script)) Send(script, "Update");
        foreach (var routine in routines.ToList()) {
            if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
            else if (routine.frame < frame && Time.time >= routine.wake) Step(routine);
        }
        foreach (var gone in destroyed) {
            gone.SetActive(false);
            gone.transform.parent = null;
            roots.Remove(gone);
        }
        destroyed.Clear();
    }

    static bool Running(MonoBehaviour script) => script.enabled && script.started && script.gameObject.activeInHierarchy;

    static void Awake(MonoBehaviour script) {
        script.awoken = true;
        Send(script, "Awake");
    }

    static void Physics(float dt) {
        var objects = Objects();
        foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
            // Every collider acts as a trigger here, so nothing stops a falling body. In Unity,
            // colliders that are not triggers block bodies.
            body.fallSpeed += 9.81f * body.gravityScale * dt;
            body.transform.position.y -= body.fallSpeed * dt;
        }
        var colliders = objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++) {
            for (int j = i + 1; j < colliders.Count; j++) {
                Collider2D a = colliders[i], b = colliders[j];
                // A pair counts only when exactly one side has a Rigidbody2D, and only the frame
                // of entry sends a message; there is no OnTriggerStay2D or OnTriggerExit2D. Unity
                // also reports pairs where both sides have bodies.
                if (HasBody(a) != HasBody(b) && Overlap(a, b)) now.Add((a, b));
            }
        }
        var entered = now.Where(pair => !touching.Contains(pair)).ToList();
        touching = now;
        foreach (var (a, b) in entered) {
            Enter(a, b);
            Enter(b, a);
        }
    }

    static bool HasBody(Collider2D c) => c.GetComponent<Rigidbody2D>() != null;

    static bool Overlap(Collider2D a, Collider2D b) =>
        Math.Abs(a.centre.x - b.centre.x) * 2 < a.size.x + b.size.x && Math.Abs(a.centre.y - b.centre.y) * 2 < a.size.y + b.size.y;

    static void Enter(Collider2D self, Collider2D other) {
        foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter2D", other);
    }

    internal static MethodInfo Method(Type type, string name) {
        if (!methods.TryGetValue((type, name), out var method)) {
            method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            methods[(type, name)] = method;
        }
        return method;
    }

    static void Send(MonoBehaviour script, string message, params object[] args) {
        var method = Method(script.GetType(), message);
        if (method != null) Run(script.GetType().Name + "." + message, () => method.Invoke(script, args));
    }

    /// <summary>Runs a script's code; what it throws is logged, as Unity does, and the frame goes on.</summary>
    internal static void Run(string where, Action action) {
        try {
            action();
        } catch (Exception e) {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.Log($"{e.GetType().Name} in {where}: {e.Message}");
        }
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
        var routine = new Routine { owner = owner, steps = steps };
        routines.Add(routine);
        Step(routine);
    }

    static void Step(Routine routine) {
        bool more = false;
        Run(routine.owner.GetType().Name + " coroutine", () => more = routine.steps.MoveNext());
        if (!more) {
            routines.Remove(routine);
            return;
        }
        routine.frame = frame;
        routine.wake = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
    }
}
}
