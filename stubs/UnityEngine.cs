// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain
// object tree that runs the scripts' Awake, OnEnable, Start, Update and coroutines at 30 frames a
// second, and keeps PlayerPrefs in a file. Nothing is drawn and no physics runs: the host registers
// the scene builders, steps the frames and sends the physics messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destruction takes effect at once, not at the end of the frame as in Unity, and no
        /// OnDisable or OnDestroy is sent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                Engine.roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            Engine.EndRoutines();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects are handled here, whereas Unity also clones a component's whole
            // GameObject. Components are shallow copies, so references to objects inside the
            // cloned tree still point at the originals, where Unity remaps them to the clones.
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable, unlike Unity; coroutines of objects that become
        /// inactive are still stopped.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            if (was && !activeInHierarchy)
            {
                Engine.EndRoutines();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
        }

        /// <summary>
        /// A message that no script handles is silently dropped, whereas Unity's default options
        /// log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Engine.Call(this, methodName));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 forward => new Vector3(2 * (rotation.x * rotation.z + rotation.w * rotation.y), 2 * (rotation.y * rotation.z - rotation.w * rotation.x), 1 - 2 * (rotation.x * rotation.x + rotation.y * rotation.y));
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by exact name only; Unity's Transform.Find also accepts paths
        /// such as a/b.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(child => child.gameObject.name == n);

        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else
            {
                Engine.roots.Add(gameObject);
            }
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored, as key=value lines in this file, and the file is rewritten on each
        /// SetInt rather than kept in Unity's platform storage.
        /// </summary>
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static string loadedPath;

        static Dictionary<string, int> Values()
        {
            if (loadedPath != path)
            {
                loadedPath = path;
                values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class AudioClip : Object { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 force;
        /// <summary>
        /// Forces are only summed; nothing moves, unlike Unity, where physics applies them.
        /// </summary>
        public void AddForce(Vector3 f) => force = force + f;
    }

    public class Material : Object
    {
        public Color color;
        /// <summary>
        /// The property name is ignored and every call sets the single color, whereas Unity sets
        /// the named shader property.
        /// </summary>
        public void SetColor(string propertyName, Color value) => color = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public float time;
        /// <summary>
        /// Only adds t to time; withChildren and restart are ignored, whereas Unity restarts the
        /// system first when restart is true.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) => time += t;
    }

    /// <summary>
    /// The player loop: the host registers a builder for each scene, then steps frames of 1/30 s.
    /// </summary>
    public static class Engine
    {
        public const float frame = 1f / 30;
        public static List<GameObject> roots = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Routine> routines = new List<Routine>();
        static string pendingScene;
        static bool building;
        static int frameCount;
        static double scaledTime, realTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool stopped;
            public int wakeFrame;
            public double wakeScaled, wakeReal;
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        internal static void Load(string scene) => pendingScene = scene;

        public static void Step()
        {
            if (pendingScene != null)
            {
                roots.Clear();
                routines.Clear();
                building = true;
                scenes[pendingScene]();
                building = false;
                pendingScene = null;
                foreach (GameObject go in roots.ToList())
                {
                    Activate(go);
                }
            }
            frameCount++;
            // Every frame is exactly 1/30 s, unlike Unity's measured frame times.
            Time.deltaTime = frame * Time.timeScale;
            Time.unscaledDeltaTime = frame;
            scaledTime += Time.deltaTime;
            realTime += frame;
            List<MonoBehaviour> behaviours = ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
            {
                if (Live(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.stopped && frameCount >= routine.wakeFrame && scaledTime + 1e-6 >= routine.wakeScaled && realTime + 1e-6 >= routine.wakeReal)
                {
                    Next(routine);
                }
            }
            routines.RemoveAll(routine => routine.stopped);
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in roots.ToList())
            {
                AddActive(go, found);
            }
            return found;
        }

        static void AddActive(GameObject go, List<GameObject> found)
        {
            if (go.activeSelf)
            {
                found.Add(go);
                foreach (Transform child in go.transform.children.ToList())
                {
                    AddActive(child.gameObject, found);
                }
            }
        }

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour);

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Wake(behaviour);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (building)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = component.Copy();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                clone.gameObject = copy;
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static object Call(object target, string name, params object[] args)
        {
            (Type, string) key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + name + ": " + e.InnerException);
                return null;
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Next(routine);
        }

        static void Next(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.stopped = true;
                return;
            }
            object wait = routine.body.Current;
            routine.wakeFrame = frameCount + 1;
            routine.wakeScaled = scaledTime + ((wait as WaitForSeconds)?.seconds ?? 0);
            routine.wakeReal = realTime + ((wait as WaitForSecondsRealtime)?.seconds ?? 0);
        }

        internal static void EndRoutines()
        {
            foreach (Routine routine in routines)
            {
                if (!routine.owner.gameObject.activeInHierarchy || !routine.owner.gameObject.components.Contains(routine.owner))
                {
                    routine.stopped = true;
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}
