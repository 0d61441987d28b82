// Stand-in for the Unity engine: UnityEngine.Object, with Unity's "fake null" for destroyed objects,
// Instantiate (clones a GameObject with its children and components), Destroy at the end of the frame,
// DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        internal bool m_destroyed;
        internal readonly int m_id = s_nextId++;
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static bool StandInIsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !StandInIsAlive(a), bn = !StandInIsAlive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return StandInIsAlive(o); }
        public override bool Equals(object o) { Object x = o as Object; return (o == null || x != null) && this == x; }
        public override int GetHashCode() { return m_id; }
        /// <summary>
        /// Uses the short type name, as in "Player (Camera)", whereas Unity writes the full name
        /// with its namespace, as in "Player (UnityEngine.Camera)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!StandInIsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            Component comp = original as Component;
            if (comp != null) src = comp.gameObject;
            if (src == null)
            {
                // This is a shallow MemberwiseClone, so the copy shares lists and arrays with the
                // original, unlike Unity, which copies such an object through serialization.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = EngineLoop.CloneHierarchy(src, pos, rot);
            if (comp != null) return clone.GetComponent(comp.GetType());
            return clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!StandInIsAlive(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null && obj is Component) go = ((Component)obj).gameObject;
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.StandInAll)
            {
                if (!go.activeInHierarchy) continue;
                // For typeof(Object), GameObject matches here and components are skipped, whereas
                // Unity also returns components.
                if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
