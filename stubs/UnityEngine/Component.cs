// Stand-in for UnityEngine.Component: the link to its GameObject and component lookups.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return transform.FindInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.FindAllInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal void DestroyNow()
        {
            if (m_Destroyed)
                return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed.");
                return;
            }
            if (this is Behaviour b)
            {
                Loop.Disable(b);
                if (b.awoken)
                    Loop.Call(b, "OnDestroy");
            }
            m_GameObject.components.Remove(this);
            m_Destroyed = true;
        }
    }
}
