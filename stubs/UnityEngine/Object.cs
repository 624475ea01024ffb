// Stand-in for the Unity engine's objects (UnityEngine.Object, GameObject, Component, MonoBehaviour): only what the game's scripts and the start use.
using System.Collections;
using System.Collections.Generic;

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

        // As in the engine, a destroyed object counts as null and as false.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.DestroyLater(obj, t);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Copy(parent);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object here starts with a RectTransform, which transform reads back as
            // components[0]; in Unity a new GameObject gets a plain Transform.
            Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        internal void Detach(Component component)
        {
            components.Remove(component);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Register(behaviour);
            }
            Engine.Wake(this);
        }

        // A deep copy: the components' fields, and the children, copied in order.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.active = active;
            Transform source = transform;
            copy.transform.localPosition = source.localPosition;
            copy.transform.localScale = source.localScale;
            copy.transform.eulerAngles = source.eulerAngles;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source).sizeDelta;
            copy.transform.SetParent(parent, false);
            for (int i = 1; i < components.Count; i++)
            {
                // Components are copied field by field, so a field that points into the original
                // hierarchy still points at the original, unlike Unity's Instantiate, which
                // redirects such references to the matching copies.
                copy.Attach(components[i].Clone());
            }
            foreach (Transform child in source)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            foreach (Transform child in transform)
            {
                child.gameObject.DestroyNow();
            }
            transform.SetParent(null, false);
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.Detach(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, which hands back a Coroutine that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }
}
