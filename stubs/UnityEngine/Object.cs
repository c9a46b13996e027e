// Stand-in for the Unity engine: objects, components and the scene they live in, as the scripts in
// src/ use them. Not Unity's code; plain behaviour written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object target) => !ReferenceEquals(target, null) && target.Alive;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        /// <summary>
        /// Clones the object and its children; components get fresh instances with their public and
        /// [SerializeField] fields copied, references inside the copied tree pointing at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, copies);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                            {
                                field.SetValue(pair.Value, CopyValue(field.GetValue(source), copies));
                            }
                        }
                    }
                }
                if (pair.Value is Renderer renderer)
                {
                    renderer.materials = Array.ConvertAll(renderer.materials, material => new Material(material));
                }
            }
            foreach (Component component in copies.Values.OfType<Component>().ToList())
            {
                // Awake goes to every copied component even on an inactive object; Unity waits
                // until the object is first activated.
                Host.Send(component, "Awake");
            }
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object target && copies.TryGetValue(target, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                {
                    items.SetValue(CopyValue(items.GetValue(i), copies), i);
                }
                return items;
            }
            if (value is IList list)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    items.Add(CopyValue(item, copies));
                }
                return items;
            }
            return value;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at once; a null or destroyed target
        /// is left alone.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (!target)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Destroy(child.gameObject);
                }
                gameObject.transform.parent = null;
                GameObject.scene.Remove(gameObject);
            }
            // A destroyed component only gets this flag and stays in its object's list, so
            // GetComponent can still return it; Unity removes it from the GameObject.
            target.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.ActiveComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The components of type T on the scene's active objects, in scene order.
        /// </summary>
        internal static IEnumerable<T> ActiveComponents<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too; Unity's default call skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even when the object is inactive, unlike Unity.
            Host.Send(component, "Awake");
            return component;
        }

        /// <summary>
        /// Calls the named message on every component of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
            {
                Host.Send(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool Alive => !destroyed && gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    /// <summary>
    /// Position and rotation under a parent (no scale); children follow their parent.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>
        /// Only direct children are matched by exact name; Unity also accepts a path such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.done = true;
        }
    }

    /// <summary>
    /// A running routine: it waits a frame on null, scaled time on WaitForSeconds, and the end of a
    /// yielded Coroutine.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int frame;
        double until;
        Coroutine awaited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Deactivating the owner's object does not stop the routine here; in Unity it does.
        /// </summary>
        internal bool Due => !done && owner && frame < Host.frameCount && Host.time >= until - 1e-6 && (awaited == null || awaited.done);

        internal void Step()
        {
            frame = Host.frameCount;
            done = !routine.MoveNext();
            until = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
            awaited = routine.Current as Coroutine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored; Unity adds the required component when the class is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
