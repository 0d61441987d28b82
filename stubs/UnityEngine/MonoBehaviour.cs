// Stand-in for the Unity engine: MonoBehaviour (life cycle state, coroutines, Invoke/InvokeRepeating/CancelInvoke)
// and the yield instructions the coroutine runner understands.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_resumeAt;
        internal int m_resumeFrame;
        internal bool m_done;
        internal IEnumerator m_root;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; }
        public int priority { get; set; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> m_invokes = new List<InvokeEntry>();
        internal bool m_artFilled;

        internal class InvokeEntry { public string method; public float at; public float rate; }

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = this;
            co.m_root = routine;
            co.m_stack.Push(routine);
            m_coroutines.Add(co);
            EngineLoop.StepCoroutine(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = EngineLoop.CallMethod(this, methodName, value);
            return r is IEnumerator ? StartCoroutine((IEnumerator)r) : null;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_coroutines) if (c.m_root == routine) c.m_done = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in m_coroutines) c.m_done = true; }

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, rate = -1f });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { m_invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_invokes.RemoveAll(e => e.method == methodName); }
        public bool IsInvoking(string methodName) { return m_invokes.Exists(e => e.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
