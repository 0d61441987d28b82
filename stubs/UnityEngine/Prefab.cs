// Stand-in for the Unity engine: the plain-text prefab files under Resources/ (one line an object, two spaces of
// indent a level, "name: Component ... tag=T layer=N inactive Component.member=value"), the copying of serialized
// fields for Instantiate, and the blank placeholders that stand for the editor's art in null art fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Load(string path, string file)
        {
            string[] lines = File.ReadAllLines(file);
            List<KeyValuePair<GameObject, string>> assigns = new List<KeyValuePair<GameObject, string>>();
            List<Transform> stack = new List<Transform>();
            GameObject root = null;
            EngineLoop.s_buildingTemplate++;
            try
            {
                foreach (string raw in lines)
                {
                    if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                    int indent = 0;
                    while (indent < raw.Length && raw[indent] == ' ') indent++;
                    int depth = indent / 2;
                    string line = raw.Substring(indent);
                    int colon = line.IndexOf(": ");
                    string name = colon < 0 ? line.TrimEnd().TrimEnd(':') : line.Substring(0, colon);
                    string rest = colon < 0 ? "" : line.Substring(colon + 2);
                    GameObject go = new GameObject(root == null ? Path.GetFileNameWithoutExtension(file) : name);
                    if (root == null) root = go;
                    else
                    {
                        while (stack.Count > depth) stack.RemoveAt(stack.Count - 1);
                        Transform parent = stack[stack.Count - 1];
                        go.transform.m_parent = parent;
                        parent.m_children.Add(go.transform);
                    }
                    while (stack.Count > depth) stack.RemoveAt(stack.Count - 1);
                    stack.Add(go.transform);
                    foreach (string tok in Tokens(rest))
                    {
                        if (tok == "inactive") go.m_activeSelf = false;
                        else if (tok.StartsWith("tag=")) go.tag = tok.Substring(4);
                        else if (tok.StartsWith("layer=")) go.layer = int.Parse(tok.Substring(6), CultureInfo.InvariantCulture);
                        else if (tok.Contains("=")) assigns.Add(new KeyValuePair<GameObject, string>(go, tok));
                        else
                        {
                            Type t = EngineLoop.FindType(tok);
                            if (t == null) Debug.LogError("Prefab " + path + ": no component " + tok);
                            else if (go.GetComponent(t) == null || t != typeof(Transform)) go.AddComponent(t);
                        }
                    }
                }
                if (root == null) root = new GameObject(Path.GetFileNameWithoutExtension(file));
                foreach (KeyValuePair<GameObject, string> a in assigns) Assign(path, root, a.Key, a.Value);
                foreach (Component c in root.GetComponentsInChildren(typeof(MonoBehaviour), true)) FillArt((MonoBehaviour)c);
            }
            finally { EngineLoop.s_buildingTemplate--; }
            return root;
        }

        // Splits on spaces, keeps "quoted values", and joins a word that is neither a component, a keyword nor an
        // assignment to the value before it (so paths and names may hold spaces).
        static List<string> Tokens(string rest)
        {
            List<string> raw = new List<string>();
            int i = 0;
            while (i < rest.Length)
            {
                while (i < rest.Length && rest[i] == ' ') i++;
                if (i >= rest.Length) break;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                bool quoted = false;
                while (i < rest.Length && (quoted || rest[i] != ' '))
                {
                    if (rest[i] == '"') quoted = !quoted; else sb.Append(rest[i]);
                    i++;
                }
                raw.Add(sb.ToString());
            }
            List<string> toks = new List<string>();
            foreach (string w in raw)
            {
                bool keyword = w == "inactive" || w.Contains("=") || EngineLoop.FindType(w) != null;
                if (!keyword && toks.Count > 0 && toks[toks.Count - 1].Contains("=")) toks[toks.Count - 1] += " " + w;
                else toks.Add(w);
            }
            return toks;
        }

        static void Assign(string path, GameObject root, GameObject go, string tok)
        {
            int eq = tok.IndexOf('=');
            string lhs = tok.Substring(0, eq), value = tok.Substring(eq + 1);
            int dot = lhs.IndexOf('.');
            if (dot < 0) { Debug.LogError("Prefab " + path + ": bad assignment " + tok); return; }
            string compName = lhs.Substring(0, dot), member = lhs.Substring(dot + 1);
            Component c = go.GetComponent(compName);
            if (c == null)
            {
                Type t = EngineLoop.FindType(compName);
                if (t == null) { Debug.LogError("Prefab " + path + ": no component " + compName); return; }
                c = go.AddComponent(t);
            }
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Inst);
                if (f != null) { f.SetValue(c, Convert(value, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(member, Inst);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType, root), null); return; }
            }
            Debug.LogError("Prefab " + path + ": " + compName + " has no member " + member);
        }

        static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        static object Convert(string v, Type t, GameObject root)
        {
            if (t == typeof(string)) return v;
            if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
            if (t == typeof(float)) return F(v);
            if (t == typeof(double)) return double.Parse(v, CultureInfo.InvariantCulture);
            if (t == typeof(bool)) return v == "true" || v == "1" || v == "yes";
            if (t.IsEnum) return Enum.Parse(t, v);
            string[] p = v.Split(',');
            if (t == typeof(Vector3)) return new Vector3(F(p[0]), F(p[1]), p.Length > 2 ? F(p[2]) : 0f);
            if (t == typeof(Vector2)) return new Vector2(F(p[0]), F(p[1]));
            if (t == typeof(Color)) return new Color(F(p[0]), F(p[1]), F(p[2]), p.Length > 3 ? F(p[3]) : 1f);
            if (t == typeof(Rect)) return new Rect(F(p[0]), F(p[1]), F(p[2]), F(p[3]));
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array arr = Array.CreateInstance(et, p.Length);
                for (int i = 0; i < p.Length; i++) arr.SetValue(Convert(p[i].Trim(), et, root), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (string e in p) list.Add(Convert(e.Trim(), t.GetGenericArguments()[0], root));
                return list;
            }
            if (typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go;
                if (v == ".") go = root;
                else if (v.StartsWith("./"))
                {
                    Transform tr = root.transform.Find(v.Substring(2));
                    go = tr == null ? null : tr.gameObject;
                }
                else go = Resources.Load(v) as GameObject;
                if (go == null) { Debug.LogError("Prefab: no object " + v); return null; }
                if (t == typeof(GameObject)) return go;
                return go.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
            Debug.LogError("Prefab: can't set a " + t.Name + " from " + v);
            return null;
        }

        // ---- serialized fields ----
        static IEnumerable<FieldInfo> Fields(Type type, bool all)
        {
            Type stop = typeof(Component).Assembly == type.Assembly ? typeof(Component) : typeof(MonoBehaviour);
            for (Type t = type; t != null && t != stop && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst))
                {
                    if (f.IsLiteral || f.IsInitOnly && !all || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
            bool engine = src.GetType().Assembly == typeof(Component).Assembly;
            foreach (FieldInfo f in Fields(src.GetType(), engine))
            {
                if (f.IsInitOnly) continue;
                object v = f.GetValue(src);
                object nv;
                if (CopyValue(v, f.FieldType, map, engine, out nv)) f.SetValue(dst, nv);
            }
        }

        static bool CopyValue(object v, Type t, Dictionary<Object, Object> map, bool engine, out object result)
        {
            result = v;
            if (v == null) return true;
            Object o = v as Object;
            if (o != null) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            Type vt = v.GetType();
            if (vt.IsValueType || v is string) return true;
            // Multidimensional arrays are cloned into the copy here, while Unity does not
            // serialize them, so in Unity the clone's field keeps its own initial value.
            if (vt.IsArray && vt.GetArrayRank() > 1) { result = ((Array)v).Clone(); return true; }
            if (vt.IsArray)
            {
                Array a = (Array)v, na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    CopyValue(a.GetValue(i), vt.GetElementType(), map, engine, out e);
                    na.SetValue(e, i);
                }
                result = na; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, nl = (IList)Activator.CreateInstance(vt);
                foreach (object e in l) { object ne; CopyValue(e, null, map, engine, out ne); nl.Add(ne); }
                result = nl; return true;
            }
            if (vt == typeof(GUIStyle)) { result = new GUIStyle((GUIStyle)v); return true; }
            if (!engine && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly)
            {
                // MemberwiseClone is shallow, so the copied object still shares its inner lists,
                // arrays and nested objects with the source, while Unity's serialization copy
                // gives the clone its own nested values.
                result = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                return true;
            }
            return false;
        }

        static readonly Type[] ArtTypes = { typeof(Texture), typeof(Texture2D), typeof(Material), typeof(AudioClip), typeof(Font), typeof(GUISkin) };

        static bool Serializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(GUIStyle)
                || (t.IsValueType && t.Assembly == typeof(Component).Assembly)
                || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        /// <summary>Fills a script's null art fields with blank placeholders and, as Unity's deserialization does,
        /// gives null serialized strings, arrays and lists an empty value.</summary>
        internal static void FillArt(MonoBehaviour mb)
        {
            mb.m_artFilled = true;
            // A null field whose type is a custom [Serializable] class stays null in this stub,
            // whereas Unity's deserialization always creates an instance for such a field.
            foreach (FieldInfo f in Fields(mb.GetType(), false))
            {
                if (f.IsInitOnly) continue;
                Type t = f.FieldType;
                object v = f.GetValue(mb);
                string label = mb.GetType().Name + "." + f.Name;
                if (Array.IndexOf(ArtTypes, t) >= 0 || t == typeof(GUIStyle))
                {
                    if (v == null) f.SetValue(mb, Art(t, label));
                }
                else if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
                {
                    Type et = t.GetElementType();
                    if (v == null) f.SetValue(mb, Array.CreateInstance(et, 0));
                    else if (Array.IndexOf(ArtTypes, et) >= 0 || et == typeof(GUIStyle))
                    {
                        Array a = (Array)v;
                        for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Art(et, label + "[" + i + "]"), i);
                    }
                }
                else if (t == typeof(string) && v == null) f.SetValue(mb, "");
                else if (v == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
                    && Serializable(t.GetGenericArguments()[0])) f.SetValue(mb, Activator.CreateInstance(t));
            }
        }

        static object Art(Type t, string label)
        {
            if (t == typeof(GUIStyle)) return new GUIStyle();
            return Resources.StandInPlaceholder(t, label);
        }
    }
}
