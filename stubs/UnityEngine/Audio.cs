// Stand-in for the Unity engine: AudioSource and AudioClip. Nothing sounds; a source counts as playing from Play
// until Stop, or, when it does not loop, until its clip's length (1 s for a placeholder) has passed.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
        public bool isReadyToPlay { get { return true; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        bool m_playing, m_paused;
        float m_start, m_pausedAt;

        float Elapsed { get { return m_paused ? m_pausedAt : Time.realtimeSinceStartup - m_start; } }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_paused) return false;
                if (clip == null || !loop && Elapsed >= clip.length) { m_playing = false; return false; }
                return true;
            }
        }

        public float time
        {
            get
            {
                if (!m_playing || clip == null) return 0f;
                float t = Elapsed;
                return loop && clip.length > 0f ? t % clip.length : Mathf.Min(t, clip.length);
            }
            set { m_start = Time.realtimeSinceStartup - value; m_pausedAt = value; }
        }

        public void Play()
        {
            if (!m_paused) m_start = Time.realtimeSinceStartup;
            else m_start = Time.realtimeSinceStartup - m_pausedAt;
            m_playing = clip != null;
            m_paused = false;
        }
        public void Stop() { m_playing = false; m_paused = false; }
        public void Pause()
        {
            if (!m_playing || m_paused) return;
            m_pausedAt = Elapsed;
            m_paused = true;
        }
        /// <summary>
        /// Empty here, unlike Unity, where the clip plays once over the source; nothing is tracked,
        /// so isPlaying and time ignore it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
