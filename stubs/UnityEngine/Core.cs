// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => m_InstanceID;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        /// <summary>Unity's fake null: a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) StandIn.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (!go.m_Asset) go.m_Scene = StandIn.s_DontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => StandIn.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => StandIn.Clone(original, parent, false, null, null);

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextId;
            copy.m_Destroyed = false;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Placeholder;
        /// <summary>Meaningful on roots only: a prefab asset or a detached copy, outside every scene.</summary>
        internal bool m_Asset = true;
        internal SceneData m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            m_Asset = false;
            m_Scene = StandIn.s_ActiveScene;
            StandIn.s_Roots.Add(this);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here, whereas Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in its tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool CompareTag(string tag) => m_Tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);
        internal bool InScene => !transform.root.gameObject.m_Asset;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = StandIn.Snapshot(this);
            m_ActiveSelf = value;
            StandIn.ApplyActivation(before);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) StandIn.s_Behaviours.Add(mb);
        }

        internal RectTransform EnsureRectTransform()
        {
            if (transform is RectTransform done) return done;
            Transform old = transform;
            var rt = new RectTransform { m_GameObject = this, m_Parent = old.m_Parent, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            m_Components[0] = rt;
            rt.localPosition = old.m_LocalPosition;
            old.m_Destroyed = true;
            return rt;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType == typeof(RectTransform)) return EnsureRectTransform();
            if (typeof(UIBehaviour).IsAssignableFrom(componentType)) EnsureRectTransform();
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour mb && InScene && activeInHierarchy) StandIn.Activate(mb);
            return c;
        }

        internal Component Existing(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// Unity returns null for a missing component, but a placeholder node from Resources may
        /// add the component instead.
        /// </summary>
        public Component GetComponent(Type type)
        {
            Component c = Existing(type);
            if (c != null || !m_Placeholder || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return c;
            // A placeholder node makes on demand the component that code asks for.
            if (typeof(Transform).IsAssignableFrom(type)) return null;
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            if (type.IsAbstract || type == typeof(UI.Selectable))
            {
                if (type.IsAssignableFrom(typeof(UI.Image))) type = typeof(UI.Image);
                else if (type.IsAssignableFrom(typeof(UI.Button))) type = typeof(UI.Button);
                else return null;
            }
            return AddComponent(type);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (!c.m_Destroyed && c is T t) found.Add(t);
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>Finds an active object by name, or by a path such as "a/b/c" (a leading '/' anchors it at a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject root in StandIn.s_Roots.ToArray())
            {
                GameObject hit = FindUnder(root, parts, name.StartsWith("/"));
                if (hit != null) return hit;
            }
            return null;
        }

        static GameObject FindUnder(GameObject go, string[] parts, bool rooted)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == parts[parts.Length - 1])
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.m_Parent; i--; }
                if (i < 0 && (!rooted || t == null)) return go;
            }
            foreach (Transform child in go.transform.m_Children)
            {
                GameObject hit = FindUnder(child.gameObject, parts, rooted);
                if (hit != null) return hit;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.m_Awoken && m_GameObject != null && m_GameObject.activeInHierarchy && m_GameObject.InScene)
                {
                    if (value) StandIn.Activate(mb);
                    else StandIn.Deactivate(mb, false);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_EnableSent;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return StandIn.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time) => StandIn.s_Invokes.Add(new StandIn.PendingInvoke { owner = this, method = methodName, at = StandIn.s_Time + time });
    }
}
