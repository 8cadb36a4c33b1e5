// A stand-in for the Unity engine, not the engine: objects, components and the hierarchy, with
// only what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns.
    /// </summary>
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Copy(original, null);
            Transform root = (copy as GameObject)?.transform ?? (copy as Component).transform;
            root.position = position;
            root.rotation = rotation;
            return copy;
        }

        // Copies the original's whole object with its children and components. References inside
        // the copied hierarchy are pointed at the copies; the others stay.
        static T Copy<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            source.Copy(parent, map).name += "(Clone)";
            foreach (Component component in map.Values.OfType<MonoBehaviour>())
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                }
            }
            return (T)map[original];
        }

        // Removed at the end of the frame in which t seconds have passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.doomed.Add((obj, Time.time + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them when a component is
            // added to an active object; the component's Start runs in the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Skip(1))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            // This is a shallow copy, so arrays and lists stay shared with the original, while
            // Unity's Instantiate copies serialized ones.
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// Position and parent. Rotations are kept but not applied: every object of the game stays
    /// upright, so a local move is a world move.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            // Writes straight to standard output, whereas Unity sends print through Debug.Log.
            Console.WriteLine(message);
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.started = false;
            return clone;
        }

        // Calls a message such as Update by name, private or not, as the engine does. What it
        // throws is logged and the frame goes on.
        internal void Call(string message, params object[] args)
        {
            try
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
