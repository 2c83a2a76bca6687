// Stand-in for the Unity engine (UnityEngine), which can't be had here: a plain host that runs the
// game's scripts as Unity does, with scene objects, components, messages, coroutines and frames,
// and no rendering, physics or input of its own. Members marked "Host side" are for the start and
// the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static readonly List<GameObject> _destroyed = new List<GameObject>();

    public virtual string name { get; set; }

    internal virtual bool Gone { get { return false; } }

    public static Object Instantiate(Object original)
    {
        return Instantiate(original, Root(original).transform.position, Quaternion.identity);
    }

    // Copies the object with its children and their components' public fields, points references
    // inside the copy at the copies, and wakes the copy at once.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        GameObject copy = Root(original).Copy(null, copies);
        foreach (KeyValuePair<Object, Object> pair in copies)
            if (pair.Key is Component && !(pair.Key is Transform))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    Object copied;
                    if (value is Object && copies.TryGetValue((Object)value, out copied)) value = copied;
                    field.SetValue(pair.Value, value);
                }
        copy.transform.position = position;
        copy.Activate();
        return copies[original];
    }

    // Takes effect at the end of the frame, as in Unity.
    public static void Destroy(Object obj)
    {
        _destroyed.Add((GameObject)obj);
    }

    internal static void EndFrame()
    {
        foreach (GameObject go in _destroyed)
        {
            go.transform.parent = null;
            foreach (GameObject part in go.Tree())
                part.destroyed = true;
        }
        _destroyed.Clear();
    }

    static GameObject Root(Object obj)
    {
        return obj as GameObject ?? ((Component)obj).gameObject;
    }

    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b)
    {
        if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) || b.Gone;
        return ReferenceEquals(b, null) ? a.Gone : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object other) { return ReferenceEquals(this, other); }
    public override int GetHashCode() { return base.GetHashCode(); }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal bool asset, destroyed;
    bool _active = true;
    readonly List<Component> _components = new List<Component>();

    public string tag = "Untagged";
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public GameObject gameObject { get { return this; } }

    // Host side: whether the object and all its parents are active.
    public bool activeInHierarchy
    {
        get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    internal override bool Gone { get { return destroyed; } }

    // Out of the scene when its root is an asset (a prefab, or what Resources.Load gives).
    internal bool InScene
    {
        get { return transform.parent == null ? !asset : transform.parent.gameObject.InScene; }
    }

    internal IEnumerable<Behaviour> Behaviours { get { return _components.OfType<Behaviour>(); } }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        Attach(component);
        return component;
    }

    void Attach(Component component)
    {
        component.owner = this;
        _components.Add(component);
    }

    public T GetComponent<T>() where T : Component
    {
        return _components.OfType<T>().FirstOrDefault();
    }

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        _active = value;
        if (value && !was) Activate();
    }

    public void SetActiveRecursively(bool value)
    {
        bool was = activeInHierarchy;
        foreach (GameObject go in Tree())
            go._active = value;
        if (value && !was) Activate();
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return all.Where(go => go.tag == tag && go.activeInHierarchy && go.InScene).ToArray();
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in _components.ToList())
            Behaviour.Send(component, methodName, value);
    }

    internal List<GameObject> Tree()
    {
        List<GameObject> tree = new List<GameObject> { this };
        foreach (Transform child in transform)
            tree.AddRange(child.gameObject.Tree());
        return tree;
    }

    // Awake the first time, and OnEnable, for each behaviour that this activation shows.
    internal void Activate()
    {
        foreach (GameObject go in Tree())
            if (go.activeInHierarchy && go.InScene)
                foreach (Behaviour behaviour in go.Behaviours.ToList())
                    behaviour.Wake(true);
    }

    internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
    {
        GameObject copy = new GameObject(name) { tag = tag, _active = _active };
        copies[this] = copy;
        copies[transform] = copy.transform;
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localScale = transform.localScale;
        foreach (Component component in _components.Where(c => !(c is Transform)))
        {
            Component added = (Component)Activator.CreateInstance(component.GetType());
            copy.Attach(added);
            copies[component] = added;
        }
        foreach (Transform child in transform)
            child.gameObject.Copy(copy.transform, copies);
        return copy;
    }
}

public class Component : Object
{
    internal GameObject owner;

    public GameObject gameObject { get { return owner; } }
    public Transform transform { get { return owner.transform; } }
    public override string name { get { return owner.name; } set { owner.name = value; } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }
    internal override bool Gone { get { return owner.destroyed; } }

    public T GetComponent<T>() where T : Component
    {
        return owner.GetComponent<T>();
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool awake, started;

    internal bool Running { get { return enabled && gameObject.activeInHierarchy; } }

    internal void Wake(bool enabling)
    {
        bool first = !awake;
        awake = true;
        if (first) Send(this, "Awake", null);
        if ((first || enabling) && enabled) Send(this, "OnEnable", null);
    }

    // Calls the named method, private ones too, as Unity's messages do.
    internal static void Send(Component target, string method, object value)
    {
        for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
        {
            MethodInfo info = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info == null) continue;
            object[] args = info.GetParameters().Length == 0 ? null : new[] { value };
            info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
    }
}

public class MonoBehaviour : Behaviour
{
    class Routine
    {
        public MonoBehaviour behaviour;
        public IEnumerator body;
        public int frame;
        public float wake;
    }

    static readonly List<Routine> _routines = new List<Routine>();

    public void StartCoroutine(IEnumerator routine)
    {
        Resume(new Routine { behaviour = this, body = routine });
    }

    // Runs to the next yield: null waits for the next frame, WaitForSeconds for game time.
    static void Resume(Routine routine)
    {
        _routines.Remove(routine);
        if (!routine.body.MoveNext()) return;
        WaitForSeconds wait = routine.body.Current as WaitForSeconds;
        routine.frame = Time.frameCount;
        routine.wake = Time.time + (wait == null ? 0f : wait.seconds);
        _routines.Add(routine);
    }

    // Coroutines stop with their object.
    internal static void RunCoroutines()
    {
        foreach (Routine routine in _routines.ToList())
            if (!routine.behaviour.gameObject.activeInHierarchy) _routines.Remove(routine);
            else if (Time.frameCount > routine.frame && Time.time >= routine.wake) Resume(routine);
    }
}

public class Transform : Component, IEnumerable
{
    readonly List<Transform> _children = new List<Transform>();
    Transform _parent;

    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;

    public Vector3 position
    {
        get { return _parent == null ? localPosition : _parent.position + localPosition; }
        set { localPosition = _parent == null ? value : value - _parent.position; }
    }

    // Keeps the world position, as in Unity.
    public Transform parent
    {
        get { return _parent; }
        set
        {
            Vector3 world = position;
            if (_parent != null) _parent._children.Remove(this);
            _parent = value;
            if (value != null) value._children.Add(this);
            position = world;
        }
    }

    // Host side: the children, as Unity's foreach over a transform gives them.
    public IEnumerator GetEnumerator()
    {
        return _children.ToList().GetEnumerator();
    }
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class Collider : Component
{
    public bool enabled = true;
    // Host side: the size the scene gives it; the bounds are centred on the object.
    public Vector3 size;

    public Bounds bounds { get { return new Bounds(transform.position, size); } }
}

public class Camera : Behaviour
{
    public static Camera mainCamera
    {
        get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
    }
}

public class AnimationEvent
{
    public float time;
    public string functionName;
}

public class AnimationClip : Object
{
    public float length;
    public AnimationEvent[] events = new AnimationEvent[0];
}

public class AnimationState
{
    public float speed = 1f;
}

public class Animation : Behaviour
{
    public AnimationClip clip;
    readonly AnimationState _state = new AnimationState();
    float _time = -1f;

    public AnimationState this[string clipName] { get { return clipName == clip.name ? _state : null; } }

    public void Play()
    {
        _time = 0f;
    }

    // Plays the clip at its speed and sends each event's method once its time is reached.
    void Update()
    {
        if (_time < 0f) return;
        float from = _time;
        _time += Time.deltaTime * _state.speed;
        foreach (AnimationEvent e in clip.events)
            if (e.time > from && e.time <= _time) gameObject.SendMessage(e.functionName);
        if (_time >= clip.length) _time = -1f;
    }
}

public static class Application
{
    // Host side: the scene builders that LoadLevel runs, by scene name.
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    // Host side: the last URL given to OpenURL.
    public static string openedURL;
    public static string loadedLevelName;
    static string _pending;

    public static void LoadLevel(string name)
    {
        if (name != null && scenes.ContainsKey(name)) _pending = name;
        else Console.WriteLine("Scene '" + name + "' couldn't be loaded: the host has no such scene.");
    }

    public static void OpenURL(string url)
    {
        openedURL = url;
    }

    // Host side: runs one frame of the given length: Awake and OnEnable for new scene objects, then
    // Start, Update and coroutines; Destroy and LoadLevel take effect at its end.
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = Time.smoothDeltaTime = seconds;
        Time.time += seconds;
        Time.frameCount++;
        List<Behaviour> behaviours = GameObject.all.Where(go => go.InScene).SelectMany(go => go.Behaviours).ToList();
        foreach (Behaviour b in behaviours)
            if (!b.awake && b.gameObject.activeInHierarchy) b.Wake(false);
        foreach (Behaviour b in behaviours)
            if (b.awake && !b.started && b.Running)
            {
                b.started = true;
                Behaviour.Send(b, "Start", null);
            }
        foreach (Behaviour b in behaviours)
            if (b.started && b.Running) Behaviour.Send(b, "Update", null);
        MonoBehaviour.RunCoroutines();
        Object.EndFrame();
        if (_pending == null) return;
        foreach (GameObject go in GameObject.all)
            go.destroyed = true;
        GameObject.all.Clear();
        loadedLevelName = _pending;
        _pending = null;
        scenes[loadedLevelName]();
    }
}

public static class Time
{
    public static float deltaTime;
    public static float smoothDeltaTime;
    internal static float time;
    internal static int frameCount;
}

public static class Screen
{
    // Host side: set by the host, as the device's screen would be.
    public static int width, height;
}

public static class Resources
{
    // Missing art: a blank placeholder of that name, kept out of the scene like a prefab.
    public static Object Load(string path)
    {
        return new GameObject(path) { asset = true };
    }
}

// Kept in memory for the run.
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue) { return (int)Get(key, defaultValue); }
    public static string GetString(string key, string defaultValue) { return (string)Get(key, defaultValue); }
    public static void SetInt(string key, int value) { _values[key] = value; }
    public static void SetString(string key, string value) { _values[key] = value; }

    // Host side: forgets every save.
    public static void DeleteAll() { _values.Clear(); }

    static object Get(string key, object defaultValue)
    {
        object value;
        return _values.TryGetValue(key, out value) ? value : defaultValue;
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}
