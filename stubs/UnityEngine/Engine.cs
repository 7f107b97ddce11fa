// Stand-in for Unity's engine, written for this project: time, input, screen, files, logging, scenes,
// and the host's frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Escape,
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppDomain.CurrentDomain.FriendlyName);

        /// <summary>
        /// Created when missing; the host and the tests may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            set => path = value;
        }

        /// <summary>
        /// This stub only sets the flag that the host loop and the tests read; Unity's
        /// Application.Quit closes the player.
        /// </summary>
        public static void Quit() => Host.HasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with fields included also writes public properties, which Unity's
        /// JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>
    /// The host's side: the running scene, the scenes it can load by name, and the frame loop.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string sceneName;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static bool HasQuit { get; internal set; }

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Keeps go outside the running scene: it gets no callbacks and is not found.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        public static void Load(string name)
        {
            objects.Clear();
            touching.Clear();
            sceneName = name;
            scenes[name]();
        }

        public static void Frame(float deltaTime, IEnumerable<KeyCode> keys)
        {
            Time.deltaTime = deltaTime;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            // Each frame runs one physics step before Update, and only Start, Update, LateUpdate
            // and the contact and visibility messages are called. Unity steps physics on a fixed
            // timestep of its own and also calls FixedUpdate.
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                Transform t = body.transform;
                body.linearVelocity = body.linearVelocity * (1 / (1 + deltaTime * body.linearDamping));
                t.position = t.position + body.linearVelocity * deltaTime;
                t.rotation = Quaternion.Euler(new Vector3(0, 0, t.rotation.eulerAngles.z + body.angularVelocity * deltaTime));
            }
            Contacts();
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.started))
                {
                    Call(behaviour, method);
                }
            }
            Camera camera = Camera.main;
            if (camera != null)
            {
                Vector3 centre = camera.transform.position;
                Vector3 half = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)) - centre;
                foreach (SpriteRenderer sprite in Active<SpriteRenderer>())
                {
                    Bounds b = sprite.bounds;
                    bool inView = Math.Abs(b.center.x - centre.x) < half.x + b.extents.x && Math.Abs(b.center.y - centre.y) < half.y + b.extents.y;
                    if (sprite.isVisible && !inView)
                    {
                        Send(sprite.gameObject, "OnBecameInvisible");
                    }
                    sprite.isVisible = inView;
                }
            }
            // Neither this nor Load calls OnDestroy, which Unity calls for each destroyed object.
            foreach (Object obj in destroyed)
            {
                if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    objects.Remove((GameObject)obj);
                }
            }
            destroyed.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        /// <summary>
        /// Two colliders that begin to overlap send OnTriggerEnter2D to both when either is a trigger,
        /// else OnCollisionEnter2D.
        /// </summary>
        static void Contacts()
        {
            // Pairs need no Rigidbody2D and get no Stay or Exit messages, unlike in Unity's 2D
            // physics, which needs a body on one side and sends both.
            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 d = a.transform.position - b.transform.position;
                    if (d.x * d.x + d.y * d.y >= (a.radius + b.radius) * (a.radius + b.radius))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            touching = now;
        }

        static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        static void Send(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, args);
            }
        }

        /// <summary>
        /// Calls the script's own method of that name, private ones too; an exception is logged and
        /// the frame goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || !behaviour.gameObject.activeSelf)
            {
                return;
            }
            try
            {
                info.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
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
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };

        /// <summary>
        /// Replaces the running scene at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
