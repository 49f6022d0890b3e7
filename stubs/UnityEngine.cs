// Stand-in for the Unity engine (UnityEngine), not the engine itself: no renderer, physics, audio
// or input. It holds the objects, components and state that the game's scripts use, and runs
// their life cycle (Awake, OnEnable, Start, Update, coroutines, OnGUI, OnDisable) one frame at a
// time when the host calls Host.Frame. The host hands over physics and UI events with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, at once and with its children, and a component
        /// passed in is left alone; Unity removes that component and defers destruction to the end
        /// of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.DestroyTree();
        }

        /// <summary>
        /// Only a GameObject can be kept here, and a component throws on the cast; Unity keeps the
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy)
            {
                script.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (!(component is null))
                {
                    return component;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Activate(value);
            }
        }

        // Called when activeInHierarchy turns on or off: the scripts here and in active children follow.
        void Activate(bool on)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                if (on) script.Enable(); else script.Disable();
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate(on);
            }
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy) Activate(false);
            destroyed = true;
            all.Remove(this);
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(child => child.gameObject.DestroyTree());
        }

        /// <summary>
        /// Calls the named method, public or private, on each script of an active object, with the
        /// value if one is given; as in Unity, a message that no script takes is logged as an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= script.Call(methodName, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return gameObject.GetComponentInParent<T>();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        bool awoken;
        readonly List<(IEnumerator routine, int frame, double wake)> routines = new List<(IEnumerator, int, double)>();

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Disable()
        {
            Call("OnDisable");
            routines.Clear();
        }

        /// <summary>Runs to the first yield now, then resumes in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // null waits for the next frame; WaitForSeconds counts scaled time.
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            // A routine whose object is inactive is dropped silently after its first step, where
            // Unity refuses to start it and logs an error. Any yielded value other than
            // WaitForSeconds, a nested IEnumerator included, waits one frame, where Unity would
            // run the nested routine.
            if (gameObject.activeInHierarchy) routines.Add((routine, Host.frame, Host.time + wait));
        }

        internal void StepCoroutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.frame < Host.frame && r.wake <= Host.time + 1e-6 && routines.Remove(r))
                {
                    StartCoroutine(r.routine);
                }
            }
        }

        /// <summary>Unity's message call: an exception is logged and the frame goes on.</summary>
        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) return false;
            try
            {
                method.Invoke(this, args);
            }
            catch (Exception e)
            {
                Debug.LogError(e.InnerException ?? e);
            }
            return true;
        }
    }

    /// <summary>The host's entry, beside Unity's own API: the engine's player loop and input.</summary>
    public static class Host
    {
        internal static int frame;
        internal static double time;

        /// <summary>Any live object by name, active or not.</summary>
        public static GameObject Find(string name)
        {
            return GameObject.all.FirstOrDefault(g => g.name == name);
        }

        /// <summary>A click at a GUI point (top-left origin) for the next OnGUI pass.</summary>
        public static void Click(float x, float y)
        {
            GUI.click = new Vector2(x, y);
        }

        /// <summary>
        /// Runs Start, Update, coroutines and OnGUI once each per frame; FixedUpdate and LateUpdate
        /// are never called, unlike in Unity.
        /// </summary>
        public static void Frame(double seconds)
        {
            frame++;
            Time.deltaTime = (float)seconds * Time.timeScale;
            time += seconds * Time.timeScale;
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started || !script.gameObject.activeInHierarchy) continue;
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && script.gameObject.activeInHierarchy) script.Call("Update");
            }
            foreach (MonoBehaviour script in Scripts())
            {
                script.StepCoroutines();
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.gameObject.activeInHierarchy) script.Call("OnGUI");
            }
            GUI.click = null;
        }

        static List<MonoBehaviour> Scripts()
        {
            // Every script on an active object counts: there is no enabled flag, so a script
            // cannot be turned off on its own as in Unity.
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform is null ? this : parentTransform.root; }
        }

        public Vector3 position
        {
            // Adds parent positions only and ignores rotation and scale, which Unity applies.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // No sound plays, so isPlaying stays true until Stop, where Unity clears it when the
            // clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
    }

    public class Camera : Component
    {
        public float farClipPlane = 1000;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public enum TextAnchor
    {
        LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Draws nothing: keeps what the last OnGUI pass drew, for the host to print.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static readonly List<string> drawn = new List<string>();
        internal static Vector2? click;

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            drawn.Add("label " + position + " " + text.Replace('\n', ' '));
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("button " + position + " " + text.Replace('\n', ' '));
            // A queued click counts as a finished press: every button containing it returns true
            // in the next frame's single OnGUI pass, whereas Unity calls OnGUI per event and needs
            // a press and a release.
            return click.HasValue && position.Contains(click.Value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public float fillAmount;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad; the host builds the new scene.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unloads at once and loads nothing; Unity completes LoadScene in the next frame and
            // fills the scene from its file.
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent is null && !g.kept).ToList())
            {
                Object.Destroy(root);
            }
            active = new Scene { name = sceneName };
        }
    }
}
