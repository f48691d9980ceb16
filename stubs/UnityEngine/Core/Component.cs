// Stand-in for the game engine (UnityEngine): Component and Behaviour.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool awoken, onState;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public bool CompareTag(string t) { return m_gameObject.tag == t; }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            // On a destroyed behaviour this sets the flag silently, where Unity throws a
            // MissingReferenceException.
            set { if (m_enabled == value) return; m_enabled = value; if (!destroyed) Engine.Sync(m_gameObject); }
        }
    }
}
