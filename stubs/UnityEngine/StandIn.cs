// Stand-in for the Unity engine: the engine's inner loop, and the driver API of the stand-in player.
//
// StandIn is NOT Unity API. Only the console player (stubs/Player) and tests call its public members:
// scene registry and loading, frame stepping (messages, coroutines, Invoke, deferred Destroy, scene
// loads), finding objects by path, click/drag/text/toggle/slider input dispatched as Unity's
// EventSystem would, and the printed hierarchy. The internal members are the engine's own machinery.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>A frame is 1/30 s of game time.</summary>
        public const float FrameTime = 1f / 30f;
        const double Eps = 1e-6;

        internal static double s_Time;
        internal static int s_FrameCount;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, double at)> s_Destroys = new List<(Object, double)>();
        static readonly HashSet<Object> s_Destroying = new HashSet<Object>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> s_SceneLoads = new List<AsyncOperation>();
        internal static SceneData s_ActiveScene = new SceneData("");
        internal static readonly SceneData s_DontDestroyScene = new SceneData("DontDestroyOnLoad");
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static bool s_AssembliesLoaded;

        internal struct PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        // ---- driver API ----

        /// <summary>Registers a scene by name; build creates its root objects.</summary>
        public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

        /// <summary>Loads a registered scene now (destroying the previous scene's roots but DontDestroyOnLoad ones).</summary>
        public static bool LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name)) return false;
            SwitchScene(name);
            return true;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs ceil(seconds * 30) frames.</summary>
        public static void Wait(float seconds) => RunFrames((int)Math.Ceiling(seconds * 30.0 - Eps));

        /// <summary>One frame: Start, Update, Invoke, coroutines, LateUpdate, scene loads, then end-of-frame Destroy.</summary>
        public static void Frame()
        {
            s_FrameCount++;
            s_Time += Time.deltaTime;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.m_Destroyed && mb.m_Awoken && !mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
            }
            // This stub never sends FixedUpdate. Unity calls it on its own fixed timestep, before
            // Update.
            foreach (MonoBehaviour mb in all) if (Running(mb)) Send(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in all) if (Running(mb)) Send(mb, "LateUpdate");
            RunSceneLoads();
            foreach (var d in TakeDue(s_Destroys, d => d.at)) DestroyNow(d.obj);
        }

        public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void ApplicationQuit() => Broadcast("OnApplicationQuit");

        /// <summary>Resolves "Root/child/name[k]" (k-th child of that name, from 0), inactive objects included.</summary>
        public static GameObject Find(string path)
        {
            IEnumerable<Transform> level = s_Roots.Select(g => g.transform).ToArray();
            Transform cur = null;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part;
                int k = 0;
                Match m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
                if (m.Success)
                {
                    name = m.Groups[1].Value;
                    k = int.Parse(m.Groups[2].Value);
                }
                cur = level.Where(t => t.name == name).Skip(k).FirstOrDefault();
                if (ReferenceEquals(cur, null)) return null;
                level = cur.m_Children;
            }
            return cur?.gameObject;
        }

        /// <summary>Clicks like a pointer press on the object: down, up and click, each to the first handler up the parents. Returns an error text, or null.</summary>
        public static string Click(GameObject go)
        {
            // Unlike a real pointer press through Unity's EventSystem, no raycast is made here. An
            // object covering go cannot block the click, and go need not be a raycast target,
            // because the handler is looked up on go and its parents directly.
            if (!go.activeInHierarchy) return "inactive: " + PathOf(go);
            GameObject target = HandlerFor<IPointerClickHandler>(go);
            if (target == null) return "nothing to click at " + PathOf(go);
            if (target.Existing(typeof(Selectable)) is Selectable s && s is IPointerClickHandler && !s.IsInteractable()) return "not interactable: " + PathOf(target);
            Vector2 p = go.transform.position;
            var ed = new PointerEventData(EventSystem.current) { position = p, pressPosition = p, clickCount = 1, pointerPress = target };
            Execute<IPointerDownHandler>(HandlerFor<IPointerDownHandler>(go), h => h.OnPointerDown(ed));
            Execute<IPointerUpHandler>(HandlerFor<IPointerUpHandler>(go), h => h.OnPointerUp(ed));
            Execute<IPointerClickHandler>(target, h => h.OnPointerClick(ed));
            return null;
        }

        /// <summary>
        /// Drags from one object's world position to another's in five steps, one frame apart. The drag
        /// handler is found by raycast at the start point, bubbling up the parents as Unity's ExecuteEvents.
        /// </summary>
        public static string Drag(GameObject from, GameObject to)
        {
            if (!from.activeInHierarchy) return "inactive: " + PathOf(from);
            Vector2 start = from.transform.position, end = to.transform.position;
            var hits = new List<RaycastResult>();
            Raycast(start, hits);
            if (hits.Count == 0) return "nothing under " + PathOf(from);
            GameObject drag = HandlerFor<IDragHandler>(hits[0].gameObject);
            if (drag == null) return "nothing to drag at " + PathOf(from) + " (top-most there: " + PathOf(hits[0].gameObject) + ")";
            GameObject press = HandlerFor<IPointerDownHandler>(hits[0].gameObject);
            var ed = new PointerEventData(EventSystem.current)
            {
                position = start, pressPosition = start, pointerCurrentRaycast = hits[0], pointerPressRaycast = hits[0],
                pointerPress = press, pointerDrag = drag, dragging = true
            };
            Execute<IPointerDownHandler>(press, h => h.OnPointerDown(ed));
            // Unity's input module also sends OnInitializePotentialDrag on press, and it begins
            // the drag only once the pointer moves past the drag threshold. Here OnBeginDrag
            // follows the press at once, and no pointer enter or exit events are sent while
            // dragging.
            Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(ed));
            const int steps = 5;
            for (int i = 1; i <= steps; i++)
            {
                Frame();
                Vector2 p = Vector2.Lerp(start, end, i / (float)steps);
                ed.delta = p - ed.position;
                ed.position = p;
                Raycast(p, hits);
                ed.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : default;
                Execute<IDragHandler>(drag, h => h.OnDrag(ed));
            }
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ed));
            GameObject over = ed.pointerCurrentRaycast.gameObject;
            if (over != null) Execute<IDropHandler>(HandlerFor<IDropHandler>(over), h => h.OnDrop(ed));
            Execute<IEndDragHandler>(drag, h => h.OnEndDrag(ed));
            ed.dragging = false;
            return null;
        }

        /// <summary>Sets an InputField's text (firing onValueChanged), then ends the edit (onEndEdit).</summary>
        public static string EnterText(GameObject go, string text) =>
            Use<InputField>(go, field => { field.text = text; field.onEndEdit.Invoke(field.text); });

        /// <summary>Flips a Toggle, as a click on it does.</summary>
        public static string FlipToggle(GameObject go) => Use<Toggle>(go, toggle => toggle.isOn = !toggle.isOn);

        public static string Slide(GameObject go, float value) => Use<Slider>(go, slider => slider.value = value);

        /// <summary>
        /// The active hierarchy (all roots, or under go), two spaces a level: name, then text="..." for a
        /// Text, sprite=... for an Image with a sprite, interactable=false, isOn=, value= for controls.
        /// </summary>
        public static string Tree(GameObject go = null)
        {
            var sb = new StringBuilder();
            if (go == null) foreach (GameObject root in s_Roots) PrintNode(root, 0, sb);
            else if (!go.activeInHierarchy) sb.AppendLine(go.name + " (inactive)");
            else PrintNode(go, 0, sb);
            return sb.ToString();
        }

        /// <summary>A type by full name, else by simple name, from every assembly beside the program.</summary>
        public static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type cached)) return cached;
            if (!s_AssembliesLoaded)
            {
                s_AssembliesLoaded = true;
                foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try { Assembly.Load(AssemblyName.GetAssemblyName(file)); }
                    catch (Exception) { }
                }
            }
            Type byName = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null) continue;
                    if (t.FullName == name) return s_Types[name] = t;
                    if (t.Name == name && (byName == null || !typeof(Object).IsAssignableFrom(byName) && typeof(Object).IsAssignableFrom(t))) byName = t;
                }
            }
            return s_Types[name] = byName;
        }

        // ---- messages and activation ----

        static bool Running(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled;

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return s_Methods[key] = found;
        }

        /// <summary>Calls a message by name, as Unity does; an exception is logged and the frame goes on. False if there is no such method.</summary>
        static bool Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator routine && message == "Start") mb.StartCoroutine(routine);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy) Send(mb, message, args);
        }

        internal static List<(GameObject go, bool active)> Snapshot(GameObject go)
        {
            var list = new List<(GameObject, bool)>();
            Transform parent = go.transform.m_Parent;
            AddSnapshot(go, go.InScene && (parent == null || parent.gameObject.activeInHierarchy), list);
            return list;
        }

        static void AddSnapshot(GameObject go, bool parentActive, List<(GameObject, bool)> list)
        {
            bool active = parentActive && go.m_ActiveSelf;
            list.Add((go, active));
            foreach (Transform child in go.transform.m_Children) AddSnapshot(child.gameObject, active, list);
        }

        /// <summary>Sends Awake/OnEnable or OnDisable to what became active or inactive, parents first.</summary>
        internal static void ApplyActivation(List<(GameObject go, bool active)> before)
        {
            foreach (var (go, was) in before)
            {
                if (go.m_Destroyed) continue;
                bool now = go.InScene && go.activeInHierarchy;
                if (now == was) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    if (now) Activate(mb);
                    else Deactivate(mb, true);
                }
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_EnableSent && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb, bool objectInactive)
        {
            if (mb.m_EnableSent)
            {
                mb.m_EnableSent = false;
                Send(mb, "OnDisable");
            }
            if (objectInactive) StopCoroutines(mb);
        }

        // ---- Invoke and coroutines ----

        static void RunInvokes()
        {
            foreach (PendingInvoke i in TakeDue(s_Invokes, i => i.at))
                if (i.owner != null && !Send(i.owner, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
        }

        /// <summary>Removes from the list and returns the entries whose time has come.</summary>
        static List<T> TakeDue<T>(List<T> list, Func<T, double> at)
        {
            List<T> due = list.FindAll(e => at(e) <= s_Time + Eps);
            list.RemoveAll(e => at(e) <= s_Time + Eps);
            return due;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == owner) c.m_Done = true;
        }

        static void RunCoroutines()
        {
            s_Coroutines.RemoveAll(c => c.m_Done);
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_StepFrame >= s_FrameCount) continue;
                bool ready = c.m_Wait switch
                {
                    WaitForSeconds _ => s_Time + Eps >= c.m_ResumeAt,
                    Coroutine other => other.m_Done,
                    AsyncOperation op => op.isDone,
                    _ => true,
                };
                if (ready) Step(c);
            }
        }

        /// <summary>Runs a coroutine to its next yield; a finished nested routine resumes its parent on the next frame.</summary>
        static void Step(Coroutine c)
        {
            c.m_StepFrame = s_FrameCount;
            c.m_Wait = null;
            while (true)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    c.m_Done = c.m_Stack.Count == 0;
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = y;
                if (y is WaitForSeconds w) c.m_ResumeAt = s_Time + w.m_Seconds;
                return;
            }
        }

        // ---- scenes ----

        static void RunSceneLoads()
        {
            foreach (AsyncOperation op in s_SceneLoads.ToArray())
            {
                // A load here always finishes on the second RunSceneLoads pass after
                // LoadSceneAsync, with progress at 0.9 after the first pass. In Unity the number
                // of frames depends on the loading work.
                if (++op.m_Frames == 1)
                {
                    op.progress = 0.9f;
                    continue;
                }
                s_SceneLoads.Remove(op);
                SwitchScene(op.m_Scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void SwitchScene(string name)
        {
            foreach (GameObject go in s_Roots.ToArray())
                if (go.m_Scene != s_DontDestroyScene) DestroyNow(go);
            s_ActiveScene = new SceneData(name);
            try { s_Scenes[name](); }
            catch (Exception e) { Debug.LogException(e); }
            SceneManager.RaiseSceneLoaded(new Scene(s_ActiveScene));
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) => s_Destroys.Add((obj, s_Time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || !s_Destroying.Add(obj)) return;
            try
            {
                if (obj is GameObject go) DestroyGameObject(go);
                else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb)
                    {
                        Deactivate(mb, true);
                        if (mb.m_Awoken) Send(mb, "OnDestroy");
                    }
                    c.m_GameObject?.m_Components.Remove(c);
                    c.m_Destroyed = true;
                }
                else obj.m_Destroyed = true;
            }
            finally { s_Destroying.Remove(obj); }
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = Snapshot(go).Select(s => s.go).ToList();
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) Deactivate(mb, true);
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
            Transform t = go.transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else s_Roots.Remove(go);
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyNode(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
            clone.name = src.name + "(Clone)";
            var before = Snapshot(clone);
            Transform ct = clone.transform;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                if (worldPositionStays)
                {
                    ct.rotation = src.transform.rotation;
                    ct.position = src.transform.position;
                }
            }
            else
            {
                clone.m_Asset = false;
                clone.m_Scene = s_ActiveScene;
                s_Roots.Add(clone);
            }
            if (position.HasValue)
            {
                ct.rotation = rotation.Value;
                ct.position = position.Value;
            }
            ApplyActivation(before);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map)
        {
            Transform st = src.transform;
            var dst = new GameObject(src.name, st is RectTransform) { m_Placeholder = src.m_Placeholder, m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer };
            Transform dt = dst.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                Transform ch = CopyNode(child.gameObject, map).transform;
                ch.m_Parent = dt;
                dt.m_Children.Add(ch);
            }
            return dst;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]); references into the copied hierarchy are remapped.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerializedField(f) && TryCopy(f.GetValue(src), f.FieldType, map, depth, out object v)) f.SetValue(dst, v);
        }

        static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (!IsSerializableType(declared, true)) return false;
            // A null field of a [Serializable] class, array or List type is copied as null.
            // Unity's serializer keeps no null for such fields and gives the copy an empty or
            // default instance.
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) result = mapped;
                return true;
            }
            // The copy gets a new, empty event of the same type, so none of the original's
            // listeners carry over. Unity's Instantiate keeps an event's persistent calls set in
            // the Inspector, though not listeners added with AddListener.
            if (value is UnityEventBase)
            {
                result = Activator.CreateInstance(value.GetType());
                return true;
            }
            if (depth >= 10) return false;
            if (value is Array array)
            {
                Type element = declared.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (TryCopy(array.GetValue(i), element, map, depth + 1, out object v)) copy.SetValue(v, i);
                result = copy;
                return true;
            }
            if (value is IList list)
            {
                Type element = declared.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(TryCopy(item, element, map, depth + 1, out object v) ? v : null);
                result = copy;
                return true;
            }
            object fresh = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, fresh, map, depth + 1);
            result = fresh;
            return true;
        }

        internal static bool IsSerializedField(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        /// <summary>What Unity serializes: primitives, enums, strings, [Serializable] non-system types, arrays and List&lt;T&gt; of them, and (when allowed) object references.</summary>
        internal static bool IsSerializableType(Type t, bool allowObjects)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return allowObjects;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType(), allowObjects);
            if (IsList(t)) return IsSerializableElement(t.GetGenericArguments()[0], allowObjects);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsSerializableElement(Type e, bool allowObjects) => !e.IsArray && !IsList(e) && IsSerializableType(e, allowObjects);

        // ---- input ----

        /// <summary>As Unity's GraphicRaycaster: active, enabled Graphics (raycastTarget) whose rect holds the point, top-most (drawn last) first.</summary>
        internal static void Raycast(Vector2 point, List<RaycastResult> results)
        {
            results.Clear();
            var hits = new List<GameObject>();
            // Unity's GraphicRaycaster works per Canvas and sorts hits by canvas sort order and
            // graphic depth. Here hits are ranked only by traversal order across all roots, and no
            // Canvas, CanvasGroup or camera is taken into account.
            foreach (GameObject root in s_Roots.ToArray()) CollectHits(root, point, hits);
            for (int i = hits.Count - 1; i >= 0; i--)
                results.Add(new RaycastResult { gameObject = hits[i], index = results.Count, depth = i, screenPosition = point });
        }

        static void CollectHits(GameObject go, Vector2 point, List<GameObject> hits)
        {
            if (!go.m_ActiveSelf) return;
            if (go.transform is RectTransform rt && go.m_Components.Exists(c => c is Graphic g && g.raycastTarget && Eligible(g)) && rt.WorldRect.Contains(point)) hits.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) CollectHits(child.gameObject, point, hits);
        }

        static bool Eligible(Component c) => !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);

        static GameObject HandlerFor<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
                foreach (Component c in t.gameObject.m_Components)
                    if (c is T && Eligible(c)) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is T handler && Eligible(c)) Guard(() => call(handler));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Acts on the control of type T on go if it is there, active and interactable; returns an error text, or null.</summary>
        static string Use<T>(GameObject go, Action<T> action) where T : Selectable
        {
            var control = go.Existing(typeof(T)) as T;
            string error = control == null ? "no " + typeof(T).Name + " at " + PathOf(go)
                : !go.activeInHierarchy ? "inactive: " + PathOf(go)
                : !control.IsInteractable() ? "not interactable: " + PathOf(go) : null;
            if (error == null) Guard(() => action(control));
            return error;
        }

        static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                IEnumerable<Transform> siblings = t.m_Parent != null ? t.m_Parent.m_Children : s_Roots.Select(r => r.transform);
                int k = siblings.TakeWhile(s => s != t).Count(s => s.name == t.name);
                parts.Insert(0, k > 0 ? t.name + "[" + k + "]" : t.name);
            }
            return string.Join("/", parts);
        }

        static void PrintNode(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.m_ActiveSelf) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed || c is Behaviour b && !b.enabled) continue;
                if (c is Text text) sb.Append(" text=\"").Append(Escape(text.text)).Append('"');
                if (c is Image image && image.overrideSprite != null) sb.Append(" sprite=").Append(image.overrideSprite.name);
                if (c is Selectable s && !s.interactable) sb.Append(" interactable=false");
                if (c is Toggle toggle) sb.Append(" isOn=").Append(toggle.isOn ? "true" : "false");
                if (c is Slider slider) sb.Append(" value=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
                if (c is InputField input) sb.Append(" value=\"").Append(Escape(input.text)).Append('"');
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.m_Children) PrintNode(child.gameObject, depth + 1, sb);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n");
    }
}
