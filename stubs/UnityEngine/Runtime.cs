// Stand-in for the Unity engine: Time, Screen, Application, Debug, PlayerPrefs, JsonUtility, device and network APIs, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => StandIn.FrameTime * timeScale;
        public static int frameCount => StandIn.s_FrameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub, unlike Unity, which reports the current screen or
        /// window resolution.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Russian = 30,
        Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string s_PersistentDataPath;

        /// <summary>LinuxPlayer unless GAME_PLATFORM names another RuntimePlatform.</summary>
        public static RuntimePlatform platform =>
            Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), true, out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Only Chinese or English, chosen by whether LANG starts with zh, unlike Unity, which
        /// reads the device's language and can give any SystemLanguage value.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Chinese : SystemLanguage.English;

        /// <summary>The folder named by GAME_DATA_DIR (default ./userdata), created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    s_PersistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./userdata" : dir).TrimEnd('/', '\\');
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        /// <summary>The folder of the running assemblies; Resources/ is copied there.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// Always NotReachable here, while Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + Text(message));
        public static void LogError(object message) => Console.WriteLine("[Error] " + Text(message));
        public static void LogException(Exception exception) => Console.WriteLine("[Exception] " + exception);

        static string Text(object message) => message?.ToString() ?? "Null";
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed text in this stub, while Unity reads the model and a per-device identifier from
        /// the device.
        /// </summary>
        public static string deviceModel => "StandIn Linux PC";
        public static string deviceUniqueIdentifier => "standin-" + Environment.MachineName;
    }

    public static class Handheld
    {
        /// <summary>
        /// Only prints a line, while Unity vibrates the handheld device.
        /// </summary>
        public static void Vibrate() => Console.WriteLine("[Device] vibrate");
    }

    /// <summary>Kept as JSON in PlayerPrefs.json under persistentDataPath, written through on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Data => s_Data ?? (s_Data = File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>());

        public static string GetString(string key) => Data.TryGetValue(key, out string v) ? v : "";

        public static void SetString(string key, string value)
        {
            Data[key] = value ?? "";
            Save();
        }

        public static void Save()
        {
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(Data, Formatting.Indented));
            File.Move(tmp, FilePath, true);
        }
    }

    /// <summary>Unity's rules through Newtonsoft.Json: public and [SerializeField] fields only, no properties.</summary>
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (StandIn.IsSerializedField(f) && StandIn.IsSerializableType(f.FieldType, false)) members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.Ignored = false;
                return p;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Ignore,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_Settings);
    }

    /// <summary>There is no network here: every request ends at once with an error.</summary>
    public class WWW : IEnumerator, IDisposable
    {
        public WWW(string url) { this.url = url; }
        /// <summary>
        /// postData and headers are dropped here, while Unity's WWW sends the data as a POST body
        /// with those headers.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }

        public string url { get; }
        public string error => "Cannot resolve destination host";
        public string text => "";

        public void Dispose() { }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }

    /// <summary>A device bridge with no device: logs each call, does nothing, returns defaults.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Record("new " + className + Args(args));
        }

        public void Call(string methodName, params object[] args) => Record(m_ClassName + "." + methodName + Args(args));

        public void Dispose() { }

        static void Record(string call) => Console.WriteLine("[Android] " + call);

        static string Args(object[] args)
        {
            var parts = new List<string>();
            foreach (object a in args ?? new object[0]) parts.Add(a == null ? "null" : a is string s ? "\"" + s + "\"" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
            return "(" + string.Join(", ", parts) + ")";
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        /// <summary>
        /// Only this parameterless form, with Unity's default of 8, exists here; Unity also has a
        /// constructor that takes the height.
        /// </summary>
        public SpaceAttribute() { height = 8f; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { componentMenu = menuName; }
        public string componentMenu { get; }
    }
}
