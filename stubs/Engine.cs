// Stand-in for the Unity engine's own loop: what Unity does when it loads a scene and runs frames.
// The host and the tests drive it: Load a scene built in code, Step frames, Clear the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class PendingInvoke { public MonoBehaviour target; public string method; public float due; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool loading;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        public static IEnumerable<string> GUIDrawn { get { return GUI.drawn.ToList(); } }

        // Builds the scene with every field wired, then wakes it as Unity loads a scene: Awake and
        // OnEnable of the active behaviours, then their Start.
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (MonoBehaviour b in Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList())
                if (!b.awoken && b.gameObject.activeInHierarchy) Wake(b);
            // Start runs here during Load, before any Step, whereas Unity calls Start just before
            // a behaviour's first Update.
            StartNew();
        }

        // One frame: the clock, Start of new behaviours, Update, due Invokes, then OnGUI.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Advances by the step's deltaTime like the game clock, not by wall-clock time as
            // Unity's realtimeSinceStartup does.
            Time.realtimeSinceStartup += deltaTime;
            StartNew();
            // Only Start, Update, due Invokes and OnGUI are called in a step; unlike Unity,
            // FixedUpdate and LateUpdate never run.
            foreach (MonoBehaviour b in Running())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            PendingInvoke due;
            while ((due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method, null);
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Running())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnGUI", null);
            GUI.clicked = null;
            keysUp.Clear();
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime) Step(deltaTime);
        }

        public static void PressKey(KeyCode key) { keysUp.Add(key); }
        public static void ClickGUI(string text) { GUI.clicked = text; }

        // Empties the scene and the stand-ins' memory; PlayerPrefs stay.
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList()) Destroy(go);
            invokes.Clear();
            keysUp.Clear();
            GUI.drawn.Clear();
            GUI.clicked = null;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            FingerGestures.OnTap = null;
            ConsoliAds.Reset();
            ConsoliGSSUtills.Reset();
            GooglePlayCenterWrapper.Reset();
            GSSInAppPurchases.answerPaid = false;
            GSSInAppPurchases.asked.Clear();
            PluginsManager.loggedEvents.Clear();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject root)
        {
            return Tree(root).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static List<MonoBehaviour> Running()
        {
            return Live().SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in Running())
                if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
        }

        // Awake the first time a behaviour is active, OnEnable each time it becomes active.
        internal static void Wake(MonoBehaviour b)
        {
            if (loading || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        // Calls the named method, public or not, taking the value or nothing; false when there is none.
        internal static bool Call(object target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value))
                {
                    m.Invoke(target, new[] { value });
                    return true;
                }
            }
            MethodInfo plain = found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (plain == null) return false;
            plain.Invoke(target, null);
            return true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new PendingInvoke { target = target, method = method, due = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static void Destroy(Object obj)
        {
            // Unlike Unity, which delays destruction until after the current Update loop, the
            // objects are marked destroyed and removed within this call, and no behaviour gets
            // OnDisable before its OnDestroy.
            if (obj is GameObject root)
            {
                // Each woken behaviour hears OnDestroy first, as in Unity.
                foreach (MonoBehaviour b in Behaviours(root))
                    if (b.awoken && !b.destroyed) Call(b, "OnDestroy", null);
                foreach (GameObject go in Tree(root).ToList())
                {
                    go.destroyed = true;
                    foreach (Component c in go.components) c.destroyed = true;
                    objects.Remove(go);
                }
                root.transform.parent = null;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        // A copy of the object with its components and children; references inside the copied tree
        // point at the copies. The copy wakes at once.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            foreach (MonoBehaviour b in Behaviours(copy))
                if (b.gameObject.activeInHierarchy) Wake(b);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            if (!original.activeSelf) go.SetActive(false);
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and the copy shares any list or other reference the original holds (arrays of
                // Objects are replaced in Remap), whereas Unity's Instantiate copies only
                // serialized fields.
                Component copy = c.Copy();
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
