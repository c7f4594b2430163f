// Plain stand-in for the core of the Unity engine: objects, the hierarchy, components and their
// messages, Instantiate's copy, coroutines and destruction. Nothing is drawn; see ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity shows it above the field in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Ignores min and max in this stub, unlike Unity, where the Inspector uses them to clamp
        /// the field with a slider.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Marks the root of the target's hierarchy, so a child's call keeps its whole tree, unlike
        /// Unity, which works only on root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_Active = true;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool isAsset;
        /// <summary>
        /// Takes any string, and CompareTag just compares text, unlike Unity, where setting or
        /// comparing a tag that is not defined raises an error.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.makingPrefabs;
            bool rect = components.Contains(typeof(RectTransform));
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            Engine.objects.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform))
                    AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                return !destroyed && m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            if (!value)
            {
                bool was = activeInHierarchy;
                if (was)
                    Engine.Deactivate(this);
                m_Active = false;
            }
            else
            {
                m_Active = true;
                if (activeInHierarchy)
                    Engine.Wake(this);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
                return Engine.ToRectTransform(this);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && Engine.CanMessage(this) && activeInHierarchy)
                Engine.WakeBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && c)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && c)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var t in GetComponentsInChildren<T>(includeInactive))
                return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Engine.Collect(this, list, includeInactive);
            return list.ToArray();
        }

        /// <summary>
        /// Checks every ancestor whether or not it is active, unlike Unity, whose default skips
        /// components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObject.activeInHierarchy && Engine.CanMessage(gameObject))
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float waitUntil;
        internal int waitFrame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Starts on an inactive object too, unlike Unity, which refuses to start a coroutine there
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
                coroutines.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines)
                co.done = true;
            coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>The engine's bookkeeping, shared by the stand-in's classes and the host.</summary>
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static bool makingPrefabs;
        internal static int deferMessages;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
        }

        internal static bool CanMessage(GameObject go)
        {
            return deferMessages == 0 && !go.transform.root.gameObject.isAsset && !go.destroyed;
        }

        static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out var found))
                return found;
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            messages[(type, message)] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null)
                return;
            object result;
            try
            {
                result = m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return;
            }
            // Any message that returns an IEnumerator becomes a coroutine here, Awake and OnEnable
            // included, whereas Unity runs only Start and some event messages that way.
            if (result is IEnumerator routine)
                mb.StartCoroutine(routine);
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        internal static void LogException(Exception e)
        {
            // Written with Debug.Log, whereas Unity reports a script's uncaught exception as an
            // error through Debug.LogException.
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void WakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Send(mb, "OnEnable");
        }

        /// <summary>Awake (once) and OnEnable for every behaviour under go that is active.</summary>
        internal static void Wake(GameObject go)
        {
            if (!CanMessage(go))
                return;
            foreach (var g in Tree(go))
            {
                if (!g.activeInHierarchy)
                    continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && g.activeInHierarchy)
                        WakeBehaviour(mb);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                if (!g.activeInHierarchy)
                    continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && CanMessage(g))
                        Send(mb, "OnDisable");
                }
            }
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject>();
            void Add(Transform t)
            {
                list.Add(t.gameObject);
                foreach (var c in t.children.ToList())
                    Add(c);
            }
            Add(go.transform);
            return list;
        }

        internal static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (var c in go.components)
                if (c is T t && c)
                    list.Add(t);
            foreach (var child in go.transform.children)
                Collect(child.gameObject, list, includeInactive);
        }

        internal static RectTransform ToRectTransform(GameObject go)
        {
            if (go.transform is RectTransform r)
                return r;
            var old = go.transform;
            var rect = new RectTransform();
            rect.CopyFrom(old, true);
            go.components[go.components.IndexOf(old)] = rect;
            rect.m_GameObject = go;
            go.m_Transform = rect;
            old.destroyed = true;
            return rect;
        }

        // ---- destruction ----

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform takes down its whole GameObject here, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (obj is Transform t)
                obj = t.gameObject;
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                var tree = Tree(go);
                if (go.activeInHierarchy)
                    Deactivate(go);
                Transform parent = go.transform.parent;
                foreach (var g in tree)
                {
                    foreach (var mb in g.components.OfType<MonoBehaviour>())
                        if (mb.awoken && !g.transform.root.gameObject.isAsset)
                            Send(mb, "OnDestroy");
                    foreach (var c in g.components)
                        c.destroyed = true;
                    g.destroyed = true;
                }
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                    parent.ChildrenChanged();
                }
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && c.gameObject.activeInHierarchy)
                        Send(mb, "OnDisable");
                    if (mb.awoken)
                        Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void ProcessDestroys()
        {
            var due = destroyQueue.Where(p => p.Value <= Time.time).ToList();
            destroyQueue.RemoveAll(p => p.Value <= Time.time || p.Key.destroyed);
            foreach (var p in due)
                if (!p.Key.destroyed)
                    DestroyNow(p.Key);
        }

        // ---- coroutines ----

        internal static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.stack.Clear();
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                co.waitFrame = Time.frameCount + 1;
                co.waitUntil = 0;
                co.waitFor = null;
                // Any yielded value other than null, WaitForSeconds, a Coroutine or an IEnumerator
                // waits just one frame here, whereas Unity gives its other yield instructions
                // their own waits.
                if (y is WaitForSeconds w)
                    co.waitUntil = Time.time + w.seconds;
                else if (y is Coroutine c)
                    co.waitFor = c;
                else if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                return;
            }
            if (!co.done)
            {
                co.done = true;
                co.owner.coroutines.Remove(co);
            }
        }

        internal static void RunCoroutines()
        {
            foreach (var g in LiveObjects())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    foreach (var co in mb.coroutines.ToList())
                    {
                        if (co.done || mb.destroyed || Time.frameCount < co.waitFrame || Time.time < co.waitUntil)
                            continue;
                        if (co.waitFor != null && !co.waitFor.done)
                            continue;
                        Step(co);
                    }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, bool world, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            deferMessages++;
            GameObject copy;
            try
            {
                copy = CopyTree(source.transform, map).gameObject;
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from)
                        CopyFields(from, pair.Value, from.GetType(), map);
            }
            finally
            {
                deferMessages--;
            }
            Transform ct = copy.transform;
            if (parent != null)
                ct.SetParent(parent, false);
            if (world)
            {
                ct.position = position;
                ct.rotation = rotation;
            }
            Wake(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static Transform CopyTree(Transform from, Dictionary<Object, Object> map)
        {
            GameObject src = from.gameObject;
            var go = new GameObject(src.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.m_Active = src.m_Active;
            map[src] = go;
            map[from] = go.transform;
            go.transform.CopyFrom(from, false);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in from.children)
                CopyTree(child, map).SetParent(go.transform, false);
            return go.transform;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
                return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                return false;
            return Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t))
                return false;
            // Every struct passes here, unlike Unity, which serializes only its built-in value
            // types and structs marked Serializable.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
                return true;
            // An array of arrays or a list of lists passes here too, unlike Unity, which
            // serializes neither.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsSerializable && !t.IsGenericType && t.Namespace != "System";
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f))
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            // A null reference stays null, unlike Unity, where a null field of a Serializable
            // class comes out of Instantiate as a new instance.
            if (value == null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out var copy) ? copy : o;
            Type vt = value.GetType();
            // A struct is copied whole, including fields that Unity would skip as not serialized.
            if (vt.IsValueType || value is string)
                return value;
            if (value is Array array)
            {
                Type et = vt.GetElementType();
                var na = Array.CreateInstance(et, array.Length);
                for (int i = 0; i < array.Length; i++)
                    na.SetValue(CopyValue(array.GetValue(i), et, map), i);
                return na;
            }
            if (value is IList list)
            {
                Type et = vt.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var item in list)
                    nl.Add(CopyValue(item, et, map));
                return nl;
            }
            // Builds the value's own runtime type, whereas Unity, without SerializeReference,
            // rebuilds the field's declared type and drops a subclass's extra fields.
            object nc = Activator.CreateInstance(vt, true);
            CopyFields(value, nc, vt, map);
            return nc;
        }
    }
}
