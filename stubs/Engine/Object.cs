// Stand-in for the game engine's object model (namespace UnityEngine): not the engine, only what the
// game's scripts call, working plainly so that they run in a console. The README names it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool m_destroyed;
    internal static readonly List<Object> s_pendingDestroy = new List<Object>();

    public virtual string name { get; set; }

    public static implicit operator bool(Object o) => !IsNull(o);
    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Compares references only, so a destroyed object is not Equals(null) here. Unity's Equals,
    /// like its ==, treats a destroyed object as equal to null.
    /// </summary>
    public override bool Equals(object o) => ReferenceEquals(this, o);
    public override int GetHashCode() => base.GetHashCode();
    private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    /// <summary>
    /// Copies the whole object tree with its components; references that lead inside the original
    /// point at the copies, others (sprites, outside objects) stay.
    /// </summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject copy = source.CloneTree(map);
        foreach (var pair in map.ToList())
        {
            if (pair.Key is Component c)
            {
                CopyFields(c, (Component)pair.Value, map);
            }
        }
        copy.name = source.name + "(Clone)";
        copy.transform.SetParent(parent);
        return (T)map[original];
    }

    private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
    {
        for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                {
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }
    }

    private static object CloneValue(object v, Dictionary<object, object> map)
    {
        switch (v)
        {
            case Object o:
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            case Delegate d:
                return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out object target)
                    ? Delegate.CreateDelegate(x.GetType(), target, x.Method) : x).ToArray());
            // Copies the runtime listeners added with AddListener and remaps them to the copies.
            // Unity's Instantiate copies only the listeners set up in the editor and drops those
            // added at runtime.
            case Events.UnityEvent e:
                return new Events.UnityEvent { m_calls = (Events.UnityAction)CloneValue(e.m_calls, map) };
            case Array a when !a.GetType().GetElementType().IsValueType:
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CloneValue(a.GetValue(i), map), i);
                }
                return copy;
            default:
                return v;
        }
    }

    /// <summary>Takes effect at the end of the frame.</summary>
    public static void Destroy(Object o)
    {
        if (o)
        {
            s_pendingDestroy.Add(o);
        }
    }

    internal void DestroyNow()
    {
        if (this is GameObject go)
        {
            go.transform.SetParent(null, false);
            go.DestroyTree();
        }
        else if (this is Component c && c.gameObject)
        {
            c.gameObject.m_components.Remove(c);
            (c as MonoBehaviour)?.Teardown();
        }
        m_destroyed = true;
    }

    /// <summary>
    /// Does nothing, unlike Unity, which keeps the object through later scene loads. Here
    /// SceneManager.LoadScene destroys no objects, so nothing is lost either way.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }
}

public class GameObject : Object
{
    internal readonly List<Component> m_components = new List<Component>();
    internal bool m_activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        m_components.Add(transform);
    }

    public Transform transform { get; }
    public bool activeSelf => m_activeSelf;
    public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (m_activeSelf != value)
        {
            m_activeSelf = value;
            Refresh();
        }
    }

    public T AddComponent<T>() where T : Component
    {
        T c = (T)AddComponentQuietly(typeof(T));
        Refresh();
        return c;
    }

    internal Component AddComponentQuietly(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        m_components.Add(c);
        return c;
    }

    public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

    internal GameObject CloneTree(Dictionary<object, object> map)
    {
        var copy = new GameObject(name) { m_activeSelf = m_activeSelf };
        copy.transform.localPosition = transform.localPosition;
        copy.transform.forward = transform.forward;
        map[this] = copy;
        map[transform] = copy.transform;
        foreach (Component c in m_components.Skip(1))
        {
            Component cc = copy.AddComponentQuietly(c.GetType());
            if (c is Behaviour b)
            {
                ((Behaviour)cc).m_enabled = b.m_enabled;
            }
            map[c] = cc;
        }
        foreach (Transform child in transform)
        {
            child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
        }
        return copy;
    }

    /// <summary>
    /// Runs Awake and OnEnable on what became active in the hierarchy, OnDisable on what stopped.
    /// </summary>
    internal void Refresh()
    {
        bool active = activeInHierarchy;
        foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour>().ToList())
        {
            if (active && !b.m_awoken && !b.m_destroyed)
            {
                b.m_awoken = true;
                MonoBehaviour.s_live.Add(b);
                b.Call("Awake");
            }
            bool enable = active && b.m_enabled && !b.m_destroyed;
            if (enable != b.m_onEnabled && b.m_awoken)
            {
                b.m_onEnabled = enable;
                b.Call(enable ? "OnEnable" : "OnDisable");
            }
        }
        foreach (Transform child in transform)
        {
            child.gameObject.Refresh();
        }
    }

    internal void DestroyTree()
    {
        m_destroyed = true;
        foreach (Transform child in transform)
        {
            child.gameObject.DestroyTree();
        }
        foreach (Component c in m_components.ToList())
        {
            (c as MonoBehaviour)?.Teardown();
            c.m_destroyed = true;
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null)
            {
                return c;
            }
        }
        return default;
    }

    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var found = new List<T>();
        Collect(gameObject, includeInactive, found);
        return found.ToArray();
    }

    private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
    {
        if (includeInactive || go.activeInHierarchy)
        {
            found.AddRange(go.m_components.OfType<T>());
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }
    }
}

public class Behaviour : Component
{
    [SerializeField] internal bool m_enabled = true;

    public bool enabled
    {
        get => m_enabled;
        set
        {
            m_enabled = value;
            gameObject.Refresh();
        }
    }

    public bool isActiveAndEnabled => m_enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();
    private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
    internal bool m_awoken;
    internal bool m_onEnabled;
    internal bool m_started;

    /// <summary>Calls a lifecycle method found by name, private ones too; an exception is logged.</summary>
    internal void Call(string method)
    {
        if (!s_methods.TryGetValue((GetType(), method), out MethodInfo m))
        {
            for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            }
            s_methods[(GetType(), method)] = m;
        }
        try
        {
            m?.Invoke(this, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }

    internal void Teardown()
    {
        if (m_onEnabled)
        {
            m_onEnabled = false;
            Call("OnDisable");
        }
        if (m_awoken)
        {
            Call("OnDestroy");
        }
        s_live.Remove(this);
        Coroutine.s_running.RemoveAll(c => c.m_owner == this);
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { m_owner = this, m_routine = routine };
        if (c.Step())
        {
            Coroutine.s_running.Add(c);
        }
        return c;
    }

    public void StopCoroutine(Coroutine routine)
    {
        Coroutine.s_running.Remove(routine);
    }
}

public class Transform : Component, IEnumerable
{
    private Transform m_parent;
    private readonly List<Transform> m_children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 forward = new Vector3(0, 0, 1);

    public Transform parent
    {
        get => m_parent;
        set => SetParent(value);
    }

    public Vector3 position
    {
        // Only parent offsets add up, so the world position ignores the rotation and scale that
        // Unity applies. The forward field is likewise a plain value and is not derived from a
        // rotation.
        get => m_parent == null ? localPosition : m_parent.position + localPosition;
        set => localPosition = m_parent == null ? value : value - m_parent.position;
    }

    public int childCount => m_children.Count;
    public Transform GetChild(int index) => m_children[index];
    public IEnumerator GetEnumerator() => m_children.ToList().GetEnumerator();

    /// <summary>
    /// Keeps localPosition, so the world position moves with the new parent. Unity's
    /// SetParent(parent) keeps the world position instead.
    /// </summary>
    public void SetParent(Transform newParent) => SetParent(newParent, true);

    internal void SetParent(Transform newParent, bool refresh)
    {
        m_parent?.m_children.Remove(this);
        m_parent = newParent;
        newParent?.m_children.Add(this);
        if (refresh)
        {
            gameObject.Refresh();
        }
    }
}

public class Coroutine
{
    internal static readonly List<Coroutine> s_running = new List<Coroutine>();
    internal MonoBehaviour m_owner;
    internal IEnumerator m_routine;
    internal float m_wait;

    /// <summary>Runs to the next yield; false once the routine has ended.</summary>
    internal bool Step()
    {
        if (!m_routine.MoveNext())
        {
            return false;
        }
        // Any yield other than WaitForSeconds waits one frame. Unity waits until a yielded
        // IEnumerator or Coroutine has finished, and waits one frame only for null.
        m_wait = m_routine.Current is WaitForSeconds w ? w.m_seconds : 0f;
        return true;
    }
}

public class WaitForSeconds
{
    internal float m_seconds;

    public WaitForSeconds(float seconds)
    {
        m_seconds = seconds;
    }
}

/// <summary>The engine's frame, run by the example: Start, Update, coroutines, then destroys.</summary>
public static class Engine
{
    public static void RunFrame(float deltaTime = 0.1f)
    {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour b in MonoBehaviour.s_live.ToList())
        {
            if (!b.m_started && b.isActiveAndEnabled && !b.m_destroyed)
            {
                b.m_started = true;
                b.Call("Start");
            }
        }
        foreach (MonoBehaviour b in MonoBehaviour.s_live.ToList())
        {
            if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed)
            {
                b.Call("Update");
            }
        }
        foreach (Coroutine c in Coroutine.s_running.ToList())
        {
            if (!c.m_owner.gameObject.activeInHierarchy)
            {
                Coroutine.s_running.Remove(c);
            }
            else if (Coroutine.s_running.Contains(c) && (c.m_wait -= deltaTime) <= 0f && !c.Step())
            {
                Coroutine.s_running.Remove(c);
            }
        }
        foreach (Object o in Object.s_pendingDestroy.ToList())
        {
            if (o)
            {
                o.DestroyNow();
            }
        }
        Object.s_pendingDestroy.Clear();
        Input.EndFrame();
    }
}
