// Stand-in for the Unity engine: only the members the scripts call, and Loop, which does the
// engine's part of running frames. Not Unity itself.
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class Header : Attribute { public Header(string header) { } }
public enum KeyCode { O, Escape }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public override string ToString() => $"({x:0.##;-0.##;0}, {y:0.##;-0.##;0}, {z:0.##;-0.##;0})";
}

public struct Quaternion
{
    /// <summary>
    /// Keeps the angles exactly as given, so negatives read back as negatives; Unity's Quaternion
    /// stores four components and its eulerAngles reads back in the range 0 to 360.
    /// </summary>
    public Vector3 eulerAngles;
    public static Quaternion identity;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool quitCalled;
    public static void Quit() => quitCalled = true;
}

// Values the host sets for one frame: axes by name, 1 for a held button or a pressed key.
public static class Input
{
    public static Dictionary<string, float> values = new();
    public static float GetAxis(string axisName) => values.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => values.ContainsKey(buttonName);
    public static bool GetKeyDown(KeyCode key) => values.ContainsKey(key.ToString());
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name and copies no children; Unity's Instantiate adds
        // "(Clone)" to the name and copies the whole hierarchy.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.localPosition = position;
        copy.transform.localRotation = rotation;
        foreach (var component in original.components)
            copy.Add((Component)component.MemberwiseClone());
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => obj.destroyAt = Time.time + t;
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() => Loop.objects.SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string name, tag;
    public Transform transform;
    public List<Component> components = new();
    public float destroyAt = float.PositiveInfinity;
    public bool kept;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Loop.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        component.Call("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindWithTag(string tag) => Loop.objects.Find(g => g.tag == tag);
    public static GameObject Find(string name) => Loop.objects.Find(g => g.name == name);

    public void SendMessage(string methodName, object value)
    {
        // A component without the method is skipped silently, whereas Unity's SendMessage by
        // default logs an error if no component receives it.
        foreach (var component in components.ToList())
            component.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal void Call(string methodName, object value = null) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, value == null ? null : new[] { value });
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;
    /// <summary>
    /// Only sums local positions up the parents; Unity also applies each parent's rotation and
    /// scale.
    /// </summary>
    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void Invoke(string methodName, float time) => Loop.invokes.Add((this, methodName, Time.time + time));
}

public class MeshRenderer : Component
{
    public bool enabled = true;
}

public class Collider : Component
{
    public bool enabled = true;
}

public class BoxCollider : Collider { }

public class Rigidbody : Component
{
    public bool useGravity, isKinematic;
}

public class ParticleSystem : Component
{
    bool emitting;
    public EmissionModule emission => new() { system = this };

    public struct EmissionModule
    {
        internal ParticleSystem system;
        public bool enabled { get => system.emitting; set => system.emitting = value; }
    }
}

public class ScriptableObject : Object { }
public class Texture2D : Object { }

public static class Loop
{
    public static List<GameObject> objects = new();
    public static Dictionary<int, Action> scenes = new();
    internal static List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new();
    internal static int? pending;
    internal static int active;

    // touches: the host's physics messages, sent after Start and before Update.
    public static void Frame(float deltaTime, Action touches)
    {
        if (pending is int index)
        {
            pending = null;
            objects.RemoveAll(g => !g.kept);
            active = index;
            scenes[index]();
        }
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Run(false);
        touches?.Invoke();
        Run(true);
        foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
        {
            invokes.Remove(due);
            if (objects.Contains(due.behaviour.gameObject))
                due.behaviour.Call(due.methodName);
        }
        objects.RemoveAll(Gone);
        Input.values.Clear();
    }

    static void Run(bool update)
    {
        for (var i = 0; i < objects.Count; i++)
            foreach (var behaviour in objects[i].components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                if (update)
                    behaviour.Call("Update");
            }
    }

    static bool Gone(GameObject g) => g.destroyAt <= Time.time || g.transform.parent != null && Gone(g.transform.parent.gameObject);
}
