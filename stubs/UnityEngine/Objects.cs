// Stand-in for the Unity engine for this project: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Base of what the engine owns; a destroyed object compares equal to null and converts to false.
/// </summary>
public class Object
{
    internal bool destroyed;
    internal bool dying;
    private string objectName = "";

    public virtual string name { get => objectName; set => objectName = value; }

    public static bool operator ==(Object x, Object y)
    {
        bool xNull = IsNull(x);
        bool yNull = IsNull(y);
        return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object exists) => !IsNull(exists);
    private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => base.GetHashCode();

    public static T Instantiate<T>(T original) where T : Object
    {
        return (T)EngineHost.Clone(original, null, true, null, Quaternion.identity);
    }

    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
    {
        return (T)EngineHost.Clone(original, parent, worldPositionStays, null, Quaternion.identity);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return (T)EngineHost.Clone(original, null, false, position, rotation);
    }

    /// <summary>
    /// Destroys the object at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => EngineHost.DestroyLater(obj);

    public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineHost.DestroyNow(obj);

    /// <summary>
    /// Keeps the object through scene loads; as in Unity, this works for a root object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (go != null)
            go.keep = true;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true;
    internal bool keep;

    public GameObject() : this("New Game Object")
    {
    }

    /// <summary>
    /// The object gets a RectTransform when components holds typeof(RectTransform); the other types are added.
    /// </summary>
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        EngineHost.objects.Add(this);
        CreateComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
        {
            AddComponent(type);
        }
    }

    public Transform transform { get; private set; }
    public bool activeSelf => active;
    public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active != value && !destroyed)
            EngineHost.ChangeHierarchy(this, () => active = value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>
    /// On an active object the component wakes at once.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
        Component component = CreateComponent(componentType);
        if (EngineHost.holding == 0)
            EngineHost.Wake(component);
        return component;
    }

    internal Component CreateComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type, true);
        component.gameObject = this;
        components.Add(component);
        transform = component as Transform ?? transform;
        EngineHost.Register(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>
    /// Searches this object, then its children depth first; active objects only.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        return EngineHost.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
    }

    public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
}

public class Component : Object
{
    internal bool awoken;
    internal bool enabledCalled;
    internal bool started;
    internal long order;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Runs the routine at once up to its first yield; it goes on after Update in later frames.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

    /// <summary>
    /// Stops the coroutine only if this behaviour started it.
    /// </summary>
    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null && ReferenceEquals(routine.owner, this))
            routine.done = true;
    }
}

public class YieldInstruction
{
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int steppedFrame;
}

public class AsyncOperation : YieldInstruction
{
    internal volatile bool done;

    public bool isDone => done;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute
{
    public readonly string header;

    public HeaderAttribute(string header)
    {
        this.header = header;
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;

    public RequireComponent(Type requiredComponent)
    {
        m_Type0 = requiredComponent;
    }
}
