// Stand-in for the Unity engine: the frame that calls the scripts, as the Unity player does, and
// the start and end of overlaps between colliders. The host lays out the scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Lays the scene out again for Application.LoadLevel; the host sets it.</summary>
        public static Action loadLevel;
        internal static bool levelToLoad;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake runs here at the start of the first frame after an object appears, just before
            // its Start. Unity calls Awake as soon as the object is created or activated.
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
            }
            Physics();
            foreach (var b in Behaviours()) Send(b, "Update");
            foreach (var c in coroutines.ToList()) if (!c.owner.gameObject.destroyed) c.Step();
            foreach (var b in Behaviours()) Send(b, "LateUpdate");
            GUI.controls.Clear();
            foreach (var b in Behaviours()) Send(b, "OnGUI");
            foreach (var o in destroying) Remove(o);
            destroying.Clear();
            coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
            Input.clicked = false;
            Input.key = Input.inputString = null;
            if (levelToLoad) { Clear(); loadLevel(); }
        }

        /// <summary>Empties the scene.</summary>
        public static void Clear()
        {
            levelToLoad = false;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            TouchScreenKeyboard.current = null;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (var child in o.transform.children.ToList()) Remove(child.gameObject);
        }

        static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return method?.Invoke(behaviour, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        /// <summary>An exception in a script is printed and the frame goes on, as in Unity.</summary>
        internal static void Report(Exception e) => Console.WriteLine($"[error] {e.GetType().Name}: {e.Message}");

        static void Physics()
        {
            var colliders = objects.Where(o => o.activeInHierarchy && (o.GetComponent<Rigidbody>()?.detectCollisions ?? true))
                .SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entering = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!colliders[i].Overlaps(colliders[j])) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entering.Add(pair);
                }
            touching = now;
            // Every newly overlapping pair gets enter messages here, with or without a Rigidbody.
            // Unity sends them only when at least one of the two has one.
            foreach (var (a, b) in entering)
            {
                var point = b.Closest(a.transform.position);
                Enter(a, b, point);
                Enter(b, a, point);
            }
        }

        static void Enter(Collider self, Collider other, Vector3 point)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.isTrigger || other.isTrigger) Send(behaviour, "OnTriggerEnter", other);
                else Send(behaviour, "OnCollisionEnter", new Collision { transform = other.transform, contacts = new[] { new ContactPoint { point = point } } });
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Vector3 Closest(Vector3 point);
        internal abstract bool Contains(Vector3 point);

        internal bool Overlaps(Collider other) =>
            this is BoxCollider && other is SphereCollider ? other.Overlaps(this) : Contains(other.Closest(transform.position));
    }

    /// <summary>A sphere, its radius scaled by the object's largest scale.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        float Radius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Max(Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)));
        internal override bool Contains(Vector3 point) => (point - transform.position).magnitude <= Radius;

        internal override Vector3 Closest(Vector3 point)
        {
            var offset = point - transform.position;
            var distance = offset.magnitude;
            return distance <= Radius ? point : transform.position + offset * (Radius / distance);
        }
    }

    /// <summary>A box along the world's axes, its size scaled by the object's scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        Vector3 Half => new Vector3(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y), Math.Abs(size.z * transform.localScale.z)) * 0.5f;
        internal override bool Contains(Vector3 point) => (Closest(point) - point).magnitude == 0;

        internal override Vector3 Closest(Vector3 point)
        {
            Vector3 c = transform.position, h = Half;
            return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
        }
    }

    public class Rigidbody : Component
    {
        public bool detectCollisions = true;
    }

    public class Collision
    {
        public Transform transform;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }
}
