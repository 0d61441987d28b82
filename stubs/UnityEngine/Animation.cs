// Stand-in for the Unity engine: legacy Animation. No poses are computed; each state keeps Unity's time, speed, wrap
// mode and playing flag, advanced once a frame, so scripts that wait for a clip to end see it end. A clip the
// prefab does not list (Animation.clips=a,b) is a blank placeholder of 1 s made on first use. A clip file under
// Resources (name.anim) gives a clip its length, wrap mode and animation events, sent as messages when reached.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationPlayMode { Stop = 0, Queue = 1, Mix = 2 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        // Animation events (time, method[, string argument]), read from a clip file under Resources/.
        internal readonly List<string[]> m_events = new List<string[]>();

        // A clip file is plain text, one setting a line: "length 1.2", "wrap Loop", "event 0.3 Method [argument]".
        internal static AnimationClip StandInParse(string name, string text)
        {
            AnimationClip c = new AnimationClip();
            c.name = name;
            foreach (string raw in text.Split('\n'))
            {
                string[] p = raw.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length < 2) continue;
                if (p[0] == "length") c.length = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
                else if (p[0] == "wrap") c.wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), p[1]);
                else if (p[0] == "event" && p.Length > 2) c.m_events.Add(new[] { p[1], p[2], p.Length > 3 ? p[3] : null });
            }
            return c;
        }
    }

    public class AnimationState
    {
        internal Animation m_owner;
        internal bool m_enabled;
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float weight = 1f;
        public int layer;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 1f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        public void AddMixingTransform(Transform mix) { }
        public void RemoveMixingTransform(Transform mix) { }

        internal WrapMode Wrap
        {
            get
            {
                if (wrapMode != WrapMode.Default) return wrapMode;
                if (m_owner != null && m_owner.wrapMode != WrapMode.Default) return m_owner.wrapMode;
                return clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once;
            }
        }

        internal void Stop() { m_enabled = false; time = 0f; }

        void FireEvents(float prev, float now)
        {
            float len = length;
            bool loops = Wrap == WrapMode.Loop || Wrap == WrapMode.PingPong;
            foreach (string[] e in clip.m_events.ToArray())
            {
                float at = float.Parse(e[0], System.Globalization.CultureInfo.InvariantCulture);
                int first = loops && len > 0f ? (int)Mathf.Floor(prev / len) : 0, last = loops && len > 0f ? (int)Mathf.Floor(now / len) : 0;
                for (int n = first; n <= last; n++)
                {
                    float t = at + n * len;
                    if ((t > prev || (prev == 0f && t == 0f)) && t <= now && m_enabled && m_owner.m_go != null)
                        m_owner.gameObject.SendMessage(e[1], e[2], SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal void Step(float dt)
        {
            if (!m_enabled) return;
            float prev = time;
            time += dt * speed;
            if (clip != null && clip.m_events.Count > 0) FireEvents(prev, time);
            if (!m_enabled) return;
            WrapMode w = Wrap;
            if (w == WrapMode.ClampForever) time = Mathf.Clamp(time, 0f, length);
            else if (w == WrapMode.Once && (time >= length || time < 0f)) Stop();
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public AnimationClip[] clips;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        [NonSerialized] List<AnimationState> m_states;
        [NonSerialized] bool m_autoPlayed;

        List<AnimationState> States
        {
            get
            {
                if (m_states != null) return m_states;
                m_states = new List<AnimationState>();
                if (clip != null) AddState(clip, clip.name);
                if (clips != null)
                    foreach (AnimationClip c in clips)
                        if (c != null && Find(c.name) == null) AddState(c, c.name);
                return m_states;
            }
        }

        AnimationState Find(string n)
        {
            foreach (AnimationState s in m_states) if (s.name == n) return s;
            return null;
        }

        AnimationState AddState(AnimationClip c, string n)
        {
            AnimationState s = new AnimationState();
            s.m_owner = this; s.clip = c; s.name = n;
            m_states.Add(s);
            return s;
        }

        /// <summary>The named state; one the prefab does not list is made as a blank 1 s clip.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                List<AnimationState> l = States;
                AnimationState s = Find(name);
                if (s != null) return s;
                AnimationClip c = new AnimationClip();
                c.name = name;
                return AddState(c, name);
            }
        }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in States) if (s.name == name) return s.m_enabled;
            return false;
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, AnimationPlayMode mode) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = this[animation];
            if (target == null) return false;
            m_autoPlayed = true;
            foreach (AnimationState s in States)
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) s.Stop();
            target.m_enabled = true;
            target.weight = 1f;
            return true;
        }

        // Cross fading is immediate: the target plays at once and the others stop.
        public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }

        public void Stop() { foreach (AnimationState s in States) s.Stop(); }
        public void Stop(string name) { AnimationState s = this[name]; s.Stop(); }

        internal void Step(float dt)
        {
            if (!m_autoPlayed)
            {
                m_autoPlayed = true;
                if (playAutomatically && clip != null) Play(clip.name);
            }
            foreach (AnimationState s in States.ToArray()) s.Step(dt);
        }

        /// <summary>Advances the playing states of every enabled Animation in an active object by Time.deltaTime.</summary>
        public static void StandInStep()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in GameObject.StandInAll)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Animation a in go.GetComponents<Animation>())
                    if (a.enabled) a.Step(dt);
            }
        }
    }
}
