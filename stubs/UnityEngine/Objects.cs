// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour, ScriptableObject). Messages and lifetimes live in EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's object model: an Object counts as null once it is destroyed, a GameObject
    /// owns its components, and its Transform is created first in the constructor and read from
    /// slot zero. Activity, messages, coroutines, cloning, lookups and destruction are passed on to
    /// EngineLoop.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }

    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;
        internal bool destroyQueued;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        public int GetInstanceID() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj, 0f); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// This stub does nothing here, unlike Unity, which keeps the target alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Instantiate(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)EngineLoop.Instantiate(original, parent, false, null);
        }

        public static Object[] FindObjectsOfType(Type type) { return EngineLoop.FindObjects(type); }
    }

    internal struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = new Transform();
            t.go = this;
            this.components.Add(t);
            EngineLoop.Register(this);
            foreach (Type c in components) AddComponent(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag || destroyed) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            activeSelfFlag = value;
            EngineLoop.RefreshTree(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return EngineLoop.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return Collect<T>(false, false, false); }
        public Component[] GetComponents(Type type) { return Array.FindAll(Collect<Component>(false, false, false), type.IsInstanceOfType); }

        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }

        public T GetComponentInChildren<T>()
        {
            T[] all = Collect<T>(true, false, false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T GetComponentInParent<T>()
        {
            T[] all = Collect<T>(false, true, false);
            return all.Length > 0 ? all[0] : default(T);
        }

        T[] Collect<T>(bool children, bool parents, bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, found, children, parents, includeInactive || !(children || parents));
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool children, bool parents, bool includeInactive)
        {
            if (go == null) return;
            if (includeInactive || go.activeInHierarchy)
                foreach (Component c in go.components) if (!c.destroyed && c is T) found.Add((T)(object)c);
            if (children)
                foreach (Transform ch in go.transform.children.ToArray()) Collect(ch.gameObject, found, true, false, includeInactive);
            if (parents && go.transform.parent != null)
                Collect(go.transform.parent.gameObject, found, false, true, includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineLoop.SendMessage(this, methodName, value, true, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { EngineLoop.SendMessage(this, methodName, null, false, options); }

        public static GameObject Find(string name) { return EngineLoop.Find(name); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public string tag { get { return go.tag; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !destroyed) EngineLoop.RefreshBehaviour(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(this, routine); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return EngineLoop.CreateScriptable(type); }
        public static ScriptableObject CreateInstance(string className)
        {
            Type t = EngineLoop.FindType(className);
            return t != null ? CreateInstance(t) : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// This stub ignores the bounds, unlike Unity, whose RangeAttribute keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
