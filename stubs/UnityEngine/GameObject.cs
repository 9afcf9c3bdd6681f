// Stand-in for UnityEngine.GameObject: active flags, tag, layer, components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal bool m_ActiveSelf = true;
        Transform m_Transform;

        /// <summary>
        /// Any string can be assigned as a tag here, while Unity throws a UnityException for a tag
        /// that is not defined.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// This stub accepts any layer number, while Unity logs an error and keeps the old layer
        /// for one outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, typeof(Transform)) { }

        /// <summary>Listing typeof(RectTransform) makes the transform a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            Loop.gameObjects.Add(this);
            m_Transform = (Transform)Attach(transformType);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf)
                        return false;
                return !m_Destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            Loop.Refresh(this);
        }

        /// <summary>Creates a component without sending messages.</summary>
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            Loop.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Loop.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Loop.Send(this, methodName, value != null, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Broadcast(methodName, false, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Broadcast(methodName, parameter != null, parameter, options);
        }

        void Broadcast(string methodName, bool hasArg, object arg, SendMessageOptions options)
        {
            bool received = false;
            List<GameObject> all = new List<GameObject>();
            transform.CollectHierarchy(all);
            foreach (GameObject go in all)
                if (go.activeInHierarchy)
                    received |= Loop.Send(go, methodName, hasArg, arg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A name containing a slash is compared whole here, while Unity reads it as a path down
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Loop.gameObjects)
                if (!go.m_Destroyed && go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException; FindGameObjectsWithTag below likewise returns an empty array.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Loop.gameObjects)
                if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Loop.gameObjects)
                if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy)
                    found.Add(go);
            return found.ToArray();
        }

        internal void DestroyNow()
        {
            if (m_Destroyed)
                return;
            List<GameObject> all = new List<GameObject>();
            transform.CollectHierarchy(all);
            foreach (GameObject go in all)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b)
                        Loop.Disable(b);
            foreach (GameObject go in all)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.awoken)
                        Loop.Call(b, "OnDestroy");
            transform.DetachFromParent();
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                    c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
        }
    }
}
