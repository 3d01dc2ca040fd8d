// Stand-in for the Unity engine's player loop: the scene's objects, the messages sent by name,
// coroutines, Invoke, delayed Destroy, Instantiate's copies and the build list of scenes. The host
// program registers the scenes and prefabs and runs the frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingAsync;
        /// <summary>Errors the scripts threw, as the editor's console would show them.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        class Invocation { public MonoBehaviour target; public string method; public float at, rate; }

        /// <summary>Forgets every object, scene, prefab and timer: a fresh run of the engine.</summary>
        public static void Reset()
        {
            roots.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); later.Clear();
            buildList.Clear(); prefabs.Clear(); Errors.Clear();
            activeScene = pendingScene = -1; pendingAsync = null; building = 0; QuitRequested = false;
            Time.Reset(); Input.Reset(); Physics2D.Reset(); Random.InitState(Environment.TickCount);
            PhotonNetwork.Reset(); GooglePlayGames.PlayGamesPlatform.Reset(); TouchControlsKit.TCKInput.Reset(); Purchasing.StandInStore.Reset();
        }

        public static void RegisterScene(string name, Action build) { buildList.Add(new KeyValuePair<string, Action>(name, build)); }
        internal static int SceneCount { get { return buildList.Count; } }
        internal static string SceneName(int i) { return i >= 0 && i < buildList.Count ? buildList[i].Key : ""; }
        internal static int SceneIndex(string name) { return buildList.FindIndex(s => s.Key == name); }

        /// <summary>Takes an object out of the scene as a prefab, and makes it Resources.Load-able by its name.</summary>
        public static T RegisterPrefab<T>(T prefab) where T : Object
        {
            GameObject go = prefab as GameObject ?? (prefab as Component).gameObject;
            RemoveRoot(go);
            go.isPrefab = true;
            prefabs[go.name] = go;
            return prefab;
        }
        internal static Object LoadPrefab(string name) { Object o; return prefabs.TryGetValue(name, out o) ? o : null; }

        /// <summary>Builds objects without their Awake; their scripts wake when the outermost Build ends.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (GameObject go in AllActive()) AwakenObject(go);
        }

        /// <summary>Loads a scene of the build list at once, as the engine does when it starts one.</summary>
        public static void LoadSceneNow(int index)
        {
            foreach (GameObject go in roots.ToArray()) if (!go.keep) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.Key.destroyed);
            activeScene = index;
            Build(buildList[index].Value);
        }

        /// <summary>Builds a scene of the build list beside the open ones, as LoadSceneMode.Additive does.</summary>
        internal static void AddSceneNow(int index) { Build(buildList[index].Value); }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        public static List<GameObject> AllActive()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Walk(go, l, true);
            return l;
        }
        /// <summary>Every object of the scene, active or not, in hierarchy order.</summary>
        public static List<GameObject> AllObjects()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Walk(go, l, false);
            return l;
        }
        static void Walk(GameObject go, List<GameObject> l, bool activeOnly)
        {
            if (go.destroyed || (activeOnly && !go.activeSelfFlag)) return;
            l.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Walk(c.gameObject, l, activeOnly);
        }
        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> l = new List<GameObject>();
            if (go.activeInHierarchy) Walk(go, l, true);
            return l;
        }
        internal static void ActivationChanged(GameObject go, List<GameObject> before)
        {
            List<GameObject> after = ActiveSubtree(go);
            foreach (GameObject o in before)
                if (!after.Contains(o)) Deactivated(o);
            if (building > 0) return;
            foreach (GameObject o in after)
                if (!before.Contains(o)) AwakenObject(o);
        }
        static void Deactivated(GameObject o)
        {
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    coroutines.RemoveAll(co => co.owner == mb);
                    if (mb.enabled && mb.awakeCalled) Call(mb, "OnDisable");
                }
        }
        static void AwakenObject(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            o.awoken = true;
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Awaken(mb);
                    if (mb.enabled && o.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
                }
        }
        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.awakeCalled) return;
            mb.awakeCalled = true;
            Call(mb, "Awake");
        }
        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (building > 0 || !(c is MonoBehaviour mb) || !go.activeInHierarchy) return;
            go.awoken = true;
            Awaken(mb);
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        // Messages by name, private ones too.
        static MethodInfo Find(Type t, string name, int argc)
        {
            string key = t.FullName + "." + name + "/" + argc;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type s = t; s != null && m == null; s = s.BaseType)
                foreach (MethodInfo mi in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
            methods[key] = m;
            return m;
        }
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) m = args == null || args.Length == 0 ? null : Find(mb.GetType(), name, 0);
            if (m == null || mb.destroyed) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException ex) { Report(mb, name, ex.InnerException); return null; }
        }
        /// <summary>A UI click: an exception in its handler is logged and the run goes on, as the engine's event system does.</summary>
        internal static void Click(Component ui, Action click)
        {
            try { click(); }
            catch (Exception ex) { Report(ui, ui.name, ex); }
        }
        /// <summary>A message the engine sends: one written as a coroutine (IEnumerator Start, say) runs as one.</summary>
        internal static void Message(MonoBehaviour mb, string name, params object[] args)
        {
            if (Call(mb, name, args) is IEnumerator e) StartCoroutine(mb, e, name);
        }
        internal static void Report(Component owner, string where, Exception ex)
        {
            string msg = ex.GetType().Name + ": " + ex.Message + " (" + owner.GetType().Name + "." + where + ")";
            Errors.Add(msg + "\n" + ex.StackTrace);
            Debug.LogError(msg);
        }

        // Coroutines.
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            Coroutine c = new Coroutine { owner = mb, methodName = name };
            c.stack.Push(e);
            // On an inactive object the coroutine is neither run nor kept, and it never ends, so a
            // yield on it waits forever; Unity logs an error that the coroutine could not be
            // started.
            if (mb.gameObject == null || !mb.gameObject.activeInHierarchy) { return c; }
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(c.owner, c.methodName ?? "coroutine", ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.waitFor = cur;
                return;
            }
            c.done = true;
        }
        static bool Ready(object w)
        {
            if (w == null) return true;
            if (w is WaitForSeconds s) return Time.time >= s.until - 1e-5f;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation a) return a.isDone;
            // Any other yielded value resumes at the next frame's coroutine pass; in Unity,
            // WaitForEndOfFrame resumes at the end of the same frame and WaitForFixedUpdate after
            // the next fixed step.
            return true;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.FindAll(c => c.owner == mb && which(c))) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        // Invoke.
        internal static void AddInvoke(MonoBehaviour mb, string m, float t, float rate) { invokes.Add(new Invocation { target = mb, method = m, at = Time.time + t, rate = rate }); }
        internal static void CancelInvoke(MonoBehaviour mb, string m) { invokes.RemoveAll(i => i.target == mb && (m == null || i.method == m)); }

        // Destroy.
        internal static void QueueDestroy(Object o, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy && mb.awakeCalled) Call(mb, "OnDisable");
                    if (mb.awakeCalled) Call(mb, "OnDestroy");
                    coroutines.RemoveAll(co => co.owner == mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Walk(go, all, false);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.enabled && g.activeInHierarchy && mb.awakeCalled) Call(mb, "OnDisable");
                        if (mb.awakeCalled) Call(mb, "OnDestroy");
                    }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) coroutines.RemoveAll(co => co.owner == mb); }
                g.destroyed = true;
            }
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            roots.Remove(go);
            Physics2D.Forget(all);
        }

        /// <summary>One frame: Start, FixedUpdate, the physics step, Update, coroutines and Invoke, LateUpdate, then Destroy and scene loads.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due) a();
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.startCalled && Alive(mb)) { mb.startCalled = true; Message(mb, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame, over that frame's
            // deltaTime, whenever timeScale is above zero; Unity runs them zero or more times per
            // frame at its fixed timestep.
            if (Time.timeScale > 0)
            {
                Time.inFixedTimeStep = true;
                foreach (MonoBehaviour mb in Behaviours()) if (mb.startCalled && Alive(mb)) Call(mb, "FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
                Time.inFixedTimeStep = false;
            }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.startCalled && Alive(mb)) Call(mb, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (Time.time + 1e-5f < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                // A name with no matching method is skipped silently, since Call then returns
                // null; Unity logs an error when an invoked method cannot be found.
                Call(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c.waitFor)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.startCalled && Alive(mb)) Call(mb, "LateUpdate");
            Time.EndFrame();
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (Time.time + 1e-5f >= d.Value) { destroyQueue.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
            SceneManager.EndOfFrame();
            Input.EndFrame();
        }
        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject go in AllActive())
                foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.enabled && mb.awakeCalled) l.Add(mb);
            return l;
        }

        /// <summary>For a service's answer that arrives in a later frame, as a callback does.</summary>
        public static void Later(Action a) { later.Add(a); }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        // Instantiate: a copy of the whole hierarchy with its components' fields.
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component c) CopyFields(c, (Component)p.Value, map);
            building++;
            try
            {
                if (parent != null) copy.transform.SetParent(parent, false);
                if (pos.HasValue) copy.transform.position = pos.Value;
                if (rot.HasValue) copy.transform.rotation = rot.Value;
            }
            finally { building--; }
            if (building == 0) foreach (GameObject g in ActiveSubtree(copy)) AwakenObject(g);
            return map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            RemoveRoot(g);
            g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            if (src.transform.GetType() != typeof(Transform)) g.ReplaceTransform((Transform)Activator.CreateInstance(src.transform.GetType(), true));
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            AddRoot(g);
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CopyTree(ch.gameObject, map);
                RemoveRoot(cg);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }
        /// <summary>A script's serialized strings, arrays and lists are never null, as the engine deserializes them.</summary>
        internal static void SerializedDefaults(Component c)
        {
            // Unity also fills a null serialized field of a [Serializable] class type with a new
            // instance; here only strings, arrays and List<T> fields are filled.
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(c) != null || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }
        static bool IsEngineType(Type t) { string ns = t.Namespace ?? ""; return ns.StartsWith("UnityEngine") || ns == "Photon" || ns == "TouchControlsKit"; }
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (t == typeof(Transform) || f.Name == "photonViewCache") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, 0));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            // From the sixth level of nesting down, a reference value is shared with the original
            // rather than copied; Unity's serializer goes ten levels deep.
            if (v is string || v.GetType().IsValueType || depth > 4) return v;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(Remap(e, map, depth + 1));
                return n;
            }
            if (v is Events.UnityEventBase ev) return ev.CopyFor(map);
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && !v.GetType().Namespace.StartsWith("System") && !(v is Delegate))
            {
                object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(n, Remap(f.GetValue(v), map, depth + 1));
                return n;
            }
            // A value of a type not marked [Serializable], or of a System type such as Dictionary,
            // reaches the copy by reference, so original and clone share it; Unity does not
            // serialize such fields and leaves the clone's own initial value.
            return v;
        }
        internal static object MapTarget(object target, Dictionary<Object, Object> map)
        {
            Object m;
            return target is Object o && map.TryGetValue(o, out m) ? m : target;
        }
    }
}
