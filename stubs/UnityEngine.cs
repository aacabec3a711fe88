// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI,
// UnityEngine.SceneManagement), which can't be had here: only the members that the game's scripts,
// the example host and the tests call. It keeps the scene's objects, runs frames (Start,
// FixedUpdate, Update, Invoke, coroutines) and loads scenes through the builders that the host
// registers with Engine; nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and at once. Unity also destroys a Component passed
        /// in and finishes the removal at the end of the frame; here a component is left as it was.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject);
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        /// <summary>
        /// Joins the scene; the host's Engine.Prefab takes a prefab back out.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only flips the flag. Unity also calls OnEnable or OnDisable on the object's scripts when
        /// their active state changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// An added Transform (a UI object's RectTransform) replaces the object's own, before it is
        /// parented.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// The object itself first, then its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            gameObject.components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Stand-in only: the engine's part that the host drives. Scenes are made by registered
    /// builders; frames run the scripts.
    /// </summary>
    public static class Engine
    {
        internal class Call { public MonoBehaviour target; public string method; public double due; public float repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Call> invokes = new List<Call>();
        internal static List<Routine> routines = new List<Routine>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string sceneName = "", pendingScene;
        static double clock;

        public static void Register(string scene, Action build) => builders[scene] = build;

        /// <summary>
        /// Takes an object and its children out of the scene: never found, started or updated,
        /// only copied by Instantiate.
        /// </summary>
        public static void Prefab(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Prefab(child.gameObject);
        }

        /// <summary>
        /// A fresh start: no objects, saved data, invokes or pending load; normal time and volume.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Destroy(g);
            routines.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = null;
            sceneName = "";
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.hasQuit = false;
        }

        public static void Run(float seconds, float frameLength)
        {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0; i--) Frame(frameLength);
        }

        /// <summary>
        /// One frame: a pending scene load, Start for what hasn't started, FixedUpdate and Update,
        /// then due invokes and coroutines, on the clock scaled by Time.timeScale.
        /// </summary>
        public static void Frame(float frameLength)
        {
            if (pendingScene != null)
            {
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Destroy(g);
                sceneName = pendingScene;
                pendingScene = null;
                builders[sceneName]();
            }
            Time.deltaTime = frameLength * Time.timeScale;
            clock += Time.deltaTime;
            List<MonoBehaviour> live = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed))
            {
                // FixedUpdate runs exactly once a frame here, just before Update. Unity runs it
                // zero or more times a frame on its own fixed step.
                Send(b, "FixedUpdate");
                Send(b, "Update");
            }
            foreach (Call c in invokes.Where(c => c.due <= clock + 1e-4).ToList())
            {
                if (!invokes.Contains(c)) continue;
                if (c.repeat > 0) c.due += c.repeat; else invokes.Remove(c);
                Send(c.target, c.method);
            }
            foreach (Routine r in routines.Where(r => r.due <= clock + 1e-4).ToList()) Step(r);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new Call { target = target, method = method, due = clock + time, repeat = repeat });

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (r.owner.gameObject.destroyed || !Guard(r.steps.MoveNext)) return;
            r.due = clock + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(r);
        }

        // A script's exception is printed and the frame goes on, as in the engine.
        static bool Guard(Func<bool> run)
        {
            try { return run(); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (Exception e) { Debug.LogError(e); }
            return false;
        }

        static void Send(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m != null && !b.gameObject.destroyed) Guard(() => m.Invoke(b, null) == null);
        }

        internal static void Destroy(GameObject g)
        {
            if (g == null) return;
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent = null;
            foreach (Component c in g.components) c.destroyed = true;
            invokes.RemoveAll(c => c.target.destroyed);
            foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
        }

        /// <summary>
        /// Copies an object with its children and components into the scene, named "(Clone)" after
        /// the original. Component fields that point into the original point into the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object counterpart)) f.SetValue(c, counterpart);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            g.SetActive(original.activeSelf);
            g.components.Clear();
            map[original] = g;
            foreach (Component c in original.components)
            {
                var k = (Component)c.Copy();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.started = false;
                if (k is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                    g.transform = t;
                }
                g.components.Add(k);
                map[c] = k;
            }
            g.transform.parent = parent;
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            return u * (2 * Vector3.Dot(u, v)) + v * (q.w * q.w - Vector3.Dot(u, u)) + Vector3.Cross(u, v) * (2 * q.w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    /// <summary>
    /// Ints by key, in memory; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute, isPlaying;
        /// <summary>
        /// isPlaying stays true once set until something writes the field. In Unity it turns false
        /// when the clip ends or Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>
        /// Does nothing here; Unity plays the clip once over whatever is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Ignored here; Unity switches the animator to that state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// Stand-in only: set by Quit for the host to end.
        /// </summary>
        public static bool hasQuit;
        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        /// <summary>
        /// Only sets the flag for the host. Unity closes the player and ignores the call in the
        /// Editor.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public enum KeyCode { A }

    /// <summary>
    /// No keyboard here.
    /// </summary>
    public static class Input
    {
        /// <summary>
        /// Always false here; Unity reports whether the key went down this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active sphere collider that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction * (1 / direction.magnitude);
            foreach (SphereCollider s in Object.FindObjectsOfType<SphereCollider>())
            {
                Vector3 toCentre = s.transform.position - origin;
                float along = Vector3.Dot(toCentre, d);
                float inside = s.radius * s.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                float distance = along - (float)Math.Sqrt(Math.Max(inside, 0));
                if (inside >= 0 && distance >= 0 && distance <= maxDistance && (hit.collider == null || distance < hit.distance))
                    hit = new RaycastHit { collider = s, point = origin + d * distance, distance = distance };
            }
            return hit.collider != null;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Setting value runs the handlers wired to its change, as a drag would.
    /// </summary>
    public class Scrollbar : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            // Fires on every set, even to the same value, and keeps values outside 0 to 1. Unity's
            // Scrollbar clamps the value to that range and sends the event only when the value
            // changes.
            set { current = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// A load takes effect at the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
