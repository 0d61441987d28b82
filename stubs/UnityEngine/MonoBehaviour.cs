// Stand-in for the Unity engine: MonoBehaviour (life cycle state, coroutines)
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
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal bool m_artFilled;

        public bool useGUILayout { get; set; }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive GameObject and logs an error; this
        /// stub has no such check, so it registers the routine and runs its first step anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = this;
            co.m_stack.Push(routine);
            m_coroutines.Add(co);
            EngineLoop.StepCoroutine(co);
            return co;
        }
    }
}
