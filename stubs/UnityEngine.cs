// Stand-in for the Unity engine (not the engine itself): game objects, components, input, 2D
// physics and the frame loop, only as far as the scripts in src/ and the start in example/ use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    public enum KeyCode { W, A, S, D, Equals, Minus, Space, Escape }

    public class GameObject
    {
        // Every object of the loaded scene, in the order they were made.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            all.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // A RectTransform takes the place of the plain Transform, as in the engine.
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits here for Engine.Load or the next Engine.Frame; Unity calls Awake inside
            // AddComponent when the object is active.
            T component = new T { gameObject = this };
            if (component is Transform) components[0] = component;
            else components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that no object has gives an empty array here (and null from
        /// FindGameObjectWithTag), unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awakeCalled;
        internal bool startCalled;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        /// <summary>
        /// Calls the named method once by reflection; Unity instead steps the IEnumerator it
        /// returns across frames, so an iterator method's body does not run here.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.Call(this, methodName);
    }

    // A child's position follows its parent's; rotation is an angle about z.
    public class Transform : Component
    {
        private Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Transform parent;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        internal Vector3 lossyScale => parent == null ? localScale
            : new Vector3(localScale.x * parent.lossyScale.x, localScale.y * parent.lossyScale.y, localScale.z * parent.lossyScale.z);

        /// <summary>
        /// The x and y angles are ignored; Unity rotates about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.angle += zAngle;

        public void Rotate(Vector3 eulers, Space relativeTo) => rotation.angle += eulers.z;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = new Quaternion(angle * axis.z);
            position = point + turn * (position - point);
            rotation.angle += angle * axis.z;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// No gravity acts here; Unity's Rigidbody2D falls by default with a gravity scale of 1.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class TrailRenderer : Component
    {
        public bool enabled = true;
        public float time = 5;
        public float widthMultiplier = 1;
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Debug
    {
        // The engine's console: kept apart from what the screen shows.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;

        public static void OpenURL(string url) => Console.WriteLine("Opening in the browser: " + url);
    }

    // The start says what is held in each frame; a key is "down" in the first frame that it is held.
    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        private static float wheel;

        public static void Hold(IEnumerable<KeyCode> keys, float scrollWheel)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            wheel = scrollWheel;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetButton(string buttonName) => buttonName == "Jump" && held.Contains(KeyCode.Space);

        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;
    }

    // The engine's frame loop, run by the start one fixed time step at a time.
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static int frame;
        public static double time => frame * 0.02;

        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string sceneToLoad;
        private static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        public static void Load(string sceneName)
        {
            GameObject.all.Clear();
            invokes.Clear();
            touching.Clear();
            sceneToLoad = null;
            SceneManagement.SceneManager.builders[sceneName]();
            foreach (MonoBehaviour behaviour in ActiveBehaviours()) Awake(behaviour);
        }

        // The input (a click) runs after the Start calls and before the Updates, where the engine handles clicks.
        public static void Frame(Action input = null)
        {
            frame++;
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours) Awake(behaviour);
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.startCalled))
            {
                behaviour.startCalled = true;
                Call(behaviour, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");

            // Bodies move after the Updates here; in Unity the physics step runs before Update.
            foreach (Rigidbody2D body in GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position = body.transform.position + (Vector3)body.velocity * deltaTime;

            SendTriggers();

            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.behaviour, invoke.method);
            }

            if (sceneToLoad != null) Load(sceneToLoad);
        }

        internal static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awakeCalled) return;
            behaviour.awakeCalled = true;
            Call(behaviour, "Awake");
        }

        private static List<MonoBehaviour> ActiveBehaviours() =>
            GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // OnTriggerEnter2D goes to both objects when two circles start to overlap and one of them has a Rigidbody2D.
        private static void SendTriggers()
        {
            List<CircleCollider2D> colliders = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var overlapping = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entered = new List<(CircleCollider2D a, CircleCollider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    // Any overlap sends OnTriggerEnter2D here; Unity sends it only when one of the
                    // colliders has isTrigger set, and sends collision messages otherwise.
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Vector3 apart = a.transform.position - b.transform.position;
                    if (Math.Sqrt(apart.x * apart.x + apart.y * apart.y) >= a.worldRadius + b.worldRadius) continue;
                    overlapping.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = overlapping;
            foreach (var (a, b) in entered)
            {
                foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, "OnTriggerEnter2D", b);
                foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, "OnTriggerEnter2D", a);
            }
        }
    }
}
