// A plain stand-in for the Unity engine, not the engine: objects, components, message methods
// called by name, invokes, coroutines, circle physics, scenes and the frame loop, with only the
// members that the game's scripts, example/ and the tests call. It draws nothing.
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

        // As in the engine, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)".
            // Components are copied field by field, so references to the original's own components
            // are not redirected to the copy as Unity does.
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            Engine.Wake(copy, false);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly bool prefab;

        /// <summary>
        /// A prefab is kept out of the scene: it gets no messages and is only copied by Instantiate.
        /// </summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab;
            if (!prefab) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        /// <summary>
        /// With no parents this equals activeSelf; in Unity it is false while any parent is
        /// inactive.
        /// </summary>
        public bool activeInHierarchy => active;
        internal bool Live => !prefab && !destroyed && !Engine.building;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this, true);
            else if (Live)
            {
                foreach (var c in components.ToList())
                {
                    if (c.awoken && c.IsOn) Engine.Send(c, "OnDisable");
                }
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Looks only at the object itself, while Unity also searches its children.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this, false);
            return component;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal bool IsOn => !(this is Behaviour b) || b.enabled;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);

        public void StartCoroutine(string methodName)
        {
            // The first step runs at once; each later one a frame after the one before.
            var routine = (IEnumerator)Engine.Send(this, methodName);
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine, Engine.frames));
        }
    }

    /// <summary>
    /// The engine's frame loop: the host and the tests run frames of 0.02 s through it.
    /// </summary>
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour owner;
            public string name;
            public float due, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(Component owner, IEnumerator routine, int frame)> coroutines = new List<(Component, IEnumerator, int)>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static bool building;
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frames;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            Physics();
            // A Start that returns IEnumerator is called but its result is dropped, so none of its
            // body runs, while Unity runs it as a coroutine.
            Each(c => !c.started, c => { c.started = true; Send(c, "Start"); });
            Each(c => c.started, c => Send(c, "Update"));
            foreach (var call in invokes.ToList())
            {
                if (call.due > Time.time + 0.001f || !invokes.Contains(call)) continue;
                if (call.rate > 0) call.due += call.rate;
                else invokes.Remove(call);
                Send(call.owner, call.name);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.frame == frames) continue;
                // Whatever a step yields is ignored, so each step waits exactly one frame, where
                // Unity honours waits such as WaitForSeconds.
                if (co.owner.destroyed || !co.owner.gameObject.active || !co.routine.MoveNext()) coroutines.Remove(co);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time + 0.001f).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            LoadScene();
        }

        static void Each(Func<Component, bool> which, Action<Component> action)
        {
            foreach (var c in objects.SelectMany(o => o.components).ToList())
            {
                if (c.gameObject.active && c.IsOn && !c.destroyed && which(c)) action(c);
            }
        }

        // Bodies move by their velocity; circles that begin to overlap, one of them a body, collide.
        static void Physics()
        {
            foreach (var o in objects.Where(o => o.active))
            {
                var body = o.GetComponent<Rigidbody2D>();
                // Bodies only move here, with no gravity and no push-apart, whereas Unity gives a
                // dynamic Rigidbody2D gravity and separates overlapping colliders.
                if (body != null) o.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            var shapes = objects.Where(o => o.active && o.GetComponent<CircleCollider2D>() != null)
                .Select(o => (o, c: o.GetComponent<CircleCollider2D>(), body: o.GetComponent<Rigidbody2D>() != null)).ToList();
            var touching = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    var (a, b) = (shapes[i], shapes[j]);
                    float distance = (a.o.transform.position + a.o.transform.rotation * (Vector3)a.c.offset
                        - b.o.transform.position - b.o.transform.rotation * (Vector3)b.c.offset).magnitude;
                    if ((a.body || b.body) && distance < a.c.radius + b.c.radius) touching.Add((a.o, b.o));
                }
            }
            var fresh = touching.Where(p => !contacts.Contains(p)).ToList();
            contacts = touching;
            foreach (var (a, b) in fresh)
            {
                Collide(a, b);
                Collide(b, a);
            }
        }

        static void Collide(GameObject self, GameObject other)
        {
            foreach (var c in self.components.ToList())
            {
                // Disabled components get no collision message here, while Unity sends collision
                // messages to disabled MonoBehaviours too.
                if (c.IsOn) Send(c, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }

        // Awake once, when the object is first active, then OnEnable; reenable sends OnEnable to all.
        internal static void Wake(GameObject go, bool reenable)
        {
            if (!go.active || !go.Live) return;
            foreach (var c in go.components.ToList())
            {
                bool fresh = !c.awoken;
                if (fresh)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if ((fresh || reenable) && c.IsOn) Send(c, "OnEnable");
            }
        }

        static void Kill(Object obj)
        {
            var go = obj as GameObject;
            var parts = go is null ? new List<Component> { (Component)obj } : go.components.ToList();
            foreach (var c in parts.Where(c => !c.destroyed))
            {
                // Only OnDestroy is sent, whereas Unity first sends OnDisable to the enabled
                // components of an active object.
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                if (go is null) c.gameObject.components.Remove(c);
            }
            if (!(go is null))
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // At the end of the frame the scene goes and the next is built; then its objects wake.
        static void LoadScene()
        {
            string name = SceneManagement.SceneManager.pending;
            if (name == null) return;
            foreach (var go in objects.ToList()) Kill(go);
            destroys.Clear();
            coroutines.Clear();
            contacts.Clear();
            SceneManagement.SceneManager.pending = null;
            SceneManagement.SceneManager.active = name;
            building = true;
            SceneManagement.SceneManager.builders[name]();
            building = false;
            foreach (var go in objects.ToList()) Wake(go, false);
        }

        // Calls a message method by name, private or public, if the component has it.
        internal static object Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                // The lookup needs the exact argument types, so a message method declared without
                // its parameter, such as OnCollisionEnter2D(), is not found here, though Unity
                // calls it.
                methods[key] = method = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, args.Select(a => a.GetType()).ToArray(), null);
            }
            return method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        // Held at the values the host sets until it changes them.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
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
        // The host registers what builds each scene.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending, active;

        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
