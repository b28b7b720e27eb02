// Stand-in for the Unity engine (Object, GameObject, Component, Transform, MonoBehaviour): not the
// engine, only the members that src/, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive => !destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive;
            bool bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Equals stays by reference, so a destroyed object does not equal null through Equals
        /// here, unlike in Unity; only == and != treat it as null.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Destroying a component does nothing in this stub, while Unity removes that component
            // from its object.
            if (obj is GameObject gameObject)
            {
                Engine.Destroy(gameObject);
            }
        }

        // A live clone: new components, with the public and [SerializeField] fields copied; a
        // reference to the original or one of its components points at the clone's counterpart.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.layer = original.layer;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                clone.Add(component.GetType());
            }
            for (int i = 0; i < original.components.Count; i++)
            {
                for (Type type = original.components[i].GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            object value = field.GetValue(original.components[i]);
                            if (ReferenceEquals(value, original))
                            {
                                value = clone;
                            }
                            else if (value is Component reference && ReferenceEquals(reference.gameObject, original))
                            {
                                value = reference is Transform ? clone.transform : clone.components[original.components.IndexOf(reference)];
                            }
                            field.SetValue(clone.components[i], value);
                        }
                    }
                }
            }
            clone.activeSelf = original.activeSelf;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        // Drawing stand-in: a change of what is shown is printed.
        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Debug.Log(name + (value ? " shown" : " hidden"));
            }
        }

        /// <summary>
        /// Unlike Unity, adding a component sends no Awake here; a behaviour first gets Start at
        /// the engine's next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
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

        // Active, live objects of the scene only.
        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs at once up to the first yield; the player loop goes on with it.
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }
}
