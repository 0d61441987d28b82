// Stand-in for the Unity engine: GameObject (name, tag, layer, active state, components, Find by name or tag,
// SendMessage by reflection, the Unity 4 component shortcuts).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every non-template object in one static list and gives each a Transform as its first
    /// component. Component, message and find queries walk that list or the Transform children.
    /// Activation changes and added components are reported to EngineLoop.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        internal bool m_template;
        Transform m_transform;

        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored here, unlike Unity, which refuses a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer;

        /// <summary>Every live scene object (prefab templates excluded).</summary>
        public static IEnumerable<GameObject> StandInAll
        {
            get { return s_all.ToArray(); }
        }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_template = EngineLoop.s_buildingTemplate > 0;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_components.Add(m_transform);
            if (!m_template) s_all.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_go.m_activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            if (before != activeInHierarchy && !m_template) EngineLoop.ActivationChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_go = this;
            m_components.Add(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && HasTypeName(c.GetType(), type)) return c;
            return null;
        }
        static bool HasTypeName(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }
        public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
        public Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in m_transform.m_children.ToArray())
            {
                c = ch.m_go.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            Collect(this, type, includeInactive, l);
            return l.ToArray();
        }
        static void Collect(GameObject go, Type type, bool inactive, List<Component> l)
        {
            if (!inactive && !go.m_activeSelf) return;
            l.AddRange(go.GetComponents(type));
            foreach (Transform ch in go.m_transform.m_children.ToArray()) Collect(ch.m_go, type, inactive, l);
        }

        // Unity 4 shortcuts.
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour)) continue;
                if (EngineLoop.InvokeMessage(c, methodName, value, true)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in s_all)
                if (!go.m_destroyed && go.name == name && go.activeInHierarchy) return go;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string rootName = i < 0 ? path : path.Substring(0, i);
                foreach (GameObject go in s_all)
                {
                    if (go.m_destroyed || go.transform.m_parent != null || go.name != rootName) continue;
                    Transform t = i < 0 ? go.transform : go.transform.Find(path.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null here, and FindGameObjectsWithTag gives an empty
        /// array, unlike Unity, which throws in both cases.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in s_all)
                if (!go.m_destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in s_all)
                if (!go.m_destroyed && go.tag == tag && go.activeInHierarchy) l.Add(go);
            return l.ToArray();
        }
    }
}
