// Stand-in for the Unity engine, which these machines lack: only the members that src/ calls.
// It draws, plays and simulates nothing; what a player would see or hear is printed, one line each.
// Engine, at the bottom, does the engine's part: scenes, frames and the calls into the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        /// <summary>
        /// Removes a GameObject at once, so code later in the same frame no longer finds it, while
        /// Unity destroys at frame end; a component passed here removes nothing, unlike Unity,
        /// which removes that component.
        /// </summary>
        public static void Destroy(Object obj) {
            Engine.Objects.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
        internal bool started;
    }

    public class GameObject : Object {
        readonly List<Component> _components = new List<Component>();
        internal bool kept;
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject() {
            name = "New Game Object";
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            _components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        internal IEnumerable<MonoBehaviour> Scripts => _components.OfType<MonoBehaviour>().ToList();

        public void SetActive(bool value) {
            activeSelf = value;
        }

        /// <summary>
        /// A tag no object has gives null here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 _rotation;

        public void Rotate(Vector3 eulers) {
            _rotation = _rotation + eulers;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        /// <summary>
        /// Prints shortest numbers such as (0, 4, 100), which the tests compare; Unity's Vector3
        /// prints fixed decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

#pragma warning disable CS0660, CS0661
    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);

        public static Color Lerp(Color from, Color to, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public static bool operator ==(Color p, Color q) {
            float dr = p.r - q.r, dg = p.g - q.g, db = p.b - q.b, da = p.a - q.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }

        public static bool operator !=(Color p, Color q) => !(p == q);
        public override string ToString() => FormattableString.Invariant($"({r}, {g}, {b})");
    }
#pragma warning restore CS0660, CS0661

    public class Camera : Component {
        public Color backgroundColor;

        public static Camera main => Engine.Objects.Where(o => o.activeSelf)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Returns the point unchanged, unlike Unity, which converts screen pixels to world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Component {
        public float pitch = 1;
        public AudioClip clip;
        public bool mute;

        public void Play() {
            Console.WriteLine(FormattableString.Invariant($"play {clip?.name} pitch {pitch}"));
        }
    }

    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    public class BoxCollider : Component {
    }

    [Flags]
    public enum RigidbodyConstraints {
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32
    }

    public class Rigidbody : Component {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public static class Random {
        static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) => _random.Next(min, max);

        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02, so 50 frames make a second; in Unity it is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode {
        Escape = 27
    }

    public static class Input {
        public static Vector3 mousePosition => Engine.Mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.pressed;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.escaped;
    }

    public static class Application {
        public static void LoadLevel(string name) {
            Engine.pendingLevel = name;
        }

        public static void Quit() {
            Engine.HasQuit = true;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class ScreenCapture {
        /// <summary>
        /// Writes the Look text instead of the PNG image Unity saves.
        /// </summary>
        public static void CaptureScreenshot(string filename) {
            string folder = Path.GetDirectoryName(filename);
            if (folder != "") Directory.CreateDirectory(folder);
            File.WriteAllText(filename, Engine.Look() + "\n");
            Console.WriteLine("screenshot " + filename);
        }
    }

    /// <summary>
    /// The engine's part: the current scene's objects, scenes built by name, and frames.
    /// </summary>
    public static class Engine {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        public static string Scene;
        public static Vector3 Mouse;
        public static bool HasQuit;
        internal static bool pressed, escaped;
        internal static string pendingLevel;

        public static void Register(string name, Action build) {
            _scenes[name] = build;
        }

        public static void Load(string name) {
            Objects.RemoveAll(o => !o.kept);
            Scene = name;
            Console.WriteLine("scene " + name);
            _scenes[name]();
        }

        /// <summary>
        /// Start of new scripts, the mouse press or release, Update of every script, then a pending LoadLevel.
        /// </summary>
        public static void Frame(bool press = false, bool release = false, bool escape = false) {
            pressed = press;
            escaped = escape;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
                script.started = true;
                Call(script, "Start");
            }
            if (press || release) {
                // Hits the lowest-z active collider object within 0.5 of the mouse on x and y,
                // whatever the collider's size; Unity raycasts the collider's shape and sends
                // OnMouseUp to the object first pressed.
                GameObject hit = Objects.Where(o => o.activeSelf && o.GetComponent<BoxCollider>() != null
                        && Math.Abs(o.transform.position.x - Mouse.x) <= 0.5f
                        && Math.Abs(o.transform.position.y - Mouse.y) <= 0.5f)
                    .OrderBy(o => o.transform.position.z).FirstOrDefault();
                foreach (MonoBehaviour script in hit?.Scripts ?? Enumerable.Empty<MonoBehaviour>()) {
                    Call(script, press ? "OnMouseDown" : "OnMouseUp");
                }
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started)) {
                if (script.gameObject.activeSelf && Objects.Contains(script.gameObject)) Call(script, "Update");
            }
            pressed = escaped = false;
            if (pendingLevel != null) {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        /// <summary>
        /// What the camera shows: its background, then each active sprite's name and position.
        /// </summary>
        public static string Look() {
            IEnumerable<string> sprites = Objects.Where(o => o.activeSelf && o.GetComponent<SpriteRenderer>()?.sprite != null)
                .Select(o => o.GetComponent<SpriteRenderer>().sprite.name + " " + o.transform.position);
            return string.Join("\n", sprites.Prepend("background " + Camera.main?.backgroundColor));
        }

        static List<MonoBehaviour> Scripts() {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.Scripts).ToList();
        }

        internal static void Call(Component component, string message) {
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.CreateDelegate<Action>(component)();
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        string _text;

        public string text {
            get => _text;
            set {
                _text = value;
                Console.WriteLine("text " + value);
            }
        }
    }
}
