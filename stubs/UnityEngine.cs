// A plain stand-in for the parts of the Unity engine (UnityEngine, UnityEngine.UI) that the scripts
// in src/ call; it is not Unity. Nothing is rendered: objects, components, the lifecycle messages,
// coroutines, time, transforms, box colliders that touch, player prefs and input are kept in memory,
// and the host (example/) lays out the scenes and runs the frames through Engine.
// Two triggers do not touch each other, and a box keeps its size when turned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here; Unity also copies a component along with its
            // object, but this cast throws for one.
            var transform = ((GameObject)original).transform;
            return Instantiate(original, transform.position, transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = ((GameObject)original).Copy(map, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in map.Values.OfType<MonoBehaviour>()) behaviour.Remap(map);
            copy.Refresh();
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here, and only for a GameObject; Unity waits for the end
            // of the frame and can also remove a single component.
            var gameObject = (GameObject)obj;
            foreach (var child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
            gameObject.destroyed = true;
            gameObject.Refresh();
            foreach (var component in gameObject.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour { awoken: true } behaviour) behaviour.Send("OnDestroy");
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Engine.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public void SetActiveRecursively(bool value)
        {
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Refresh();
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Refresh()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Refresh();
            foreach (var child in transform.children.ToList()) child.gameObject.Refresh();
        }

        internal void Send(string message, object argument)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) behaviour.Send(message, argument);
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.up = parent;
            parent?.children.Add(copy.transform);
            foreach (var component in components.Where(c => c is not Transform))
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children) child.gameObject.Copy(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set { on = value; (this as MonoBehaviour)?.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started, live;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal void Refresh()
        {
            if (Engine.loading) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (live == (active && enabled)) return;
            live = !live;
            Send(live ? "OnEnable" : "OnDisable");
        }

        internal void Send(string message, object argument = null)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = clone.live = false;
            return clone;
        }

        // Points the fields of a copied behaviour that name objects of the copied hierarchy at their copies.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out var copy)) field.SetValue(this, copy);
        }
    }

    // What the host drives: the scene's objects, the levels it can load, and one frame at a time.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static string level, pending;
        internal static bool loading;
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static void Load(string name)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(root);
            routines.Clear();
            touching.Clear();
            level = name;
            pending = null;
            loading = true;
            levels[name]();
            loading = false;
            foreach (var gameObject in objects.ToList()) gameObject.Refresh();
        }

        public static void Frame(float seconds)
        {
            // smoothDeltaTime just copies deltaTime here, without Unity's smoothing.
            Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Unlike Unity, physics runs once per frame, after Update and the coroutines; each
            // fixed step equals the frame, and LateUpdate is never sent.
            foreach (var behaviour in Live())
                if (!behaviour.started && behaviour.live)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            foreach (var behaviour in Live()) if (behaviour.started && behaviour.live) behaviour.Send("FixedUpdate");
            foreach (var behaviour in Live()) if (behaviour.started && behaviour.live) behaviour.Send("Update");
            var due = routines;
            routines = new List<(MonoBehaviour, IEnumerator, float)>();
            foreach (var (owner, routine, at) in due)
                if (owner.live)
                {
                    if (Time.time >= at) Resume(owner, routine);
                    else routines.Add((owner, routine, at));
                }
            Touch();
            if (pending != null) Load(pending);
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        static void Touch()
        {
            // Unlike Unity, no Rigidbody is needed for these messages, only the Enter messages are
            // ever sent, and box sizes ignore scale.
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.isTrigger && b.isTrigger || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter", b);
                        b.gameObject.Send("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform up;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // World position and rotation ignore every localScale here, whereas Unity scales a
            // child's offset by its parent's scale.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Transform parent
        {
            get => up;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
                gameObject.Refresh();
            }
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public void Normalize()
        {
            float length = magnitude;
            // Only an exactly zero vector becomes zero here; Unity also zeroes very short vectors.
            this = length > 0 ? this * (1 / length) : new Vector3();
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, y, 0) * Axis(x, 0, 0) * Axis(0, 0, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion Axis(float x, float y, float z)
        {
            double half = (x + y + z) * Math.PI / 360, sin = Math.Sin(half);
            return new Quaternion(x != 0 ? (float)sin : 0, y != 0 ? (float)sin : 0, z != 0 ? (float)sin : 0, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime, smoothDeltaTime, timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory and are lost when the program ends, whereas Unity keeps them
        /// between runs.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { Escape }

    // The host sets what is held, what went up this frame, and the tilt.
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }

    public static class Application
    {
        public static bool quit;
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void Quit()
        {
            // Only sets the flag that Program's loop checks; Unity closes the player.
            quit = true;
            Console.WriteLine("[app] quit");
        }

        public static void OpenURL(string url) => Console.WriteLine("[app] open " + url);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>
        /// A clip here plays until Stop or until another clip replaces it; Unity ends a clip that
        /// does not loop when it reaches its end.
        /// </summary>
        public string playing;
        public void AddClip(string name) => states[name] = new AnimationState();
        public AnimationState this[string name] => states[name];
        public void Play(string name) => CrossFade(name);
        public void CrossFade(string name) => playing = states.ContainsKey(name) ? name : playing;

        public void Stop(string name)
        {
            if (playing == name) playing = null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// No sound is made, and isPlaying stays true until Stop, whereas in Unity it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        /// <summary>
        /// The color starts as transparent black here, whereas Unity's text mesh starts white.
        /// </summary>
        public Color color;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        Vector3 Middle => transform.position + transform.rotation * center;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 gap = Middle - other.Middle;
            return Math.Abs(gap.x) * 2 < size.x + other.size.x && Math.Abs(gap.y) * 2 < size.y + other.size.y && Math.Abs(gap.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    // Hands Play Games' sign-in, achievements and leaderboard on to the platform that activates itself.
    public static class Social
    {
        /// <summary>
        /// Null until a platform sets it, so these calls throw before then; Unity falls back to a
        /// default platform.
        /// </summary>
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
