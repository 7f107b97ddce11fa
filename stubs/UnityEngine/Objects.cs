// Stand-in for Unity's engine, written for this project: objects, components and their copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality is not overridden, so a destroyed object does not compare equal to null here as it
    /// does in Unity.
    /// </summary>
    public class Object
    {
        internal virtual GameObject Owner => (GameObject)this;

        /// <summary>
        /// Copies the object that holds original, with all its components, into the running scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original.Owner;
            GameObject copy = source.Copy();
            return (T)(original is Component c ? copy.components[source.components.IndexOf(c)] : (Object)copy);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            copy.Owner.transform.SetPositionAndRotation(position, rotation);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Host.destroyed.Add(obj);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override GameObject Owner => gameObject;

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = gameObject.GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// MemberwiseClone copies every field, private unserialized ones too, and the copies share
        /// lists and arrays. Unity's Instantiate copies serialized fields and gives the copy lists
        /// of its own.
        /// </summary>
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 up => rotation * Vector3.up;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Created in the running scene, as Unity does.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// No OnEnable or OnDisable is called, unlike in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity calls Awake on a new script at once, but this stub never calls Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        /// <summary>
        /// A field of a copied component that pointed at this object or one of its components points
        /// at the copy's own, as Unity does for prefabs.
        /// </summary>
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            copy.components.AddRange(components.Select(c => c.Clone()));
            foreach (Component clone in copy.components)
            {
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                for (Type type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value == this)
                        {
                            field.SetValue(clone, copy);
                        }
                        else if (value is Component component && component.gameObject == this)
                        {
                            field.SetValue(clone, copy.components[components.IndexOf(component)]);
                        }
                    }
                }
            }
            return copy;
        }
    }
}
