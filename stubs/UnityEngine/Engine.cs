// Stand-in for the engine's player loop. It owns every object, runs the lifecycle (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit),
// coroutines, Invoke, SendMessage, Instantiate, Destroy and scene loads, one fixed 1/60 s frame per
// Step. Its public members are the few a host program needs: register scenes and resources, build
// objects, step frames, feed input, send the app to the background and read the GUI labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int WaitFrame = 0, WaitTime = 1, WaitFixed = 2, WaitEnd = 3, WaitInner = 4;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public bool done;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Animation> animations = new List<Animation>();
        static readonly List<Component> builtComponents = new List<Component>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static int loading;
        static string pendingScene;
        static bool quitSent;

        /// <summary>The GUI.Label texts of the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        internal static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string LoadedScene { get; private set; }
        /// <summary>Errors and exceptions logged so far.</summary>
        public static int ErrorCount { get; internal set; }
        /// <summary>The file PlayerPrefs are kept in; none keeps them in memory only.</summary>
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Open(value); } }
        public static IReadOnlyDictionary<string, string> Prefs { get { return PlayerPrefs.All; } }

        // ---------------------------------------------------------------- host members

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

        /// <summary>Runs the builder with Awake and OnEnable held back until it is done, as a scene
        /// file loads: fields can be wired first. Objects made asset are templates (prefabs).</summary>
        public static void Build(Action build)
        {
            loading++;
            try { build(); }
            finally
            {
                if (--loading == 0) FinishBuild();
            }
        }

        public static void MakeAsset(GameObject prefab) { prefab.asset = true; }

        public static void LoadScene(string name) { DoLoad(name); }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        public static void SetMouse(Vector3 position, bool down)
        {
            Input.position = position;
            Input.button = down;
        }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset) yield return go;
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            // Unity measures deltaTime from the real length of each frame; this stub makes every
            // frame exactly 1/60 s times timeScale, so a timeScale of 0.5 gives 1/120 s per frame
            // and 0 stops game time while realTime still advances.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realTime += 1 / 60f;

            RunStarts();
            if (Time.timeScale > 0)
            {
                // Unity runs physics at fixedDeltaTime, so a frame can hold zero, one or several
                // fixed steps; this stub takes one physics step per frame whenever timeScale is
                // above zero.
                Physics.Simulate();
                Resume(WaitFixed);
            }
            CallAll("Update");
            Resume(WaitFrame);
            RunInvokes();
            foreach (Animation a in animations.ToArray())
                if (!a.destroyed && a.enabled && a.gameObject.isLive) a.Tick(Time.deltaTime);
            CallAll("LateUpdate");
            Labels.Clear();
            // Unity calls OnGUI several times a frame, at least once for layout and once for
            // repaint plus once per input event; this stub calls it once, so Labels holds each
            // label once per frame.
            CallAll("OnGUI");
            Resume(WaitEnd);
            Input.keys.Clear();
            ProcessDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                DoLoad(scene);
            }
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.done);
            if (QuitRequested) Quit();
        }

        /// <summary>Ends the run: OnApplicationQuit goes to every live behaviour.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            if (quitSent) return;
            quitSent = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.isLive) Call(mb, "OnApplicationQuit");
        }

        /// <summary>The app leaves the foreground (true) or comes back (false): OnApplicationPause goes to the active objects.</summary>
        public static void Pause(bool paused)
        {
            foreach (GameObject go in LiveObjects()) Notify(go, "OnApplicationPause", paused);
        }

        /// <summary>Drops every object, scene, resource, timer and input, for a fresh run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); colliders.Clear(); animations.Clear();
            builtComponents.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); scenes.Clear(); resources.Clear(); Labels.Clear();
            Physics.contacts.Clear();
            Input.keys.Clear(); Input.button = false; Input.position = Vector3.zero;
            loading = 0; pendingScene = null; quitSent = false; QuitRequested = false;
            LoadedScene = null; Frame = 0; ErrorCount = 0;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = Time.realTime = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
        }

        // ---------------------------------------------------------------- objects

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.isLive) yield return go;
        }

        internal static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in LiveObjects())
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider col) colliders.Add(col);
            if (c is Animation a) animations.Add(a);
            if (loading > 0) builtComponents.Add(c);
            else if (c.gameObject.isLive) Awaken(c);
        }

        static void FinishBuild()
        {
            Component[] built = builtComponents.ToArray();
            builtComponents.Clear();
            foreach (Component c in built)
                if (!c.destroyed && c.gameObject.isLive) Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour mb) Call(mb, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.isLive) Enable(b);
        }

        static void Enable(Behaviour b)
        {
            if (b is MonoBehaviour mb)
            {
                Call(mb, "OnEnable");
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
            b.OnBecameEnabled();
        }

        static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour mb) Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading > 0 || !b.awoken || b.destroyed || !b.gameObject.isLive) return;
            if (b.enabled) Enable(b);
            else Disable(b);
        }

        // Runs OnEnable or OnDisable down the part of the hierarchy whose state changed.
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading > 0 || go.isAsset) return;
            List<GameObject> reached = new List<GameObject>();
            Collect(go, true, reached);
            foreach (GameObject node in reached)
            {
                foreach (Component c in node.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (nowActive)
                    {
                        if (!node.isLive) break;
                        if (!c.awoken) Awaken(c);
                        else if (c is Behaviour b && b.enabled) Enable(b);
                    }
                    else
                    {
                        if (c is Behaviour b && b.enabled && c.awoken) Disable(b);
                        if (c is MonoBehaviour mb) StopCoroutines(mb);
                    }
                }
            }
        }

        static void Collect(GameObject go, bool isRoot, List<GameObject> into)
        {
            if (!isRoot && !go.active) return;
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, false, into);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (obj.destroyed) continue;
                    if (obj is GameObject go) DestroyNow(go);
                    else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
                    else obj.destroyed = true;
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.isLive) { go.active = false; ActivationChanged(go, false); }
            List<GameObject> all = new List<GameObject>();
            Collect(go, true, all);
            foreach (Transform child in AllDescendants(go.transform)) if (!all.Contains(child.gameObject)) all.Add(child.gameObject);
            foreach (GameObject node in all)
                foreach (Component c in node.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { StopCoroutines(mb); Call(mb, "OnDestroy"); }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject node in all)
            {
                node.destroyed = true;
                objects.Remove(node);
                foreach (Component c in node.components) Forget(c);
            }
        }

        static IEnumerable<Transform> AllDescendants(Transform t)
        {
            foreach (Transform child in t.children.ToArray())
            {
                yield return child;
                foreach (Transform deeper in AllDescendants(child)) yield return deeper;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.isLive) Disable(b);
            if (c is MonoBehaviour mb && mb.awoken) { StopCoroutines(mb); Call(mb, "OnDestroy"); }
            c.gameObject.components.Remove(c);
            Forget(c);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) behaviours.Remove(mb);
            if (c is Collider col) colliders.Remove(col);
            if (c is Animation a) animations.Remove(a);
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestLoad(string name) { pendingScene = name; }

        static void DoLoad(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            HashSet<Object> kept = new HashSet<Object>(resources.Values);
            foreach (GameObject root in objects.ToArray())
                if (!root.destroyed && root.transform.parent == null && !root.keepOnLoad && !kept.Contains(root)) DestroyNow(root);
            LoadedScene = name;
            Time.timeSinceLevelLoad = 0;
            Build(build);
        }

        // ---------------------------------------------------------------- the frame

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.isLive) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.started || !mb.enabled || Methods(mb.GetType(), method).Length == 0) continue;
                if (mb.gameObject.isLive) Call(mb, method);
            }
        }

        internal static bool Call(MonoBehaviour mb, string method)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), method))
            {
                if (m.GetParameters().Length != 0) continue;
                Invoke(mb, m, null);
                return true;
            }
            return false;
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine) return StartCoroutine(target, routine);
                return result;
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            ErrorCount++;
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // The methods of that name, private ones too, from the script class up to MonoBehaviour.
        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (methodCache.TryGetValue((type, name), out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            found = list.ToArray();
            methodCache[(type, name)] = found;
            return found;
        }

        // ---------------------------------------------------------------- messages

        static int Deliver(GameObject go, string method, object value, bool hasValue)
        {
            int receivers = 0;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo chosen = null;
                object[] args = null;
                foreach (MethodInfo m in Methods(mb.GetType(), method))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    { chosen = m; args = new[] { value }; break; }
                    if (ps.Length == 0 && chosen == null) chosen = m;
                }
                if (chosen == null) continue;
                receivers++;
                Invoke(mb, chosen, args);
            }
            return receivers;
        }

        internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (Deliver(go, method, value, hasValue) == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static void Broadcast(GameObject go, string method, SendMessageOptions options)
        {
            List<GameObject> reached = new List<GameObject>();
            Collect(go, true, reached);
            int receivers = 0;
            foreach (GameObject node in reached) receivers += Deliver(node, method, null, false);
            if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + method + " has no receiver!");
        }

        /// <summary>Sends a physics or animation message; objects without the method ignore it.</summary>
        internal static void Notify(GameObject go, string method, object value)
        {
            Deliver(go, method, value, true);
        }

        // ---------------------------------------------------------------- Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay });
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => !i.done && i.owner == (object)owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.done) continue;
                if (inv.owner.destroyed) { inv.done = true; continue; }
                if (inv.time > Time.time) continue;
                inv.done = true;
                if (!Call(inv.owner, inv.method))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.isLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || co.done) { co.done = true; return; }
            object current = co.routine.Current;
            co.frame = Frame;
            co.inner = null;
            if (current is WaitForSeconds w) { co.kind = WaitTime; co.resumeTime = Time.time + w.seconds; }
            else if (current is WaitForFixedUpdate) co.kind = WaitFixed;
            else if (current is WaitForEndOfFrame) co.kind = WaitEnd;
            else if (current is Coroutine inner && !inner.done) { co.kind = WaitInner; co.inner = inner; }
            else co.kind = WaitFrame;
        }

        static void Resume(int pass)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.isLive) { co.done = true; continue; }
                bool ready;
                switch (co.kind)
                {
                    case WaitFixed: ready = pass == WaitFixed; break;
                    case WaitEnd: ready = pass == WaitEnd; break;
                    case WaitTime: ready = pass == WaitFrame && co.frame < Frame && Time.time >= co.resumeTime; break;
                    case WaitInner: ready = pass == WaitFrame && co.inner.done; break;
                    default: ready = pass == WaitFrame && co.frame < Frame; break;
                }
                if (ready) Advance(co);
            }
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairs = new List<Component>();
            GameObject copy;
            loading++;
            try
            {
                copy = CopyTree(source, map, pairs);
                foreach (Component c in pairs) CopyFields(c, (Component)map[c], map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = (rotation ?? source.transform.rotation).normalized;
                copy.transform.localScale = source.transform.lossyScale;
            }
            finally
            {
                if (--loading == 0) FinishBuild();
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                ComponentAdded(n);
                map[c] = n;
                pairs.Add(c);
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform.AttachTo(copy.transform);
            }
            return copy;
        }

        // Copies what the engine would serialize: public and [SerializeField] fields of plain and
        // engine types and arrays of them. References into the copied hierarchy point into the copy.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object value;
                    if (CopyValue(f.GetValue(source), f.FieldType, map, out value)) f.SetValue(target, value);
                }
            target.CopyStateFrom(source);
        }

        static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped)) result = mapped;
                return true;
            }
            // A struct from outside the UnityEngine namespace is not copied here, so the clone
            // keeps its default value; Unity's Instantiate copies serializable structs.
            if (type.IsValueType) return type.Namespace == "UnityEngine";
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                if (value == null) return true;
                Array from = (Array)value, to = Array.CreateInstance(element, from.Length);
                for (int i = 0; i < from.Length; i++)
                {
                    object item;
                    if (!CopyValue(from.GetValue(i), element, map, out item)) return false;
                    to.SetValue(item, i);
                }
                result = to;
                return true;
            }
            // Fields of other reference types, such as a List<T> or a [Serializable] class, are
            // not copied and keep what the new component's constructor set; Unity's Instantiate
            // copies them.
            return false;
        }
    }
}
