// Stand-in for the Unity engine: Resources (placeholder prefabs, view files, text assets), art assets and device components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads from Resources/ next to the assemblies. Text assets are read fresh on each load. A prefab is
    /// a placeholder that makes looked-up nodes and components on demand, shaped by its view file
    /// Resources/&lt;path&gt;.prefab if there is one. Other assets are blank objects named after their path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml" };

        static string Folder => Path.Combine(Application.dataPath, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// Unlike Unity, which returns null when nothing exists at the path, this builds a
        /// placeholder GameObject or a blank asset object when the path is missing, except for the
        /// text asset type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                // Each call builds a new TextAsset, whereas Unity hands back the same loaded
                // object for a path.
                TextAsset text = LoadText(path);
                if (text != null || type == typeof(TextAsset)) return text;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component c = LoadPrefab(path).GetComponent(type);
                if (c is SpriteRenderer sr && sr.sprite == null) sr.sprite = Load<Sprite>(path);
                return c;
            }
            string key = type.FullName + ":" + path;
            if (!s_Assets.TryGetValue(key, out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = path;
                s_Assets[key] = asset;
            }
            return asset;
        }

        static TextAsset LoadText(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        static GameObject LoadPrefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            prefab = new GameObject(Path.GetFileName(path), true) { m_Placeholder = true };
            string view = Path.Combine(Folder, path + ".prefab");
            if (File.Exists(view)) ApplyView(prefab, view);
            s_Prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>One line a node: &lt;path&gt; [size=W,H] [pos=X,Y] [tag=T] [inactive] [+Type]... [Type.field=&lt;path or value&gt;]...</summary>
        static void ApplyView(GameObject root, string file)
        {
            var links = new List<(GameObject node, string type, string member, string target)>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                GameObject node = Node(root, tokens[0]);
                var rt = (RectTransform)node.transform;
                for (int i = 1; i < tokens.Length; i++)
                {
                    string tok = tokens[i];
                    int eq = tok.IndexOf('=');
                    string value = eq >= 0 ? tok.Substring(eq + 1) : null;
                    if (tok.StartsWith("size=")) rt.sizeDelta = (Vector2)Literal(typeof(Vector2), value);
                    else if (tok.StartsWith("pos=")) rt.anchoredPosition = (Vector2)Literal(typeof(Vector2), value);
                    else if (tok.StartsWith("tag=")) node.tag = value;
                    else if (tok == "inactive") node.m_ActiveSelf = false;
                    else if (tok.StartsWith("+"))
                    {
                        Type t = StandIn.FindType(tok.Substring(1));
                        if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogWarning(file + ": no component type " + tok.Substring(1));
                        else if (node.Existing(t) == null) node.AddComponent(t);
                    }
                    else if (eq > 0 && tok.LastIndexOf('.', eq) > 0)
                    {
                        int dot = tok.LastIndexOf('.', eq);
                        links.Add((node, tok.Substring(0, dot), tok.Substring(dot + 1, eq - dot - 1), value));
                    }
                    else Debug.LogWarning(file + ": unknown token " + tok);
                }
            }
            foreach (var link in links) Link(root, file, link.node, link.type, link.member, link.target);
        }

        static GameObject Node(GameObject root, string path) => path == "." ? root : root.transform.Find(path).gameObject;

        static object Literal(Type type, string text)
        {
            if (type != typeof(Vector2) && type != typeof(Vector3)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            float[] p = Array.ConvertAll(text.Split(','), v => float.Parse(v, CultureInfo.InvariantCulture));
            return type == typeof(Vector2) ? (object)new Vector2(p[0], p[1]) : new Vector3(p[0], p[1], p.Length > 2 ? p[2] : 0);
        }

        static void Link(GameObject root, string file, GameObject node, string typeName, string member, string targetPath)
        {
            Type t = StandIn.FindType(typeName);
            Component owner = t != null ? node.GetComponent(t) : null;
            if (owner == null) { Debug.LogWarning(file + ": no component " + typeName + " on " + node.name); return; }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type k = owner.GetType(); k != null; k = k.BaseType)
            {
                FieldInfo f = k.GetField(member, all);
                PropertyInfo p = f == null ? k.GetProperty(member, all) : null;
                Type mt = f?.FieldType ?? (p != null && p.CanWrite ? p.PropertyType : null);
                if (mt == null) continue;
                object value = mt == typeof(GameObject) ? Node(root, targetPath)
                    : typeof(Component).IsAssignableFrom(mt) ? Node(root, targetPath).GetComponent(mt) : Literal(mt, targetPath);
                if (f != null) f.SetValue(owner, value);
                else p.SetValue(owner, value);
                return;
            }
            Debug.LogWarning(file + ": no field " + typeName + "." + member);
        }
    }

    public class Sprite : Object { internal Sprite() { } }
    public class Font : Object { internal Font() { } }
    public class AudioClip : Object { internal AudioClip() { } }

    public class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;
        internal Material() { }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;

        /// <summary>Reading gives this renderer its own material instance.</summary>
        public Material material
        {
            get => m_Material ?? (m_Material = new Material { name = "Default-Material (Instance)" });
            set => m_Material = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    /// <summary>
    /// Camera has no members here, so none of Unity's camera properties or methods exist.
    /// </summary>
    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Animator : Behaviour
    {
        [SerializeField] string m_State;
        /// <summary>
        /// Only the state name is stored, and no animation is evaluated, unlike Unity's Animator.
        /// </summary>
        public void Play(string stateName) { m_State = stateName; }
        /// <summary>
        /// Empty here, whereas Unity's Animator.Update steps the animation by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play, Stop and Clear do nothing here, whereas Unity's ParticleSystem emits, halts and
        /// removes particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Clear() { }
    }

    /// <summary>No speaker here: logs what it would play, e.g. "[Audio] play Sound/button".</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Console.WriteLine("[Audio] play " + clip.name);
        }
    }
}
