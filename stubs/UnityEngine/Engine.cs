// Stand-in for the Unity engine for this project: the player loop, messages, scene loads and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// Stand-in only, not Unity's API: the Unity player's part, for the start and the tests.
/// </summary>
public static class EngineHost
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    internal static int holding;
    private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    private static readonly List<(string, LoadSceneMode, AsyncOperation)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
    private static readonly List<Component> pendingStart = new List<Component>();
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static readonly List<Object> pendingDestroy = new List<Object>();
    private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    private static long sequence;
    private static int frameCount;
    private static double fixedTime;

    public static void RegisterScene(string name, Action build)
    {
        scenes[name] = build;
    }

    /// <summary>
    /// Live root objects in creation order, those kept by DontDestroyOnLoad included.
    /// </summary>
    public static IReadOnlyList<GameObject> RootObjects => objects.Where(g => g.transform.parent == null).ToList();

    /// <summary>
    /// Scene loads, time (1/60 s), Start, fixed steps (FixedUpdate, Rigidbody motion), Update, coroutines, Destroy.
    /// </summary>
    public static void Frame()
    {
        var due = loads.ToList();
        loads.Clear();
        foreach (var (name, mode, operation) in due)
        {
            LoadScene(name, mode, operation);
        }
        frameCount++;
        // Each frame counts as exactly 1/60 s, unlike Unity, where time and deltaTime follow the
        // real clock. With the default fixedDeltaTime of 0.02 s, the loop below runs no fixed step
        // on frame 1 (0.0167 s) and one step on each of frames 2 to 6 (up to 0.1 s), so
        // FixedUpdate runs on five frames out of every six.
        Time.time = (float)(frameCount / 60.0);
        Time.frameDelta = 1f / 60f;
        RunStarts();
        while (fixedTime + Time.fixedDeltaTime <= frameCount / 60.0 + 1e-9)
        {
            fixedTime += Time.fixedDeltaTime;
            Time.inFixedStep = true;
            SendToStarted("FixedUpdate");
            foreach (Rigidbody body in components.OfType<Rigidbody>().ToList())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy)
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            Time.inFixedStep = false;
        }
        SendToStarted("Update");
        ResumeCoroutines();
        while (pendingDestroy.Count > 0)
        {
            var batch = pendingDestroy.ToList();
            pendingDestroy.Clear();
            batch.ForEach(DestroyNow);
        }
    }

    internal static void Register(Component component)
    {
        component.order = sequence++;
        components.Add(component);
    }

    internal static List<GameObject> Tree(GameObject root)
    {
        var list = new List<GameObject> { root };
        foreach (Transform child in root.transform.children)
        {
            list.AddRange(Tree(child.gameObject));
        }
        return list;
    }

    internal static void LogException(Exception e)
    {
        e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
        // Only the exception's type and message are printed, with no stack trace, unlike Unity's
        // console.
        Debug.LogError(e.GetType().Name + ": " + e.Message);
    }

    // Calls the message, whatever its access, found on the type or the nearest base type that has it.
    internal static void Send(Component c, string message)
    {
        if (c.destroyed)
            return;
        var key = (c.GetType(), message);
        if (!messages.TryGetValue(key, out MethodInfo method))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
            }
            messages[key] = method;
        }
        try
        {
            method?.Invoke(c, null);
        }
        catch (Exception e)
        {
            LogException(e);
        }
    }

    private static void SendToStarted(string message)
    {
        foreach (Component c in components.ToList())
        {
            if (c.started && !c.destroyed && c.gameObject.activeInHierarchy)
                Send(c, message);
        }
    }

    private static void RunStarts()
    {
        List<Component> batch;
        while ((batch = pendingStart.Where(c => c.gameObject.activeInHierarchy).OrderBy(c => c.order).ToList()).Count > 0)
        {
            foreach (Component c in batch.Where(c => !c.destroyed && c.gameObject.activeInHierarchy))
            {
                pendingStart.Remove(c);
                c.started = true;
                Send(c, "Start");
            }
        }
    }

    // Awake once, then OnEnable, while the component's object is active in the hierarchy.
    internal static void Wake(Component c)
    {
        if (c.destroyed || !c.gameObject.activeInHierarchy)
            return;
        if (!c.awoken)
        {
            c.awoken = true;
            pendingStart.Add(c);
            Send(c, "Awake");
            if (c.destroyed || !c.gameObject.activeInHierarchy)
                return;
        }
        if (!c.enabledCalled)
        {
            c.enabledCalled = true;
            Send(c, "OnEnable");
        }
    }

    private static void WakeObjects(IEnumerable<GameObject> list)
    {
        foreach (GameObject go in list.ToList())
        {
            foreach (Component c in go.components.ToList().TakeWhile(c => go.activeInHierarchy))
            {
                Wake(c);
            }
        }
    }

    private static void Disable(Component c)
    {
        if (c.enabledCalled)
        {
            c.enabledCalled = false;
            Send(c, "OnDisable");
        }
        StopCoroutines(c as MonoBehaviour);
    }

    // Makes a change that may move objects in or out of the active hierarchy, then sends the messages.
    internal static void ChangeHierarchy(GameObject root, Action change)
    {
        var wasActive = Tree(root).Where(g => g.activeInHierarchy).ToList();
        change();
        foreach (GameObject go in wasActive.Where(g => !g.activeInHierarchy))
        {
            go.components.ToList().ForEach(Disable);
        }
        if (holding == 0)
            WakeObjects(Tree(root));
    }

    internal static void DestroyLater(Object obj)
    {
        if (!ReferenceEquals(obj, null))
            pendingDestroy.Add(obj);
    }

    // OnDisable, then OnDestroy to what has woken, for the object and its children, which then leave.
    internal static void DestroyNow(Object obj)
    {
        if (ReferenceEquals(obj, null) || obj.destroyed || obj.dying || obj is Transform)
            return;
        obj.dying = true;
        var tree = obj is GameObject go ? Tree(go) : new List<GameObject>();
        var all = obj is Component component ? new List<Component> { component } : tree.SelectMany(g => g.components).ToList();
        all.Where(c => c.gameObject.activeInHierarchy).ToList().ForEach(Disable);
        foreach (Component c in all.Where(c => c.awoken))
        {
            Send(c, "OnDestroy");
        }
        if (obj is GameObject root)
            root.transform.parent?.children.Remove(root.transform);
        foreach (GameObject g in tree)
        {
            g.destroyed = true;
            objects.Remove(g);
        }
        foreach (Component c in all)
        {
            StopCoroutines(c as MonoBehaviour);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            components.Remove(c);
            pendingStart.Remove(c);
        }
        obj.destroyed = true;
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner.gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var coroutine = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(coroutine);
        Step(coroutine);
        return coroutine;
    }

    internal static void StopCoroutines(MonoBehaviour owner)
    {
        coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList().ForEach(c => c.done = true);
    }

    private static void Step(Coroutine coroutine)
    {
        coroutine.steppedFrame = frameCount;
        try
        {
            coroutine.done |= !coroutine.routine.MoveNext();
        }
        catch (Exception e)
        {
            coroutine.done = true;
            LogException(e);
        }
    }

    // A yielded AsyncOperation waits until it is done, a Coroutine until it ends, anything else a frame.
    private static void ResumeCoroutines()
    {
        // Only AsyncOperation and Coroutine are waited on. A WaitForSeconds or any other yield
        // instruction therefore resumes after a single frame, unlike Unity, which waits for its
        // time or condition.
        foreach (Coroutine coroutine in coroutines.Where(c => !c.done).ToList())
        {
            object wait = coroutine.routine.Current;
            if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                coroutine.done = true;
            else if (coroutine.steppedFrame != frameCount && (wait is AsyncOperation operation ? operation.isDone : !(wait is Coroutine other) || other.done))
                Step(coroutine);
        }
        coroutines.RemoveAll(c => c.done);
    }

    internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode)
    {
        if (!scenes.ContainsKey(name))
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return null;
        }
        var operation = new AsyncOperation();
        loads.Add((name, mode, operation));
        return operation;
    }

    // Nothing wakes while the builder runs; then Awake and OnEnable go to active objects in creation order.
    private static void LoadScene(string name, LoadSceneMode mode, AsyncOperation operation)
    {
        if (mode == LoadSceneMode.Single)
            RootObjects.Where(g => !g.keep).ToList().ForEach(DestroyNow);
        holding++;
        try
        {
            scenes[name]();
        }
        finally
        {
            holding--;
        }
        WakeObjects(objects);
        operation.done = true;
    }

    // Copies the object with its children and components, places it, then wakes the copy.
    internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation)
    {
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        holding++;
        try
        {
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position.HasValue || worldPositionStays)
            {
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
            }
        }
        finally
        {
            holding--;
        }
        if (holding == 0)
            WakeObjects(Tree((GameObject)map[source]));
        return map[original];
    }

    private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(source.name, source.transform.GetType());
        copy.active = source.active;
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components.Where(c => !(c is Transform)))
        {
            map[c] = copy.CreateComponent(c.GetType());
        }
        foreach (Transform child in source.transform.children)
        {
            CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
        }
        return copy;
    }

    // Copies what Unity serializes: public or [SerializeField] fields of plain kinds, engine objects, and
    // arrays or lists of them; a reference into the original points at the copy. A UnityEvent field is new.
    private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
    {
        for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type type = field.FieldType;
                Type item = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : type;
                if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    continue;
                // A UnityEvent field in the copy starts with no listeners, unlike Unity, which
                // copies the listeners set in the Inspector. A field whose type is a plain
                // serializable class is skipped and keeps the value its initializer gave the new
                // component, whereas Unity copies it too.
                if (typeof(UnityEventBase).IsAssignableFrom(type))
                    field.SetValue(to, Activator.CreateInstance(type));
                else if (item.IsValueType || item == typeof(string) || typeof(Object).IsAssignableFrom(item))
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
            }
        }
    }

    private static object CopyValue(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o)
            return map.TryGetValue(o, out Object copy) ? copy : o;
        if (!(value is IList list))
            return value;
        var result = value is Array array ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)Activator.CreateInstance(value.GetType());
        for (int i = 0; i < list.Count; i++)
        {
            if (result is Array)
                result[i] = CopyValue(list[i], map);
            else
                result.Add(CopyValue(list[i], map));
        }
        return result;
    }
}

public static class Time
{
    internal static bool inFixedStep;
    internal static float frameDelta;

    public static float time { get; internal set; }

    /// <summary>
    /// The frame's time, or fixedDeltaTime during FixedUpdate.
    /// </summary>
    public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;

    public static float fixedDeltaTime { get; set; } = 0.02f;
}
