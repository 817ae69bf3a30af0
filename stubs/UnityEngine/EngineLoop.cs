// Stand-in for the Unity engine (UnityEngine): the player loop. EngineLoop itself is stand-in only
// (Unity has no such class): the host and the tests drive frames with it.
//
//   Frame()                 one frame: pending Starts, FixedUpdate, Update, coroutines,
//                           LateUpdate, OnGUI, WaitForEndOfFrame coroutines, deferred Destroys.
//   Frames(n)               n frames.
//   RunUntilIdle(max)       frames until idle (see IsIdle); returns the frames run.
//   Reset()                 destroys every object; resets time, PlayerPrefs memory, the loaded
//                           ScriptableObject assets, the log, Random.
//   ClickButton(label)      the next OnGUI pass's GUI.Button with that label returns true once
//                           (see LastClick for what happened); GuiButtons = the last pass's buttons.
//   ApplicationQuit()       sends OnApplicationQuit to every live behaviour and saves PlayerPrefs.
//   Inspector               called for each component added, after its serialized references are
//                           made and before Awake: set there what a scene's inspector would hold.
//
// Time is a fixed step (FrameStep). While a WWW is in flight, a frame first waits for it in real
// time (up to RequestWaitPerFrame per frame, RequestWaitCap per request), so game time does not run
// ahead of the network; replies become visible at the start of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ClickOutcome { None, Pending, Clicked, Disabled, NotFound }

    public struct DrawnButton
    {
        public string label;
        public bool enabled;

        public DrawnButton(string label, bool enabled) { this.label = label; this.enabled = enabled; }

        public override string ToString() { return label + (enabled ? "" : " (disabled)"); }
    }

    public static class EngineLoop
    {
        public const float FrameStep = 0.02f;

        /// <summary>
        /// Reachability and Language are plain fields that the host or a test sets, and they keep
        /// their value until changed or until Reset; Unity reports the device's actual network
        /// state and system language instead.
        /// </summary>
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage Language = SystemLanguage.English;
        public static Action<Component> Inspector;

        public static float RequestWaitPerFrame = 0.2f;
        public static float RequestWaitCap = 20f;
        // Timers further away than this (game seconds) don't keep the loop busy.
        public static float IdleHorizon = 10f;
        // A coroutine that has yielded null for this many frames in a row polls (a countdown, a
        // paused job): it waits on the player or on time passing, and doesn't keep the loop busy.
        public static int PollingFrames = 2;
        public const int MaxSerializedDepth = 6;
        // Timers due within this much of the clock fire now (the clock is a sum of float steps).
        const float TimeSlack = 1e-4f;

        static string persistentDataPath;

        public static string PersistentDataPath
        {
            get
            {
                if (persistentDataPath == null)
                {
                    string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(root)) root = Path.GetTempPath();
                    // Unity derives persistentDataPath from the company and product names of the
                    // build; this stub uses one fixed folder under the local application-data
                    // folder, or under the temp folder when that path is empty, unless a value was
                    // set.
                    persistentDataPath = Path.Combine(root, "StandInGame");
                }
                return persistentDataPath;
            }
            set { persistentDataPath = value; }
        }

        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Child, Www }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<WWW> requests = new List<WWW>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly List<Type> fillChain = new List<Type>();

        internal static bool InFrame;
        static bool inEndOfFrame;

        #region Frames

        public static void Frame()
        {
            if (InFrame) throw new InvalidOperationException("EngineLoop.Frame called inside a frame");
            WaitForRequests();
            InFrame = true;
            try
            {
                PublishRequests();
                ProcessDestroys();
                Time.frames++;
                // Game time advances by a fixed 0.02 seconds times timeScale each frame, however
                // long the frame took in real time, unlike Unity, where deltaTime follows the
                // measured frame time; with timeScale 0.5, ten frames move Time.time by 0.1 while
                // unscaled time moves by 0.2.
                Time.timeValue += 0.02 * Time.timeScale;
                Time.unscaledTimeValue += 0.02;

                RunStarts();
                // FixedUpdate runs exactly once per frame here, even when timeScale is 0; Unity
                // runs it zero or more times per frame to keep pace with fixedDeltaTime, and not
                // at all while time is stopped.
                Broadcast("FixedUpdate");
                RunStarts();
                Broadcast("Update");
                RunCoroutines(false);
                RunStarts();
                Broadcast("LateUpdate");
                RunGui();
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                ProcessDestroys();
            }
            finally
            {
                InFrame = false;
                inEndOfFrame = false;
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static int RunUntilIdle(int maxFrames = 20000)
        {
            int n = 0;
            while (n < maxFrames && !IsIdle())
            {
                Frame();
                n++;
            }
            return n;
        }

        // Idle: no WWW waiting to be seen, no click waiting, no Start pending, no coroutine that
        // resumes next frame or at end of frame (except one polling for PollingFrames frames), no
        // WaitForSeconds or delayed Destroy due within IdleHorizon game seconds.
        public static bool IsIdle()
        {
            lock (requests) if (requests.Count > 0) return false;
            if (clicks.Count > 0) return false;
            foreach (MonoBehaviour mb in behaviours) if (mb.live && !mb.started) return false;
            bool clockRuns = Time.timeScale > 0f;
            foreach (Coroutine co in routines)
            {
                if (co.done) continue;
                switch (co.wait)
                {
                    case Wait.Child: break;
                    case Wait.Seconds:
                        if (clockRuns && co.resumeAt - Time.time <= IdleHorizon) return false;
                        break;
                    case Wait.NextFrame:
                        if (co.nullStreak < PollingFrames) return false;
                        break;
                    default: return false;
                }
            }
            foreach (KeyValuePair<Object, float> d in destroys) if (d.Value - Time.time <= IdleHorizon) return false;
            return true;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            destroys.Clear();
            lock (requests)
            {
                foreach (WWW w in requests.ToArray()) w.Dispose();
                requests.Clear();
            }
            Time.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Debug.ClearLog();
            Random.InitState(Random.DefaultSeed);
            clicks.Clear();
            GuiButtons = new List<DrawnButton>();
            LastClick = ClickOutcome.None;
            LastClickLabel = null;
            GUI.enabled = true;
            Screen.w = 1024;
            Screen.h = 768;
            Inspector = null;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Language = SystemLanguage.English;
        }

        // As the player quits: OnApplicationQuit to every live behaviour, then PlayerPrefs are saved.
        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.live || mb.started) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.live && mb.started) Call(mb, message);
        }

        #endregion

        #region Messages

        static MethodInfo FindMethod(Type type, string name, Type parameter = null)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (parameter == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType == parameter) return m;
                }
            }
            return null;
        }

        static MethodInfo Message(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messageCache.TryGetValue(type, out byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m)) byName[name] = m = FindMethod(type, name);
            return m;
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void Call(Object target, string message)
        {
            MethodInfo m = Message(target.GetType(), message);
            if (m == null) return;
            object result = Invoke(target, m, null);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && mb != null && message == "Start") StartCoroutine(mb, routine);
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go != null && go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed || !(c is MonoBehaviour)) continue;
                    MethodInfo m = MessageMethod(c.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo MessageMethod(Type type, string name, object value)
        {
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                    if (ps.Length == 0 && none == null) none = m;
                }
            }
            return none;
        }

        // The receivers' one-parameter methods of this name (for callers that convert an argument).
        public static ParameterInfo[] MessageParameters(GameObject go, string methodName)
        {
            List<ParameterInfo> found = new List<ParameterInfo>();
            foreach (Component c in go.components)
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == methodName && m.GetParameters().Length == 1) found.Add(m.GetParameters()[0]);
            }
            return found.ToArray();
        }

        #endregion

        #region Objects and lifetimes

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root, list);
            return list;
        }

        static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) AddSubtree(c.gameObject, list);
        }

        internal static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in objects) if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool rooted = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = Array.FindAll(name.Split('/'), p => p.Length > 0);
            if (parts.Length == 0) return null;
            foreach (GameObject go in objects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        internal static Object[] FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        internal static Type FindType(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name);
                if (t != null) return t;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types) if (t != null && t.Name == name) return t;
            }
            return null;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: can't add " + (type != null ? type.Name : "null") + " to " + go.name);
                return null;
            }
            Component c = CreateRaw(type, go);
            FillReferences(c);
            if (Inspector != null) Inspector(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) RefreshBehaviour(mb);
            return c;
        }

        static Component CreateRaw(Type type, GameObject go)
        {
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            c.go = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
            return c;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    yield return f;
                }
            }
        }

        // As an authored prefab would: a null GameObject/Component reference field gets a child
        // object named after the field, holding that component.
        static void FillReferences(Component c)
        {
            // Unity's AddComponent leaves null reference fields null; this stub instead gives them
            // child objects. The nesting stops at MaxSerializedDepth, and a component type already
            // being filled higher up the chain is skipped, so a type that references its own type
            // does not recurse forever.
            if (fillChain.Count >= MaxSerializedDepth) return;
            fillChain.Add(c.GetType());
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType(), typeof(Component)))
                {
                    Type ft = f.FieldType;
                    bool isObject = ft == typeof(GameObject);
                    bool isComponent = typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Component);
                    if (!isObject && !isComponent) continue;
                    if (f.IsDefined(typeof(HideInInspector), false) || !ReferenceEquals(f.GetValue(c), null)) continue;
                    if (isComponent && fillChain.Contains(ft)) continue;
                    GameObject child = new GameObject(f.Name);
                    child.transform.Attach(c.transform);
                    object value = isObject ? child : ft == typeof(Transform) ? child.transform : (object)AddComponent(child, ft);
                    f.SetValue(c, value);
                }
            }
            finally
            {
                fillChain.RemoveAt(fillChain.Count - 1);
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) RefreshBehaviour(mb);
                }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go == null) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool shouldLive = active && mb.enabledFlag && mb.awoken;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
            else if (!shouldLive && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (!mb.go.activeInHierarchy) StopAllCoroutines(mb);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            if (delay <= 0f)
            {
                if (obj.destroyQueued) return;
                obj.destroyQueued = true;
            }
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < destroys.Count; i++)
            {
                KeyValuePair<Object, float> d = destroys[i];
                if (d.Value > Time.time + TimeSlack) continue;
                destroys.RemoveAt(i--);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.live)
                        {
                            mb.live = false;
                            Call(mb, "OnDisable");
                        }
                    }
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                    }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
                if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                Forget(comp);
                if (comp.go != null) comp.go.components.Remove(comp);
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    Call(obj, "OnDisable");
                    Call(obj, "OnDestroy");
                }
                obj.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopAllCoroutines(mb);
            behaviours.Remove(mb);
        }

        internal static ScriptableObject CreateScriptable(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Call(so, "Awake");
            Call(so, "OnEnable");
            return so;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Pose? pose)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : original as GameObject;
            if (source == null)
            {
                TextAsset text = original as TextAsset;
                if (text != null) return new TextAsset(text.name, (byte[])text.bytes.Clone());
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                Call(copy, "Awake");
                Call(copy, "OnEnable");
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            Transform st = source.transform, ct = clone.transform;
            if (parent != null) ct.Attach(parent);
            if (pose.HasValue)
            {
                ct.position = pose.Value.position;
                ct.rotation = pose.Value.rotation;
            }
            else if (parent == null || worldPositionStays)
            {
                ct.position = st.position;
                ct.rotation = st.rotation;
            }
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            RefreshTree(clone);
            return comp != null ? map[comp] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.activeSelfFlag = source.activeSelfFlag;
            clone.tag = source.tag;
            clone.layer = source.layer;
            Transform st = source.transform, ct = clone.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = clone;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component d = CreateRaw(c.GetType(), clone);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)d).enabledFlag = b.enabledFlag;
                map[c] = d;
            }
            foreach (Transform child in st.children)
            {
                if (child.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.Attach(ct);
            }
            return clone;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType(), typeof(Object)))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // As Unity serializes: references to objects inside the copied tree point into the copy;
        // arrays, lists and [Serializable] classes are copied by value (nesting up to 10 levels).
        static object CopyValue(object value, Dictionary<Object, Object> map, int depth = 0)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value == null || depth > 10) return value;
            Type type = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (!type.GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            AnimationCurve curve = value as AnimationCurve;
            if (curve != null) return new AnimationCurve(curve.keys);
            if (type.IsClass && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly)
            {
                object copy = memberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in SerializedFields(type, typeof(object)))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // Values of any other type, such as a dictionary in a public field or a class without
            // [Serializable], are shared between original and clone here; Unity does not serialize
            // such fields, so its clone keeps what the constructor and field initializers gave.
            return value;
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            routines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                if (co.done) return;
                bool more;
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.done) return;
                if (!more)
                {
                    Finish(co);
                    return;
                }
                object y = co.routine.Current;
                if (y == null)
                {
                    NextFrame(co);
                    co.nullStreak++;
                    return;
                }
                co.nullStreak = 0;
                WaitForSeconds seconds = y as WaitForSeconds;
                if (seconds != null)
                {
                    if (seconds.seconds <= 0f) NextFrame(co);
                    else
                    {
                        co.wait = Wait.Seconds;
                        co.resumeAt = Time.time + seconds.seconds;
                    }
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.wait = Wait.EndOfFrame;
                    co.readyFrame = InFrame && !inEndOfFrame ? Time.frames : Time.frames + 1;
                    return;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.done) NextFrame(co);
                    else
                    {
                        co.wait = Wait.Child;
                        co.child = other;
                    }
                    return;
                }
                WWW www = y as WWW;
                if (www != null)
                {
                    if (www.isDone) continue;
                    co.wait = Wait.Www;
                    co.www = www;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    Coroutine inner = new Coroutine { routine = nested, owner = co.owner };
                    routines.Add(inner);
                    co.wait = Wait.Child;
                    co.child = inner;
                    // If the inner one ends at once, Finish resumes this one.
                    Step(inner);
                    return;
                }
                NextFrame(co);
                return;
            }
        }

        static void NextFrame(Coroutine co)
        {
            co.wait = Wait.NextFrame;
            co.readyFrame = Time.frames + 1;
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            co.wait = Wait.None;
            routines.Remove(co);
            foreach (Coroutine r in routines.ToArray())
            {
                if (r.done || r.wait != Wait.Child || r.child != co) continue;
                r.wait = Wait.None;
                r.child = null;
                Step(r);
            }
        }

        static void Stop(Coroutine co)
        {
            if (co == null || co.done) return;
            co.done = true;
            routines.Remove(co);
            foreach (Coroutine r in routines)
                if (!r.done && r.wait == Wait.Child && r.child == co) NextFrame(r);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed)
                {
                    Stop(co);
                    continue;
                }
                bool ready;
                if (endOfFrame) ready = co.wait == Wait.EndOfFrame && Time.frames >= co.readyFrame;
                else if (co.wait == Wait.NextFrame) ready = Time.frames >= co.readyFrame;
                else if (co.wait == Wait.Seconds) ready = Time.time + TimeSlack >= co.resumeAt;
                else if (co.wait == Wait.Www) ready = co.www.isDone || co.www.disposed;
                else ready = false;
                if (!ready) continue;
                co.wait = Wait.None;
                co.www = null;
                Step(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner) Stop(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines.ToArray()) if (co.owner == owner) Stop(co);
        }

        #endregion

        #region WWW

        internal static void AddRequest(WWW www) { lock (requests) requests.Add(www); }

        internal static void RemoveRequest(WWW www) { lock (requests) requests.Remove(www); }

        static void WaitForRequests()
        {
            List<Task> pending = new List<Task>();
            List<WWW> waited = new List<WWW>();
            lock (requests)
            {
                foreach (WWW w in requests)
                {
                    if (w.Completed || w.waitedSeconds >= RequestWaitCap) continue;
                    pending.Add(w.task);
                    waited.Add(w);
                }
            }
            if (pending.Count == 0) return;
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                Task.WaitAll(pending.ToArray(), TimeSpan.FromSeconds(RequestWaitPerFrame));
            }
            catch (AggregateException) { }
            float elapsed = (float)sw.Elapsed.TotalSeconds;
            foreach (WWW w in waited) w.waitedSeconds += elapsed;
        }

        static void PublishRequests()
        {
            lock (requests)
            {
                for (int i = 0; i < requests.Count; i++)
                {
                    if (!requests[i].Completed) continue;
                    requests[i].Publish();
                    requests.RemoveAt(i--);
                }
            }
        }

        #endregion

        #region IMGUI

        static readonly Queue<KeyValuePair<string, bool>> clicks = new Queue<KeyValuePair<string, bool>>();
        static List<DrawnButton> drawing;
        static string passClick;
        static bool passIgnoreCase;

        public static IList<DrawnButton> GuiButtons = new List<DrawnButton>();
        public static ClickOutcome LastClick = ClickOutcome.None;
        public static string LastClickLabel;

        public static string NormalizeLabel(string label)
        {
            return (label ?? "").Replace("\r\n", " ").Replace("\n", " ").Trim();
        }

        // Queues a click: exact label first (as drawn in the last OnGUI pass), else case-insensitive.
        public static void ClickButton(string label)
        {
            string want = NormalizeLabel(label);
            string target = null;
            foreach (DrawnButton b in GuiButtons) if (b.label == want) { target = b.label; break; }
            if (target == null)
                foreach (DrawnButton b in GuiButtons) if (string.Equals(b.label, want, StringComparison.OrdinalIgnoreCase)) { target = b.label; break; }
            clicks.Enqueue(new KeyValuePair<string, bool>(target ?? want, target == null));
            LastClick = ClickOutcome.Pending;
            LastClickLabel = target ?? want;
        }

        internal static bool GuiButton(string text)
        {
            if (drawing == null) return false;
            string label = NormalizeLabel(text);
            bool enabled = GUI.enabled;
            drawing.Add(new DrawnButton(label, enabled));
            if (passClick == null) return false;
            bool match = passIgnoreCase ? string.Equals(label, passClick, StringComparison.OrdinalIgnoreCase) : label == passClick;
            if (!match) return false;
            passClick = null;
            LastClickLabel = label;
            LastClick = enabled ? ClickOutcome.Clicked : ClickOutcome.Disabled;
            return enabled;
        }

        static void RunGui()
        {
            drawing = new List<DrawnButton>();
            passClick = null;
            if (clicks.Count > 0)
            {
                KeyValuePair<string, bool> click = clicks.Dequeue();
                passClick = click.Key;
                passIgnoreCase = click.Value;
            }
            try
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || !mb.live || !mb.started) continue;
                    if (Message(mb.GetType(), "OnGUI") == null) continue;
                    GUI.enabled = true;
                    // OnGUI is called once per frame for each live behaviour here, so a queued
                    // click is matched within that single pass; Unity calls OnGUI several times
                    // per frame, once per GUI event such as layout, repaint and input.
                    Call(mb, "OnGUI");
                }
            }
            finally
            {
                GUI.enabled = true;
                GuiButtons = drawing;
                drawing = null;
                if (passClick != null) LastClick = ClickOutcome.NotFound;
                passClick = null;
            }
        }

        #endregion
    }
}
