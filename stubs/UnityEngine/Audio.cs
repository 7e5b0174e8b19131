// Part of the plain stand-in for Unity 5.x: silent audio (AudioClip, AudioSource timing, AudioListener).

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 second unless this field is set internally. In Unity, length is the
        /// duration of the loaded audio.
        /// </summary>
        internal float m_Length = 1f;

        internal AudioClip(string name)
        {
            m_Name = name;
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    // Plays nothing; keeps time so that isPlaying is true while the clip would be heard.
    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;
        double m_Start;
        double m_OneShotEnd = double.MinValue;

        public AudioSource()
        {
            volume = 1f;
        }

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; }

        public bool isPlaying
        {
            get
            {
                double now = Engine.s_Time;
                if (now < m_OneShotEnd - 1e-6)
                {
                    return true;
                }
                if (!m_Playing || clip == null)
                {
                    return false;
                }
                return loop || now < m_Start + clip.length - 1e-6;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (!IsLive || !m_Enabled)
            {
                return;
            }
            m_Playing = clip != null;
            m_Start = Engine.s_Time + delay;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale is ignored here. In Unity it scales the loudness of the one-shot.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !IsLive || !m_Enabled)
            {
                return;
            }
            double end = Engine.s_Time + clip.length;
            if (end > m_OneShotEnd)
            {
                m_OneShotEnd = end;
            }
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnd = double.MinValue;
        }

        internal override void OnDisabled(bool stillActive)
        {
            Stop();
        }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            Stop();
        }
    }

    public static class AudioListener
    {
        static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = value; }
        }
    }
}

namespace UnityEngine.Audio
{
    // The scripts import this namespace but use nothing from it.
    internal static class AudioNamespacePlaceholder
    {
    }
}
