// Stand-in for the game engine's object model (UnityEngine): the engine can't be had here, so these
// plain classes keep a list of live game objects with their components and transform tree. The
// engine's own calls (Awake, Start, OnDestroy) are made by SendMessage, by whoever plays the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.CloneObject();
        }

        /// <summary>
        /// Destroys the object at once, calling OnDestroy and removing it from the live list,
        /// unlike Unity, which waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.DestroyObject();
        }

        internal virtual Object CloneObject()
        {
            return (Object)this.MemberwiseClone();
        }

        internal virtual void DestroyObject()
        {
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text
        {
            get;
            private set;
        }
    }

    public class GameObject : Object
    {
        private static List<GameObject> s_LiveObjects = new List<GameObject>();

        private List<Component> m_Components = new List<Component>();

        public string tag;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.Attach(new Transform());
            GameObject.s_LiveObjects.Add(this);
        }

        public Transform transform
        {
            get;
            private set;
        }

        /// <summary>
        /// Any tag string is accepted here, and no match gives null, unlike Unity, which throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return GameObject.s_LiveObjects.Find((GameObject gameObject) => gameObject.tag == tag);
        }

        /// <summary>
        /// No Awake is sent here, unlike Unity, which calls Awake on the new component at once when
        /// the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return this.Attach(new T());
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in this.m_Components)
            {
                if (component is T)
                {
                    return component as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name with no parameters, public or not, on each component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A message that no component receives is no error here, unlike Unity's SendMessage,
            // which logs an error by default.
            foreach (Component component in this.m_Components.ToArray())
            {
                component.Send(methodName);
            }
        }

        internal Component CloneComponent(Component component)
        {
            GameObject copy = (GameObject)this.CloneObject();
            return copy.m_Components[this.m_Components.IndexOf(component)];
        }

        internal void RemoveComponent(Component component)
        {
            this.m_Components.Remove(component);
        }

        /// <summary>
        /// A new live object with the same name, tag, layer, local transform, copies of the
        /// components and clones of the children.
        /// </summary>
        internal override Object CloneObject()
        {
            // The clone keeps the name unchanged, unlike Unity's Instantiate, which appends
            // (Clone).
            GameObject copy = new GameObject(this.name);
            copy.tag = this.tag;
            copy.layer = this.layer;
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.localRotation = this.transform.localRotation;
            copy.transform.localScale = this.transform.localScale;
            foreach (Component component in this.m_Components)
            {
                if (component != this.transform)
                {
                    copy.Attach((Component)component.CopyFields());
                }
            }
            foreach (Transform child in this.transform.children)
            {
                ((GameObject)child.gameObject.CloneObject()).transform.parent = copy.transform;
            }
            return copy;
        }

        internal override void DestroyObject()
        {
            foreach (Transform child in this.transform.children.ToArray())
            {
                child.gameObject.DestroyObject();
            }
            this.SendMessage("OnDestroy");
            this.transform.parent = null;
            GameObject.s_LiveObjects.Remove(this);
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            this.m_Components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject
        {
            get;
            internal set;
        }

        public Transform transform
        {
            get
            {
                return this.gameObject.transform;
            }
        }

        internal Object CopyFields()
        {
            return base.CloneObject();
        }

        /// <summary>
        /// A component is cloned with its whole game object.
        /// </summary>
        internal override Object CloneObject()
        {
            return this.gameObject.CloneComponent(this);
        }

        internal override void DestroyObject()
        {
            this.Send("OnDestroy");
            this.gameObject.RemoveComponent(this);
        }

        internal void Send(string methodName)
        {
            MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private Transform m_Parent;

        public List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;

        public Quaternion localRotation = Quaternion.identity;

        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get
            {
                return this.m_Parent;
            }
            // Local position, rotation and scale stay as they were here, unlike Unity, where
            // setting parent keeps the world position and changes the local values instead.
            set
            {
                if (this.m_Parent != null)
                {
                    this.m_Parent.children.Remove(this);
                }
                this.m_Parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }
    }
}
