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
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public bool CompareTag(string t) { return m_go.tag == t; }

        public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
        public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return m_go.GetComponentsInChildren(type); }

        public Rigidbody rigidbody { get { return m_go.rigidbody; } }
        public Animation animation { get { return m_go.animation; } }
        public Collider collider { get { return m_go.collider; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public Camera camera { get { return m_go.camera; } }
        public Light light { get { return m_go.light; } }
        public AudioSource audio { get { return m_go.audio; } }
        public GUIText guiText { get { return m_go.guiText; } }
        public ParticleSystem particleSystem { get { return m_go.particleSystem; } }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { m_go.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_go.BroadcastMessage(methodName, options); }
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
        public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy; } }
    }
}
