// Stand-in for the Unity engine: Component and Behaviour (the base of everything attached to a GameObject).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go == null ? null : m_go.transform; } }
        public override string name
        {
            get { return m_go == null ? base.name : m_go.name; }
            set { if (m_go != null) m_go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }

        public Rigidbody rigidbody { get { return m_go.rigidbody; } }
        public Animation animation { get { return m_go.animation; } }
        public Collider collider { get { return m_go.collider; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public GUIText guiText { get { return m_go.guiText; } }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }
    }
}
