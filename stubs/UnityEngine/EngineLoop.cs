// Stand-in for the Unity engine: the player loop. Life cycle (Awake/OnEnable, Start, FixedUpdate, Update, coroutines,
// LateUpdate, OnGUI, Destroy at the end of the frame, OnDestroy), scene switching through the player's
// scene table, cloning of GameObjects for Instantiate, and reflection dispatch of Unity messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static int s_buildingTemplate;
        static int s_deferAwake;
        static readonly List<Component> s_pendingAwake = new List<Component>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static int s_pendingScene = -1;
        static AsyncOperation s_pendingOp;
        static float s_fixedAccumulator;
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>The player's scene table: builds the root objects of a scene index.</summary>
        public static Action<int> SceneBuilder;
        /// <summary>Exceptions thrown by scripts, as Unity logs them (the loop goes on).</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool InFixedUpdate { get; private set; }

        // ---- scenes ----
        public static void LoadSceneNow(int index)
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
                if (!go.m_destroyed && go.transform.m_parent == null && !go.m_keepOnLoad) DestroyNow(go);
            s_destroyQueue.RemoveAll(p => !Object.StandInIsAlive(p.Key));
            Application.s_loadedLevel = index;
            s_deferAwake++;
            try
            {
                if (SceneBuilder != null) SceneBuilder(index);
                else Debug.Log("No scene table: scene " + index + " is empty");
            }
            catch (Exception e) { LogException(e); }
            finally { s_deferAwake--; }
            FlushAwake();
        }
        internal static AsyncOperation RequestScene(int index)
        {
            s_pendingScene = index;
            s_pendingOp = new AsyncOperation();
            return s_pendingOp;
        }

        // ---- frame ----
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        public static void RunFrame()
        {
            Time.BeginFrame();
            s_fixedAccumulator += Time.deltaTime;
            Input.StandInBeginFrame();
            RunStarts();
            int steps = 0;
            // At most three fixed steps run per frame, and the check at the end of the loop then
            // throws away any leftover time. Unity instead bounds catch-up by
            // Time.maximumDeltaTime rather than by a step count.
            while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && steps < 3)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                steps++;
                InFixedUpdate = true;
                float dt = Time.s_deltaTime;
                Time.s_deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.StandInStep();
                ResumeCoroutines(typeof(WaitForFixedUpdate));
                Time.s_deltaTime = dt;
                InFixedUpdate = false;
                RunStarts();
            }
            if (steps == 3) s_fixedAccumulator = 0f;
            Broadcast("Update");
            ResumeCoroutines(null);
            Animation.StandInStep();
            RunStarts();
            Broadcast("LateUpdate");
            GUI.StandInBeginFrame();
            // OnGUI is called once per frame for each started script, after LateUpdate, with the
            // GUI state reset before each call. Unity calls OnGUI several times a frame, once for
            // layout, once for repaint and once per input event.
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (Runs(b) && b.m_started && FindMethod(b.GetType(), "OnGUI") != null)
                {
                    GUI.StandInBeginOnGUI();
                    CallMessage(b, "OnGUI");
                }
            GUI.StandInEndFrame();
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            ProcessDestroyQueue();
            // Any pending scene is built synchronously at the end of the frame that asked for it,
            // and its AsyncOperation is marked done right away. Unity's asynchronous loads can
            // instead run in the background across frames.
            if (s_pendingScene >= 0)
            {
                int scene = s_pendingScene; AsyncOperation op = s_pendingOp;
                s_pendingScene = -1; s_pendingOp = null;
                LoadSceneNow(scene);
                if (op != null) op.m_done = true;
            }
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.m_destroyed && b.m_awoken && b.m_enabled && b.m_go != null && !b.m_go.m_destroyed && b.m_go.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (Runs(b) && b.m_started) CallMessage(b, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in s_behaviours.ToArray())
                {
                    if (!Runs(b) || b.m_started) continue;
                    b.m_started = true; any = true;
                    object r = CallMessage(b, "Start");
                    if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
                }
                if (!any) return;
            }
        }

        // ---- coroutines ----
        internal static void StepCoroutine(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.m_done = true; break; }
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
                co.m_wait = y;
                co.m_resumeFrame = Time.frameCount + 1;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) co.m_resumeAt = Time.time + ws.m_seconds;
                return;
            }
            co.m_owner.m_coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, Type phase)
        {
            object w = co.m_wait;
            if (phase != null) return w != null && w.GetType() == phase;
            if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= co.m_resumeAt;
            if (w is Coroutine) return ((Coroutine)w).m_done;
            if (w != null)
            {
                PropertyInfo p = w.GetType().GetProperty("isDone");
                if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(w, null);
            }
            return Time.frameCount >= co.m_resumeFrame;
        }

        static void ResumeCoroutines(Type phase)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_coroutines.Count == 0) continue;
                if (b.m_destroyed || b.m_go == null || !b.m_go.activeInHierarchy) { b.m_coroutines.Clear(); continue; }
                foreach (Coroutine co in b.m_coroutines.ToArray())
                {
                    if (co.m_done) { b.m_coroutines.Remove(co); continue; }
                    if (Ready(co, phase)) StepCoroutine(co);
                }
            }
        }

        // ---- components and activation ----
        internal static void ComponentAdded(Component c)
        {
            if (c.m_go.m_template) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_behaviours.Add(mb);
            if (s_deferAwake > 0) { s_pendingAwake.Add(mb); return; }
            if (c.m_go.activeInHierarchy) Awake(mb);
        }

        static void FlushAwake()
        {
            if (s_deferAwake > 0) return;
            Component[] list = s_pendingAwake.ToArray();
            s_pendingAwake.Clear();
            foreach (Component c in list)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed || mb.m_awoken) continue;
                if (!mb.m_artFilled) Prefab.FillArt(mb);
                if (mb.m_go.activeInHierarchy) Awake(mb);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.m_awoken = true;
            CallMessage(mb, "Awake");
            if (mb.m_enabled && !mb.m_destroyed && mb.m_go.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.GetComponentsInChildren(typeof(MonoBehaviour), true))
                if (c.m_go.activeInHierarchy == nowActive) list.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in list)
            {
                if (nowActive)
                {
                    if (!mb.m_awoken) Awake(mb);
                    else if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; CallMessage(mb, "OnEnable"); }
                }
                else
                {
                    mb.m_coroutines.Clear();
                    if (mb.m_onEnabled) { mb.m_onEnabled = false; CallMessage(mb, "OnDisable"); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.m_awoken || mb.m_destroyed || !mb.m_go.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; CallMessage(mb, "OnEnable"); }
            else if (!mb.m_enabled && mb.m_onEnabled) { mb.m_onEnabled = false; CallMessage(mb, "OnDisable"); }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        static void ProcessDestroyQueue()
        {
            if (s_destroyQueue.Count == 0) return;
            KeyValuePair<Object, float>[] due = s_destroyQueue.FindAll(p => p.Value <= Time.time + 1e-5f).ToArray();
            s_destroyQueue.RemoveAll(p => p.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> p in due) if (Object.StandInIsAlive(p.Key)) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform ch in go.transform.m_children.ToArray()) DestroyNow(ch.m_go);
                foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
                go.m_destroyed = true;
                GameObject.s_all.RemoveAll(x => ReferenceEquals(x, go));
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.RemoveAll(x => ReferenceEquals(x, go.transform));
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.m_go); return; }
                DestroyComponent(comp);
                comp.m_go.m_components.RemoveAll(x => ReferenceEquals(x, comp));
                return;
            }
            o.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_awoken)
            {
                if (mb.m_onEnabled) { mb.m_onEnabled = false; CallMessage(mb, "OnDisable"); }
                CallMessage(mb, "OnDestroy");
            }
            if (mb != null) { mb.m_coroutines.Clear(); }
            c.m_destroyed = true;
        }

        // ---- cloning (Instantiate) ----
        internal static GameObject CloneHierarchy(GameObject src, Vector3? pos, Quaternion? rot)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            s_deferAwake++;
            GameObject clone;
            try
            {
                clone = CloneGo(src, null, map, pairs);
                clone.name = src.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs) Prefab.CopyFields(p.Key, p.Value, map);
                if (src.transform.m_parent != null && !src.m_template) clone.transform.SetParent(src.transform.m_parent, false);
                if (pos.HasValue) clone.transform.position = pos.Value;
                if (rot.HasValue) clone.transform.rotation = rot.Value;
            }
            finally { s_deferAwake--; }
            FlushAwake();
            return clone;
        }

        static GameObject CloneGo(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.m_activeSelf = src.m_activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            Transform t = go.transform;
            t.m_localPosition = src.transform.m_localPosition;
            t.m_localRotation = src.transform.m_localRotation;
            t.m_localScale = src.transform.m_localScale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                nc.m_go = go;
                go.m_components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform ch in src.transform.m_children) CloneGo(ch.m_go, t, map, pairs);
            foreach (Component nc in go.m_components) if (!(nc is Transform)) ComponentAdded(nc);
            return go;
        }

        // ---- reflection dispatch ----
        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) break;
                t = null;
            }
            s_types[name] = t;
            return t;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0)) m = mi;
                if (m != null) break;
            }
            s_methods[key] = m;
            return m;
        }

        static object CallMessage(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return null;
            return Call(b, m, null);
        }

        internal static bool InvokeMessage(Component c, string name, object value, bool catchErrors)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            object r = Call(c, m, value);
            if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            return true;
        }

        static object Call(Component c, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value == null) args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (pt.IsInstanceOfType(value)) args[0] = value;
                else
                {
                    try { args[0] = Convert.ChangeType(value, pt); }
                    catch (Exception) { args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
                }
            }
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return null;
        }

        public static void LogException(Exception e)
        {
            string where = "";
            if (e.StackTrace != null)
                foreach (string line in e.StackTrace.Split('\n'))
                {
                    string l = line.Trim();
                    if (l.Length > 0 && !l.Contains("System.Reflection") && !l.Contains("UnityEngine.EngineLoop")) { where = " " + l; break; }
                }
            string msg = e.GetType().Name + ": " + e.Message + where;
            Errors.Add(msg);
            Console.WriteLine("Exception: " + msg);
        }
    }
}
