// Stand-in for the Unity engine, which can't run here. It holds only the engine types and members
// that the game's scripts use, doing their work in the plainest way (colliders are spheres, animator
// states never end by themselves, nothing is drawn), and Engine: the frame loop that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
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
        static Quaternion Around(float degrees, Vector3 axis)
        {
            var s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
        }
        // As in the engine: around z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            Around(y, new Vector3(0, 1, 0)) * Around(x, new Vector3(1, 0, 0)) * Around(z, Vector3.forward);
        public static Quaternion LookRotation(Vector3 f) => Euler(
            (float)(-Math.Atan2(f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        /// <summary>
        /// Copies only the object's own components, skipping its Transform, and no children, where
        /// Unity clones the whole hierarchy; the clone's scripts get Awake on the next frame, not
        /// during the call as in Unity.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Copy(position, rotation);
        // Removed at the end of the frame, or after t seconds of game time.
        public static void Destroy(Object obj, float t = 0f) => Engine.Later(t, obj.Remove);
        internal virtual void Remove() => destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Awake waits for the next frame or scene load here, where Unity calls it during
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal GameObject Copy(Vector3 position, Quaternion rotation)
        {
            var o = new GameObject(name + "(Clone)") { tag = tag };
            o.transform.position = position;
            o.transform.rotation = rotation;
            foreach (var c in components.Skip(1))
            {
                var k = (Component)c.MemberwiseCopy();
                k.gameObject = o;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                o.components.Add(k);
            }
            return o;
        }
        internal override void Remove()
        {
            base.Remove();
            Engine.objects.Remove(this);
            foreach (var child in transform.children.ToList()) child.gameObject.Remove();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal object MemberwiseCopy() => MemberwiseClone();
        internal bool live => !destroyed && gameObject.activeInHierarchy && (this as Behaviour)?.enabled != false;
        // The engine's own work for this component each frame.
        internal virtual void Tick() { }
        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Call(this, methodName), this);
        /// <summary>
        /// Returns nothing, and the routine keeps running while its object is inactive, where Unity
        /// stops it; a yield of anything but WaitForSeconds is due at the current Time.time, so a
        /// routine started during a frame resumes in that same frame rather than the next.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        internal override void Tick()
        {
            if (started) Engine.Call(this, "Update");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        // Keeps its place in the world, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public static class Time
    {
        public static float timeScale = 1;
        // A frame is 1/60 s of game time.
        public static float deltaTime => timeScale / 60f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { F, K, P }

    public static class Input
    {
        // Fed by the start; down holds the keys pressed this frame.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    // Kept in a plain file in the working folder, so progress survives a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// The index is the order of Engine.Register calls, not a build index as in Unity.
        /// </summary>
        public static int loadedLevel => Engine.scenes.FindIndex(s => s.name == Engine.scene);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(Engine.scenes[index].name);
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine(url);
        public static void Quit() => Engine.quit = true;
    }

    public class Rigidbody : Component
    {
        Vector3 velocity;
        // Falls with Physics.gravity, no lower than the ground at y = 0.
        internal override void Tick()
        {
            velocity += Physics.gravity * Time.deltaTime;
            var p = transform.position + velocity * Time.deltaTime;
            if (p.y < 0)
            {
                p.y = 0;
                velocity = Vector3.zero;
            }
            transform.position = p;
        }
    }

    // Every collider is a sphere of this radius around its object.
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        // The nearest sphere the ray enters; one the ray starts in is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction * (1 / direction.magnitude);
            foreach (var c in Engine.Active<Collider>())
            {
                var o = origin - c.transform.position;
                var b = Vector3.Dot(o, d);
                var q = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
                var t = -b - (float)Math.Sqrt(q);
                if (q >= 0 && t >= 0 && t <= maxDistance)
                {
                    maxDistance = t;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * t };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        public string state = "idle";
        // State name to the animation event, a method called on the object when that state starts.
        public readonly Dictionary<string, string> events = new Dictionary<string, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName)
        {
            if (stateName == state) return;
            state = stateName;
            if (events.TryGetValue(stateName, out var method)) Engine.Send(gameObject, method);
        }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// Only sets the flag: nothing sounds, and isPlaying never turns false by itself, unlike
        /// Unity, where it is read-only and ends with the clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class CanvasRenderer : Component
    {
        public float alpha;
        public void SetAlpha(float alpha) => this.alpha = alpha;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class LineRenderer : Component { }

    /// <summary>
    /// The stand-in's frame loop, driven by the start; not part of the engine's scripting API.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(float at, MonoBehaviour owner, Action act)> timers = new List<(float, MonoBehaviour, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string pending;
        public static string scene;
        public static bool quit;

        public static void Register(string name, Action build) => scenes.Add((name, build));

        // Replaces every object with a new build of the scene; statics survive, as in the engine.
        public static void Load(string name)
        {
            objects.Clear();
            timers.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            scenes.First(s => s.name == name).build();
            Console.WriteLine("scene " + name);
            Awake();
        }

        public static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<T>()).Where(c => (c as Component).live).ToList();

        static void Awake()
        {
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Awake();
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Checked again as each is reached: a script earlier in the frame may have turned it off.
            foreach (var c in Active<Component>().Where(c => c.live)) c.Tick();
            Touch();
            var due = timers.Where(t => t.at <= Time.time).ToList();
            timers.RemoveAll(t => t.at <= Time.time);
            foreach (var t in due.Where(t => t.owner == null || !t.owner.destroyed)) t.act();
            Input.down.Clear();
            while (pending != null) Load(pending);
        }

        // On the frame two spheres start to overlap, each side is told of the other.
        static void Touch()
        {
            var colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Sent for any overlapping pair, with no Rigidbody or trigger setting needed
                    // as in Unity, and OnParticleCollision goes with it although no particle
                    // system is involved.
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                    Send(a.gameObject, "OnParticleCollision", b.gameObject);
                    Send(b.gameObject, "OnParticleCollision", a.gameObject);
                }
            touching = now;
        }

        internal static void Later(float seconds, Action act, MonoBehaviour owner = null) => timers.Add((Time.time + seconds, owner, act));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(owner, routine), owner);
        }

        internal static void Call(object target, string method, params object[] args) => target.GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        internal static void Send(GameObject o, string method, params object[] args)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded after the frame ends.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3? destination;
        /// <summary>
        /// Always accepts the target and needs no NavMesh, where Unity returns false for an agent
        /// that is not on one.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
        // Walks straight towards the destination, stopping at stoppingDistance.
        internal override void Tick()
        {
            if (destination == null) return;
            var to = destination.Value - transform.position;
            var left = to.magnitude - stoppingDistance;
            if (left > 0) transform.position += to * (Math.Min(speed * Time.deltaTime, left) / to.magnitude);
        }
    }
}

// The scripts only name this namespace.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
