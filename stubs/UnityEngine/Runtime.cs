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
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the plain deltaTime, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = Engine.FrameSeconds;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        internal static bool inFixedTimeStep;
        internal static void Reset() { scale = 1; time = deltaTime = 0; fixedDeltaTime = Engine.FrameSeconds; }
        /// <summary>
        /// Every frame lasts exactly Engine.FrameSeconds times timeScale here, unlike Unity, which
        /// measures the real time between frames.
        /// </summary>
        internal static void BeginFrame() { deltaTime = Engine.FrameSeconds * scale; }
        internal static void EndFrame() { time += deltaTime; }
    }

    /// <summary>
    /// Only Escape is defined, unlike Unity, whose KeyCode has a member for each key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        /// <summary>The host's `key` command: the key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode k) { down.Add(k); }
        internal static void Reset() { down.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>The host's data folder (--data).</summary>
        public static string persistentDataPath
        {
            // Unity's persistentDataPath is read-only and fixed per platform; here it defaults to
            // a game-data folder under the system temp path, and the host's setter also creates
            // the folder.
            get { return dataPath ?? (dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data")); }
            set { dataPath = value; System.IO.Directory.CreateDirectory(value); }
        }
        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; Console.WriteLine("quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields, unlike Unity's read-only Screen.width and
        /// Screen.height, which report the actual display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object o = Engine.LoadPrefab(path);
            return o as T ?? (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null);
        }
        /// <summary>The art is not here: nothing is found.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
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
                // Fields holding engine objects are left out of the JSON, unlike Unity, which
                // writes a reference with the object's instance ID.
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
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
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
        public void Invoke() { foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
        public void Invoke(T0 v) { foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(v); }
    }
}
