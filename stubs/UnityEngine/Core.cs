// Stands in for the Unity engine: objects, components, transforms and the frame loop that
// Engine.Step plays. No renderer, no physics solver, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Engine.doomed.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.components.OfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool started;
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void print(object message) => Debug.Log(message);

        // Runs the routine up to its first yield; Engine.Step resumes it once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // The routine resumes every frame whatever it yields, where Unity waits as the yielded
            // value asks, for instance the seconds of a WaitForSeconds.
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        public void StopAllCoroutines() => coroutines.Clear();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.m_Type0.IsInstanceOfType)) AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene) Engine.components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName)
        {
            // A method name that no behaviour has is skipped silently here, where Unity by default
            // logs an error for a message with no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, methodName);
        }
    }

    public class Transform : Component
    {
        Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                m_Parent?.children.Remove(this);
                m_Parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>
    /// The engine's own side, for the host program and the tests.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> doomed = new List<Object>();
        internal static int? sceneToLoad;
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Plays one frame: Awake and Start on new components, trigger and collision messages,
        /// FixedUpdate, Update, coroutines, then destroyed objects go and a scene asked for loads.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (bool more = true; more;)
            {
                more = false;
                // Awake waits for the next Step here, where Unity calls it inside AddComponent on
                // an active object; the loop repeats so components added by Awake or Start also
                // get both in the same frame.
                foreach (var c in components.Where(c => !c.awoken).ToList())
                {
                    c.awoken = more = true;
                    Send(c, "Awake");
                }
                foreach (var b in components.OfType<Behaviour>().Where(b => b.enabled && !b.started).ToList())
                {
                    b.started = more = true;
                    Send(b, "Start");
                }
            }
            Collide();
            // FixedUpdate runs exactly once per Step with the frame's deltaTime, where Unity runs
            // it zero or more times a frame on its fixed step.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (var b in components.OfType<Behaviour>().Where(b => b.enabled && b.started).ToList())
                    Send(b, message);
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                foreach (var routine in m.coroutines.ToList())
                    if (m.coroutines.Contains(routine) && !routine.MoveNext()) m.coroutines.Remove(routine);

            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (var o in objects.ToList()) Remove(o);
                SceneManager.Loaded(index);
            }
        }

        /// <summary>
        /// Takes an object with its children out of the scene, as a prefab asset is.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            prefab.inScene = false;
            objects.Remove(prefab);
            components.RemoveAll(c => c.gameObject == prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
        }

        internal static T Clone<T>(T original) where T : Object
        {
            if (original is Component c)
                return (T)(Object)Clone(c.gameObject, null).components[c.gameObject.components.IndexOf(c)];
            return (T)(Object)Clone((GameObject)(Object)original, null);
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                // The copy is shallow, so fields that point into the original's hierarchy still
                // point there, where Unity's Instantiate points them at the matching objects of
                // the copy.
                var c = (Component)component.Copy();
                c.awoken = false;
                if (c is Behaviour b) b.started = false;
                if (c is MonoBehaviour m) m.coroutines = new List<IEnumerator>();
                copy.Attach(c);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            objects.Remove(g);
            foreach (var component in g.components.ToList()) Remove(component);
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
        }

        // Trigger or collision messages to both objects when two boxes, one with a Rigidbody, begin to overlap.
        static void Collide()
        {
            var boxes = components.OfType<BoxCollider>().ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    bool body = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (a.gameObject == b.gameObject || !body || !a.Overlaps(b))
                    {
                        touching.Remove((a, b));
                        continue;
                    }
                    if (!touching.Add((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Only Enter messages are sent; Unity also sends Stay and Exit messages, which
                    // this stub never calls.
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                            if (trigger) Send(behaviour, "OnTriggerEnter", other);
                            else Send(behaviour, "OnCollisionEnter", new Collision());
                }
        }

        // Calls a message by name, public or private; an exception is logged and the frame goes on.
        internal static void Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}
