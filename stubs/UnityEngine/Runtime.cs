// Stand-in for the Unity engine's services: Time, Input, Application, Debug, Screen, Resources,
// JsonUtility, the yield instructions and UnityEvent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameSeconds; } }
        public static float fixedDeltaTime = Engine.FrameSeconds;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        internal static bool inFixedTimeStep;
        internal static void Reset() { scale = 1; time = unscaledTime = deltaTime = 0; frameCount = 0; fixedDeltaTime = Engine.FrameSeconds; }
        internal static void BeginFrame() { deltaTime = Engine.FrameSeconds * scale; }
        internal static void EndFrame() { time += deltaTime; unscaledTime += Engine.FrameSeconds; frameCount++; }
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, S, W, P, Menu }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        /// <summary>The host's `key` command: the key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode k) { down.Add(k); }
        internal static void Reset() { down.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKey(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static float GetAxis(string axis) { return 0; }
        public static bool GetButtonDown(string b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

    public static class Application
    {
        static string dataPath;
        /// <summary>The host's data folder (--data).</summary>
        public static string persistentDataPath
        {
            get { return dataPath ?? (dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data")); }
            set { dataPath = value; System.IO.Directory.CreateDirectory(value); }
        }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate;
        public static string version { get { return "1.0"; } }
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; Console.WriteLine("quit"); }
        public static bool runInBackground;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object o = Engine.LoadPrefab(path);
            return o as T ?? (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null);
        }
        public static Object Load(string path) { return Engine.LoadPrefab(path); }
        /// <summary>The art is not here: nothing is found.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static Object[] LoadAll(string path) { return new Object[0]; }
    }

    /// <summary>Public and [SerializeField] fields of numbers, bool, string, arrays, List&lt;T&gt; and [Serializable] classes.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool pretty)
        {
            return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = pretty });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JsonNode n = JsonNode.Parse(json);
            object o = Activator.CreateInstance(type, true);
            Fill(o, n as JsonObject);
            return o;
        }
        public static void FromJsonOverwrite(string json, object o) { Fill(o, JsonNode.Parse(json) as JsonObject); }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            List<FieldInfo> l = new List<FieldInfo>();
            for (; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
                l.InsertRange(0, Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly));
            return l;
        }
        static JsonNode Write(object v)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is string s) return JsonValue.Create(s);
            if (v is bool b) return JsonValue.Create(b);
            if (v is float f) return JsonValue.Create(f);
            if (v is double d) return JsonValue.Create(d);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt32(v));
            if (t.IsPrimitive) return JsonValue.Create(Convert.ToInt64(v));
            if (v is IList list)
            {
                JsonArray a = new JsonArray();
                foreach (object e in list) a.Add(Write(e) ?? (e == null && ElementType(t) != typeof(string) ? new JsonObject() : JsonValue.Create("")));
                return a;
            }
            JsonObject o = new JsonObject();
            foreach (FieldInfo fi in Fields(t))
            {
                object fv = fi.GetValue(v);
                if (fv is Object) continue;
                if (fv == null && fi.FieldType == typeof(string)) o[fi.Name] = "";
                else if (fv == null && (fi.FieldType.IsArray || typeof(IList).IsAssignableFrom(fi.FieldType))) o[fi.Name] = new JsonArray();
                else if (fv == null && fi.FieldType.IsDefined(typeof(SerializableAttribute), false) && fi.FieldType.IsClass) o[fi.Name] = Write(Activator.CreateInstance(fi.FieldType));
                else o[fi.Name] = Write(fv);
            }
            return o;
        }
        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object); }
        static void Fill(object o, JsonObject n)
        {
            if (n == null) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                JsonNode v;
                if (n.TryGetPropertyValue(f.Name, out v) && v != null) f.SetValue(o, Read(v, f.FieldType));
            }
        }
        static object Read(JsonNode v, Type t)
        {
            try
            {
                if (t == typeof(string)) return v is JsonValue ? v.ToString() : null;
                if (t == typeof(bool)) return v.GetValue<bool>();
                if (t.IsEnum) return Enum.ToObject(t, v.GetValue<int>());
                if (t.IsPrimitive) return Convert.ChangeType(v.GetValue<double>(), t);
            }
            catch (Exception) { return Activator.CreateInstance(t); }
            if (t.IsArray || (t.IsGenericType && typeof(IList).IsAssignableFrom(t)))
            {
                Type et = ElementType(t);
                IList l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                if (v is JsonArray a) foreach (JsonNode e in a) l.Add(e == null ? null : Read(e, et));
                if (!t.IsArray) return l;
                Array arr = Array.CreateInstance(et, l.Count);
                l.CopyTo(arr, 0);
                return arr;
            }
            if (typeof(Object).IsAssignableFrom(t)) return null;
            object o = Activator.CreateInstance(t, true);
            Fill(o, v as JsonObject);
            return o;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until;
        public WaitForSecondsRealtime(float s) { until = Time.unscaledTime + s; }
        public override bool keepWaiting { get { return Time.unscaledTime < until - 1e-5f; } }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        Func<bool> p;
        public WaitUntil(Func<bool> p) { this.p = p; }
        public override bool keepWaiting { get { return !p(); } }
    }
    public class WaitWhile : CustomYieldInstruction
    {
        Func<bool> p;
        public WaitWhile(Func<bool> p) { this.p = p; }
        public override bool keepWaiting { get { return p(); } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
        public int GetPersistentEventCount() { return listeners.Count; }
        public string GetPersistentMethodName(int i) { return listeners[i].Method.Name; }
        /// <summary>Instantiate's copy: listeners on objects inside the copied hierarchy point into the copy.</summary>
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            UnityEventBase n = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in listeners)
            {
                object target = Engine.MapTarget(d.Target, map);
                n.listeners.Add(target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
            }
            return n;
        }
    }
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void RemoveListener(UnityAction a) { listeners.Remove(a); }
        public void Invoke() { foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { listeners.Remove(a); }
        public void Invoke(T0 v) { foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(v); }
    }
}
