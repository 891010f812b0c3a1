// Stand-in for the Unity engine, written for this project: objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The rotation argument is ignored here, whereas Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = original.Copy(copies);
            foreach (object part in copies.Values)
            {
                (part as Component)?.PointAt(copies);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (object part in copies.Values)
            {
                Host.Send(part as MonoBehaviour, "Awake");
            }
            return copy;
        }

        /// <summary>
        /// Only GameObjects are accepted here, where Unity's Destroy takes any Object; as in Unity,
        /// removal waits until the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            foreach (Type type in components)
            {
                Add(type);
            }
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here: children of a hidden object still run and are found, and
            // no OnEnable, OnDisable or first-activation Awake is sent, all of which Unity does.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Copies this object, its components and children into the scene; copies maps each original to its copy.
        internal GameObject Copy(Dictionary<object, object> copies)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copies[this] = copy;
            copy.components = components.ConvertAll(c => (Component)(copies[c] = c.Clone()));
            copy.transform = (Transform)copy.components[0];
            copy.transform.children = transform.children.ConvertAll(child => child.gameObject.Copy(copies).transform);
            Host.objects.Add(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        // Points the references that this copy took from its original at the copies made with it.
        internal void PointAt(Dictionary<object, object> copies)
        {
            for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object original && copies.TryGetValue(original, out object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent = value;
                value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // No rotation or scale enters here, unlike Unity: the world position is just the
            // parent's position plus the local offset.
            get { return _parent == null ? local : _parent.position + local; }
            set { local = _parent == null ? value : value - _parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            local += translation;
        }
    }
}
