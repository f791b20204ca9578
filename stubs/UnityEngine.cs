// Stand-in for the Unity engine (UnityEngine): a plain scene of objects and components, a clock that
// the host's frames advance, messages by method name and PlayerPrefs in a file. Not an engine: nothing
// is drawn, simulated or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum KeyCode { None, Escape }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The original must be a GameObject; a Component passed here fails the cast, while Unity
        /// copies the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored in this stub, unlike Unity, which gives the copy
            // that rotation.
            GameObject copy = Engine.Clone((GameObject)original);
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // There is one scene and it is never unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        bool _activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform.gameObject = this;
            Engine.Register(this);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value) { ChangeActive(value, false); }
        public void SetActiveRecursively(bool state) { ChangeActive(state, true); }

        /// <summary>
        /// Deactivating sends nothing; unlike Unity, no behaviour that leaves the hierarchy gets
        /// OnDisable.
        /// </summary>
        void ChangeActive(bool value, bool recursive)
        {
            var wasActive = new HashSet<MonoBehaviour>(Engine.Behaviours(this).Where(b => b.gameObject.activeInHierarchy));
            foreach (GameObject go in recursive ? Engine.Tree(this) : new[] { this })
                go._activeSelf = value;
            foreach (MonoBehaviour b in Engine.Behaviours(this).Where(b => b.gameObject.activeInHierarchy && !wasActive.Contains(b)).ToList())
                Engine.Wake(b);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy)
                Engine.Wake(b);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        // Calls the method, public or not, on every component of this object; inactive objects get no messages.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToList())
                received |= Engine.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        /// <summary>
        /// Matches the whole name only; unlike Unity, a name with slashes is not read as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(go => go.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(go => go.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag; unlike Unity, it calls neither OnEnable nor
        /// OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        /// <summary>
        /// A plain field that changing localEulerAngles leaves as it is, whereas Unity derives
        /// forward from the rotation.
        /// </summary>
        public Vector3 forward = new Vector3(0, 0, 1);

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Adds the parent's position only, ignoring the parent's rotation and scale, which
            // Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startedAt, pausedAt;
        public AudioClip clip;
        public bool loop;
        float _volume = 1f;
        public float volume { get { return _volume; } set { _volume = Math.Clamp(value, 0f, 1f); } }
        /// <summary>
        /// Only stored: nothing plays on awake here, unlike Unity.
        /// </summary>
        public bool playOnAwake = true;

        // A clip that does not loop ends after its length.
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }

        public void Play() { playing = clip != null; startedAt = Time.time; paused = false; }
        public void Stop() { playing = paused = false; }
        public void Pause()
        {
            if (isPlaying)
            {
                paused = true;
                pausedAt = Time.time;
            }
            playing = false;
        }

        // Goes on from where a Pause left it; a source that was not paused stays as it is.
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            playing = true;
            startedAt += Time.time - pausedAt;
        }
        /// <summary>
        /// Only logs the clip's name; nothing plays, volumeScale is ignored and isPlaying is not
        /// changed, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("PlayOneShot " + (clip == null ? "null" : clip.name)); }
    }

    public class AudioListener : Behaviour { }
    public class Camera : Behaviour { }
    public class Collider : Component { }
    public class AnimationClip : Object { public AnimationClip(string name) { this.name = name; } }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name + " (Instance)"; }
    }

    public class Renderer : Component
    {
        Material instance;
        public Material sharedMaterial;

        // Reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { if (instance == null) instance = new Material(sharedMaterial); return instance; }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the actual screen.
        /// </summary>
        public static int width = 768;
        public static int height = 1024;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class GUI
    {
        internal static string clicked;
        internal static readonly List<string> drawn = new List<string>();

        public static void Label(Rect position, string text) { drawn.Add(text); }

        // True once, in the OnGUI after the host clicked the button with this text.
        public static bool Button(Rect position, string text)
        {
            drawn.Add("[" + text + "]");
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
    }

    public static class PlayerPrefs
    {
        static string file;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // The host names the file; with none the prefs live in memory only.
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                string key = Uri.UnescapeDataString(parts[0]);
                values[key] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[1] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(parts[2]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int i ? "i\t" + i.ToString(CultureInfo.InvariantCulture)
                : p.Value is float f ? "f\t" + f.ToString("R", CultureInfo.InvariantCulture) : "s\t" + Uri.EscapeDataString((string)p.Value))));
        }
    }
}
