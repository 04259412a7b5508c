// Stands in for the Unity engine, which is not on these machines: not Unity, only the members that
// the game's scripts and the start call, doing their work plainly so the scripts run as in Unity.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed, kept;

    internal virtual bool Dead => destroyed;

    // Destroying an object destroys its children too.
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject && GameObject.live.Remove(gameObject))
        {
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }
    }

    public static void DontDestroyOnLoad(Object target) => target.kept = true;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object obj && this == obj;
    public override int GetHashCode() => base.GetHashCode();
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> live = new();
    internal readonly List<Component> components = new();

    public string tag = "Untagged";
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        live.Add(this);
    }

    // DontDestroyOnLoad on an object keeps its children as well.
    internal bool Kept => kept || transform.parent != null && transform.parent.gameObject.Kept;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(g => g.tag == tag);

    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            Engine.Call(behaviour, methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    internal override bool Dead => destroyed || gameObject.destroyed;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

    // Moves the component on by a frame's real seconds, for those that play over time.
    internal virtual void Advance(float seconds) { }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();

    public Vector3 position;
    public Quaternion rotation;
    public Transform parent { get; private set; }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        (parent = newParent)?.children.Add(this);
    }

    internal IEnumerable<Transform> SelfAndDescendants() => children.SelectMany(c => c.SelfAndDescendants()).Prepend(this);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
}

// The part of Unity's player loop that the scripts rely on. The start calls RunFrame once a frame.
public static class Engine
{
    public static void RunFrame(float seconds)
    {
        SceneManagement.SceneManager.ApplyPendingLoad();
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;

        // Every new component wakes before any starts, and each starts before its first Update.
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
        {
            behaviour.awoken = true;
            if (!behaviour.Dead)
            {
                Call(behaviour, "Awake");
            }
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && Runs(b)))
        {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(Runs))
        {
            Call(behaviour, "Update");
        }

        foreach (Component component in GameObject.live.SelectMany(g => g.components).ToArray())
        {
            component.Advance(seconds);
        }
        Input.pressed.Clear();
    }

    static MonoBehaviour[] Behaviours() => GameObject.live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();

    static bool Runs(MonoBehaviour behaviour) => !behaviour.Dead && behaviour.enabled && behaviour.gameObject.activeSelf;

    // Unity calls its callbacks by name, private or not.
    internal static void Call(object target, string methodName, params object[] args) =>
        target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public enum KeyCode { Space, Escape }

// The keyboard: the start presses keys for one frame and holds axes in the player's place.
public static class Input
{
    internal static readonly HashSet<KeyCode> pressed = new();
    static readonly Dictionary<string, float> axes = new();

    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static void Press(KeyCode key) => pressed.Add(key);
    public static void SetAxis(string axisName, float value) => axes[axisName] = Math.Clamp(value, -1, 1);
}

public static class Application
{
    public static bool quitRequested { get; private set; }

    public static void Quit() => quitRequested = true;
}

// The song's player. There is no clip: the song is art, so only its time moves on.
public class AudioSource : Behaviour
{
    public float time;
    public float pitch = 1;
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => (isPlaying, time) = (false, 0);

    // Real seconds times pitch, not scaled time, so pitch 0 freezes the song.
    internal override void Advance(float seconds) => time += isPlaying ? seconds * pitch : 0;
}

// No clips exist: a played state runs as a blank one-second placeholder, then none is current.
public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new();
    string state;
    float secondsLeft;

    public void Play(string stateName) => (state, secondsLeft) = (stateName, 1);

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(secondsLeft > 0 ? state : null);

    // Animations run on scaled time, so they hold still while the game is paused.
    internal override void Advance(float seconds) => secondsLeft -= Time.deltaTime;
}

public readonly record struct AnimatorStateInfo(string state)
{
    public bool IsName(string name) => state == name;
}

public class Canvas : Behaviour { }

public class Collider : Component { }

public class Renderer : Component
{
    Material ownMaterial;

    public bool enabled = true;
    public Material sharedMaterial;

    // The first use gives this renderer its own copy, so the shared material stays as it was.
    public Material material => ownMaterial ??= sharedMaterial = new Material(sharedMaterial);
}

public class MeshRenderer : Renderer { }

public class Material : Object
{
    readonly Dictionary<string, Color> colors;

    public Material() => colors = new();
    public Material(Material source) => colors = new(source.colors);

    public Color GetColor(string name) => colors.GetValueOrDefault(name);
    public void SetColor(string name, Color value) => colors[name] = value;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public record struct Color(float r, float g, float b, float a = 1);

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

// Keeps the three angles it was made from, readable back.
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
}

public static class Mathf
{
    public const float PI = MathF.PI;

    public static float Sin(float f) => MathF.Sin(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}
