// Stand-in for the Unity engine, not the engine: only the types and members that the game's scripts
// call, plus the host's part (Engine: scene loads, frames, trigger contacts, input, taps and a log of
// what a player would see and hear) for the example and the tests to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public void Normalize() { if (sqrMagnitude > 0) this = this * (1 / (float)Math.Sqrt(sqrMagnitude)); }
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public class GUISkin { }
    public class AudioClip { public string name; public AudioClip(string name) { this.name = name; } }
    public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
    /// <summary>
    /// Every frame here lasts exactly 0.02 s and time moves only as Engine sets it. In Unity,
    /// deltaTime varies from frame to frame and Time.time is read-only.
    /// </summary>
    public static class Time { public static float deltaTime => 0.02f; public static float time; }
    /// <summary>
    /// Writable here so the driver can pick a size; Unity's Screen.width and height are read-only.
    /// </summary>
    public static class Screen { public static int width = 1280, height = 720; }

    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly HashSet<string> held = new HashSet<string>();
        /// <summary>
        /// An unknown button name just reads false here; Unity throws for a name that is not set up
        /// in its input settings.
        /// </summary>
        public static bool GetButton(string name) => held.Contains(name);
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { GUI.scale = scale; GUI.pivot = pivot; }
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static Vector2 scale, pivot;

        /// <summary>Draws a button in screen units under the current scale; a pending tap inside it makes it answer true, once.</summary>
        public static bool Button(Rect r, string text)
        {
            var s = new Rect(pivot.x + (r.x - pivot.x) * scale.x, pivot.y + (r.y - pivot.y) * scale.y, r.width * scale.x, r.height * scale.y);
            Engine.drawn.Add($"{text}({s.x:0},{s.y:0},{s.width:0},{s.height:0})");
            if (!(Engine.tap is Vector2 t) || t.x < s.x || t.x >= s.x + s.width || t.y < s.y || t.y >= s.y + s.height)
                return false;
            Engine.tap = null;
            return true;
        }
    }

    public class Object
    {
        /// <summary>
        /// Only game objects can be destroyed here: a component passed in fails the cast, where
        /// Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        /// <summary>Its own flag; it is shown while it and every parent have it set.</summary>
        public bool active = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SetActiveRecursively(bool state)
        {
            if (active != state)
                Engine.Log(name + (state ? " shown" : " hidden"));
            active = state;
            foreach (var child in Engine.Children(this))
                child.SetActiveRecursively(state);
        }

        /// <summary>
        /// Receivers without the method are skipped silently, whereas Unity's SendMessage by
        /// default requires a receiver and reports an error when none has it.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Animation animation => gameObject.GetComponent<Animation>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Collider collider => gameObject.GetComponent<Collider>();

        public void SendMessageUpwards(string method, object value)
        {
            for (var t = transform; t != null; t = t.parent)
                t.gameObject.SendMessage(method, value);
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Transform parent;
        /// <summary>
        /// Rotation is plain addition with no wrap: rotating by -20 from zero leaves -20 here,
        /// where Unity's eulerAngles would read 340.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles = eulerAngles + new Vector3(x, y, z);
    }

    public class AnimationState { public WrapMode wrapMode; public float speed = 1, length = 1; }

    /// <summary>Clips are placeholders of a length of 1 s; a clip that doesn't loop stops at its end.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string clip;
        float started, shownAt;
        string shown;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

        public bool IsPlaying(string name) =>
            clip == name && ((this[name].wrapMode == WrapMode.Default ? wrapMode : this[name].wrapMode) == WrapMode.Loop || Time.time < started + this[name].length);

        /// <summary>Starts the clip unless it is playing already, which doesn't rewind.</summary>
        public void Play(string name)
        {
            if (IsPlaying(name))
                return;
            clip = name;
            started = Time.time;
        }

        /// <summary>
        /// The fade time is ignored and the clip starts at once, where Unity blends over the fade.
        /// </summary>
        public void CrossFade(string name, float fade = 0.3f) => Play(name);

        internal void Report()
        {
            var now = clip == null ? null : $"{gameObject.name} plays {clip} at speed {this[clip].speed}";
            if (now == shown && started == shownAt)
                return;
            Engine.Log(shown = now);
            shownAt = started;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Log($"{gameObject.name} sound {clip?.name}");
    }

    /// <summary>A body of mass 1 with no drag: a force adds to its velocity, its velocity to its position, each frame.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        bool kinematic;

        public bool isKinematic
        {
            get => kinematic;
            set { if (value && !kinematic) Engine.Log(gameObject.name + " frozen"); kinematic = value; }
        }

        /// <summary>
        /// No gravity is ever applied here, unlike a Unity Rigidbody, which falls by default unless
        /// useGravity is off or it is kinematic.
        /// </summary>
        public void AddForce(float x, float y, float z) { if (!kinematic) velocity = velocity + new Vector3(x, y, z) * Time.deltaTime; }
    }

    public class Collider : Component { public bool enabled = true; }

    /// <summary>
    /// The host: the objects of the loaded scene, the frame loop in Unity's order, trigger contacts,
    /// taps, and the log, written to standard output with the time and kept in <see cref="log"/>.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        internal static readonly List<string> drawn = new List<string>();
        internal static Vector2? tap;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string buttons = "none";
        static int frame;
        public static readonly List<string> log = new List<string>();

        public static void Log(string text)
        {
            log.Add(text);
            Console.WriteLine($"{Time.time,7:0.00} {text}");
        }

        /// <summary>A new scene: every object, contact, wait and input of the last one is dropped.</summary>
        public static void Load()
        {
            objects.Clear(); destroys.Clear(); routines.Clear(); contacts.Clear(); log.Clear(); Input.held.Clear();
            Input.acceleration = Vector3.zero;
            tap = null;
            buttons = "none";
            frame = 0;
            Time.time = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            Time.time = frame++ * Time.deltaTime;
            var fresh = Live().Where(b => !b.awoken).ToList();
            foreach (var b in fresh) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in fresh) Call(b, "Start");
            Each("FixedUpdate");
            foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic))
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            foreach (var (a, b) in contacts.ToList())
                if (Touching(a, b)) Contact("OnTriggerStay", a, b);
            Each("Update");
            foreach (var r in routines.ToList())
                if (Due(r.wake) && r.owner.gameObject.activeInHierarchy && routines.Remove(r))
                    Step(r.owner, r.routine);
            drawn.Clear();
            foreach (var b in Live()) { GUIUtility.ScaleAroundPivot(new Vector2(1, 1), Vector2.zero); Call(b, "OnGUI"); }
            tap = null;
            var now = drawn.Count == 0 ? "none" : string.Join(" ", drawn);
            if (now != buttons) Log("buttons: " + (buttons = now));
            foreach (var o in objects.Where(o => o.activeInHierarchy)) o.GetComponent<Animation>()?.Report();
            foreach (var d in destroys.Where(d => Due(d.at)).ToList())
            {
                destroys.Remove(d);
                Drop(d.obj);
            }
        }

        /// <summary>A contact between two objects with colliders, begun or ended by the driver.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            if (contacts.Contains((a, b)) || contacts.Contains((b, a))) return;
            contacts.Add((a, b));
            if (Touching(a, b)) Contact("OnTriggerEnter", a, b);
        }

        public static void Leave(GameObject a, GameObject b)
        {
            if ((contacts.Remove((a, b)) || contacts.Remove((b, a))) && Touching(a, b)) Contact("OnTriggerExit", a, b);
        }

        /// <summary>A tap at a screen point, which the next frame's buttons answer.</summary>
        public static void Tap(float x, float y) => tap = new Vector2(x, y);

        internal static IEnumerable<GameObject> Children(GameObject o) => objects.Where(c => c.transform.parent == o.transform).ToList();

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime)));
        }

        static bool Due(float at) => at <= Time.time + 0.001f;

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Each(string name)
        {
            foreach (var b in Live())
                if (b.gameObject.activeInHierarchy) Call(b, name);
        }

        /// <summary>
        /// Trigger messages need no Rigidbody here, unlike Unity, which sends them only when at
        /// least one of the two objects has one.
        /// </summary>
        static bool Touching(GameObject a, GameObject b) =>
            a.activeInHierarchy && b.activeInHierarchy && a.GetComponent<Collider>() is { enabled: true } && b.GetComponent<Collider>() is { enabled: true };

        static void Contact(string message, GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var m in self.components.OfType<MonoBehaviour>().ToList())
                    Call(m, message, other.GetComponent<Collider>());
        }

        static void Drop(GameObject o)
        {
            if (!objects.Contains(o)) return;
            foreach (var child in Children(o)) Drop(child);
            objects.Remove(o);
            contacts.RemoveAll(c => c.a == o || c.b == o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            Log(o.name + " destroyed");
        }
    }
}
