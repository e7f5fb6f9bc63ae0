// Stand-in for UnityEngine.GameObject: a named object holding components, always with a Transform
// (a RectTransform instance, so UI casts work). Activation runs the behaviours' Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        private bool activeSelfValue = true;
        private string tagValue = "Untagged";

        // Prefab objects (and their children) are assets: no lifecycle, not found, not in a scene.
        internal bool isAsset;
        // The scene a root object belongs to (children use their root's).
        internal SceneRecord sceneRecord;

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            rectTransform = new RectTransform();
            Engine.RegisterGameObject(this);
            Engine.AttachComponent(this, rectTransform);
            if (components != null)
            {
                foreach (Type t in components)
                    AddComponent(t);
            }
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || destroyed)
                    return false;
                Transform parent = rectTransform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value)
                return;
            activeSelfValue = value;
            Engine.RefreshHierarchy(this);
        }

        // Used by the cloner: sets the flag without running anything.
        internal void SetActiveSilently(bool value)
        {
            activeSelfValue = value;
        }

        public string tag
        {
            get { return tagValue; }
            // Any string is taken as a tag here, and null or empty becomes "Untagged"; Unity
            // throws for a tag that is not defined in the project.
            set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            return tagValue == tag;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
                throw new ArgumentNullException(nameof(componentType));
            if (typeof(Transform).IsAssignableFrom(componentType))
                return rectTransform;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + componentType.Name + " is not a component type that can be added");
                return null;
            }
            Component c = Engine.CreateComponent(componentType);
            Engine.AttachComponent(this, c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                    list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Engine.Subtree(this))
            {
                if (!g.activeInHierarchy)
                    continue;
                T t = g.GetComponent<T>();
                if (t != null)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject g in Engine.Subtree(this))
            {
                if (!g.activeInHierarchy)
                    continue;
                list.AddRange(g.GetComponents<T>());
            }
            return list.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options);
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            return Engine.FindActiveByName(name);
        }
    }
}
