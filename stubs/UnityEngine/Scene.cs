// Stand-in for the Unity engine's scene objects (UnityEngine): a plain scene of GameObjects with their components,
// with only the members that the game's scripts call. It is not the engine: no rendering, no physics beyond a
// Rigidbody moving by its velocity. EngineHost (Host.cs) runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;

        /// <summary>A fresh copy of a prefab, its root named "name(Clone)"; references between its parts point into the copy.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here; any other Object, a component included,
            // throws, while Unity also clones a component along with its GameObject.
            if (original is not GameObject prefab)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var copies = new Dictionary<Object, Object>();
            var clone = prefab.Copy(null, copies);
            clone.name = prefab.name + "(Clone)";
            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                EngineHost.PointInto(behaviour, copies);
            }
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineHost.destroys.Add(obj);

        /// <summary>
        /// A component passed here fails the cast, whereas Unity accepts a component and keeps its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineHost.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        /// <summary>
        /// Only sets the flag, so no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Searches this object, then its active children depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Where(child => child.gameObject.activeSelf)
                .Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>The first object active in the hierarchy with that tag, in creation order, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty array in this stub, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        public void SendMessage(string methodName) => Send(methodName, new object[0]);

        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        /// <summary>Calls every method of that name, whatever its access, on this object's behaviours whose parameters fit.</summary>
        void Send(string methodName, object[] value)
        {
            var received = false;
            if (activeInHierarchy)
            {
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    foreach (var method in EngineHost.Methods(behaviour, methodName))
                    {
                        var parameters = method.GetParameters();
                        if (parameters.Length == 0 || (parameters.Length == 1 && value.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value[0])))
                        {
                            received = true;
                            EngineHost.Call(behaviour, method, parameters.Length == 0 ? null : value);
                        }
                    }
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.transform.SetParent(parent);
            foreach (var component in components.Skip(1))
            {
                var part = component.Copy();
                part.gameObject = copy;
                copy.components.Add(part);
                copies[component] = part;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Vector3 position
        {
            // World position is the parent's position plus the local one, ignoring the parent's
            // rotation, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            // The local position is kept, so the world position follows the new parent; Unity's
            // one-argument SetParent keeps the world position instead.
            parent = newParent;
            newParent?.children.Add(this);
        }

        public override string ToString() => name + " (UnityEngine.Transform)";
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the method of that name after that many seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time)
        {
            if (!EngineHost.Methods(this, methodName).Any())
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            EngineHost.invokes.Add((this, methodName, Time.time + time));
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }
}
