// Stand-in for Unity 4's UnityEngine (not Unity's code): the scene's objects, components and
// transforms, with only the members the game's scripts call. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False when null or destroyed, as in Unity.</summary>
        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        /// <summary>Removes the object at the end of the frame in which the delay has passed.</summary>
        public static void Destroy(Object o, float delay = 0)
        {
            if (o)
            {
                Engine.destroys.Add((o, Time.time + delay));
            }
        }

        public static void DestroyObject(Object o, float delay = 0)
        {
            Destroy(o, delay);
        }

        /// <summary>
        /// This body is empty; there is only one scene here.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>Copies an object with its children and components, places it and makes it active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject)original);
            // The copy is always made active. Unity's Instantiate keeps the original's active
            // state, so an inactive prefab there gives an inactive copy.
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject() : this("GameObject")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        /// <summary>Active, not destroyed, and so are all its parents.</summary>
        internal bool Live
        {
            get { return !destroyed && active && (transform.parent is null || transform.parent.gameObject.Live); }
        }

        internal Component Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type, true));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        /// <summary>Calls the method, public or not, on every behaviour of the object; no receiver is no error.</summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, method, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public string tag
        {
            get { return go.tag; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>Position and rotation through the parent chain (no scale).</summary>
    public class Transform : Component
    {
        internal Vector3 local;
        internal Quaternion localTurn = Quaternion.identity;
        internal Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            up?.children.Remove(this);
            up = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Quaternion localRotation
        {
            get { return localTurn; }
            set { localTurn = value; }
        }

        public Vector3 position
        {
            get { return up is null ? local : up.position + up.rotation * local; }
            set { local = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
        }

        public Quaternion rotation
        {
            get { return up is null ? localTurn : up.rotation * localTurn; }
            set { localTurn = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localTurn.eulerAngles; }
            set { localTurn = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        /// <summary>Moves in the transform's own space.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
