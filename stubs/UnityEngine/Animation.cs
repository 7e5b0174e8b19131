// Part of the plain stand-in for Unity 5.x: legacy Animation (clips, states, events) and a timing-only Animator.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        ClampForever = 8,
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2,
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        float m_Length = 1f;

        // Settable here so the host can describe a clip; a blank clip lasts 1 second.
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public WrapMode wrapMode { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            int i = m_Events.Count;
            while (i > 0 && m_Events[i - 1].time > evt.time)
            {
                i--;
            }
            m_Events.Insert(i, evt);
        }

        /// <summary>
        /// Does nothing in this stub, so no object is ever posed. Unity's SampleAnimation sets the
        /// object's animated properties to the clip's values at that time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        internal bool m_Enabled;
        internal float m_Time;
        internal bool m_Fresh;
        internal int m_Generation;

        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            m_Clip = clip;
            speed = 1f;
        }

        public string name { get; set; }
        public float speed { get; set; }
        public float weight { get; set; }

        public float length
        {
            get { return m_Clip.length; }
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public float normalizedTime
        {
            get { return m_Clip.length > 0f ? m_Time / m_Clip.length : 0f; }
            set { m_Time = value * m_Clip.length; }
        }

        // Enabling a state makes it play from its current time; disabling pauses it.
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value && !m_Enabled)
                {
                    m_Fresh = true;
                }
                m_Enabled = value;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        List<AnimationState> m_Queue = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get { return Find(name); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.m_Enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState old = Find(newName);
            if (old != null)
            {
                m_States.Remove(old);
            }
            m_States.Add(new AnimationState(newName, clip));
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s != null ? s.m_Clip : null;
        }

        // Stops the others; a state that is already playing goes on from where it is (like Unity).
        public bool Play(string animation)
        {
            AnimationState s = Find(animation);
            if (s == null)
            {
                return false;
            }
            m_Queue.Clear();
            foreach (AnimationState other in m_States)
            {
                if (other != s && other.m_Enabled)
                {
                    StopState(other);
                }
            }
            if (!s.m_Enabled)
            {
                StartState(s, false);
            }
            return true;
        }

        /// <summary>
        /// Switches at once with no blending, and so does the overload below, which ignores
        /// fadeLength. Unity's CrossFade fades the named state in and the others out over the fade
        /// length, 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength)
        {
            return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers);
        }

        /// <summary>
        /// fadeLength is ignored here, and the queued state is the named state itself, so it shares
        /// its time and speed. Unity queues a duplicate of the state and fades it in.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            AnimationState s = Find(animation);
            if (s == null)
            {
                return null;
            }
            if (queue == QueueMode.PlayNow || !isPlaying)
            {
                Play(animation);
                StartState(s, true);
            }
            else
            {
                m_Queue.Add(s);
            }
            return s;
        }

        public void Stop()
        {
            m_Queue.Clear();
            foreach (AnimationState s in m_States)
            {
                StopState(s);
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.m_Enabled;
        }

        /// <summary>
        /// Empty in this stub. Unity's Sample applies every enabled state to the object at its
        /// current time.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_States).GetEnumerator();
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        static void StartState(AnimationState s, bool rewind)
        {
            if (rewind)
            {
                s.m_Time = 0f;
            }
            s.m_Enabled = true;
            s.m_Fresh = true;
            s.weight = 1f;
            s.m_Generation++;
        }

        static void StopState(AnimationState s)
        {
            s.m_Enabled = false;
            s.m_Time = 0f;
            s.m_Generation++;
        }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationState s in m_States)
            {
                states.Add(new AnimationState(s.name, s.m_Clip));
            }
            m_States = states;
            m_Queue = new List<AnimationState>();
        }

        // Advances every playing state, fires the events whose time was crossed, ends or wraps the clips.
        internal void Tick(float dt)
        {
            foreach (AnimationState s in m_States.ToArray())
            {
                if (s.m_Enabled && !m_Destroyed)
                {
                    Advance(s, dt);
                }
            }
            if (m_Queue.Count > 0 && !isPlaying)
            {
                AnimationState next = m_Queue[0];
                m_Queue.RemoveAt(0);
                StartState(next, true);
            }
        }

        void Advance(AnimationState s, float dt)
        {
            float len = s.m_Clip.length;
            WrapMode mode = s.m_Clip.wrapMode;
            float prev = s.m_Time;
            float next = prev + dt * s.speed;
            bool fresh = s.m_Fresh;
            s.m_Fresh = false;
            int gen = s.m_Generation;
            if (s.speed == 0f)
            {
                return;
            }
            if (s.speed > 0f)
            {
                if (mode == WrapMode.Loop && len > 0f)
                {
                    while (next >= len)
                    {
                        if (!Fire(s, prev, len, fresh, gen))
                        {
                            return;
                        }
                        prev = 0f;
                        fresh = true;
                        next -= len;
                    }
                    if (Fire(s, prev, next, fresh, gen))
                    {
                        s.m_Time = next;
                    }
                    return;
                }
                if (next >= len)
                {
                    if (!Fire(s, prev, len, fresh, gen))
                    {
                        return;
                    }
                    if (mode == WrapMode.ClampForever)
                    {
                        s.m_Time = len;
                    }
                    else
                    {
                        StopState(s);
                    }
                    return;
                }
                if (Fire(s, prev, next, fresh, gen))
                {
                    s.m_Time = next;
                }
                return;
            }
            // Playing backwards.
            if (next <= 0f)
            {
                if (!FireBackwards(s, prev, 0f, gen))
                {
                    return;
                }
                if (mode == WrapMode.Loop && len > 0f)
                {
                    s.m_Time = next + len;
                }
                else if (mode == WrapMode.ClampForever)
                {
                    s.m_Time = 0f;
                }
                else
                {
                    StopState(s);
                }
                return;
            }
            if (FireBackwards(s, prev, next, gen))
            {
                s.m_Time = next;
            }
        }

        // Fires events in (from, to] (or [from, to] when the state just started); false if a handler restarted or stopped it.
        bool Fire(AnimationState s, float from, float to, bool inclusive, int gen)
        {
            foreach (AnimationEvent e in s.m_Clip.m_Events.ToArray())
            {
                if ((e.time > from || (inclusive && e.time == from)) && e.time <= to)
                {
                    m_GameObject.SendMessageInternal(e.functionName, e);
                    if (s.m_Generation != gen || m_Destroyed)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        bool FireBackwards(AnimationState s, float from, float to, int gen)
        {
            AnimationEvent[] events = s.m_Clip.m_Events.ToArray();
            for (int i = events.Length - 1; i >= 0; i--)
            {
                AnimationEvent e = events[i];
                if (e.time < from && e.time >= to)
                {
                    m_GameObject.SendMessageInternal(e.functionName, e);
                    if (s.m_Generation != gen || m_Destroyed)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly float m_NormalizedTime;

        internal AnimatorStateInfo(float normalizedTime)
        {
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }
    }

    // Timing only: the current state's normalized time grows by deltaTime * speed (every state lasts 1 second).
    public sealed class Animator : DirectorPlayer
    {
        static readonly Dictionary<int, string> s_HashNames = new Dictionary<int, string>();

        string m_State;
        float m_NormalizedTime;

        public Animator()
        {
            speed = 1f;
        }

        public float speed { get; set; }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
            {
                h = (h ^ c) * 16777619;
            }
            int hash = (int)h;
            lock (s_HashNames)
            {
                s_HashNames[hash] = name;
            }
            return hash;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(int stateNameHash)
        {
            string name;
            lock (s_HashNames)
            {
                s_HashNames.TryGetValue(stateNameHash, out name);
            }
            Play(name ?? stateNameHash.ToString(), -1, float.NegativeInfinity);
        }

        /// <summary>
        /// The layer is ignored, and any name is accepted as a state because there is no
        /// controller. Unity warns when the state cannot be found in the layer and leaves the
        /// Animator as it was.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            StringToHash(stateName);
            bool same = stateName == m_State && !m_Stopped;
            m_State = stateName;
            m_Stopped = false;
            if (!float.IsNegativeInfinity(normalizedTime))
            {
                m_NormalizedTime = normalizedTime;
            }
            else if (!same)
            {
                m_NormalizedTime = 0f;
            }
        }

        /// <summary>
        /// layerIndex is ignored, and only normalizedTime is carried. Unity's AnimatorStateInfo
        /// also gives the state's hash, length, speed and loop flag.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_NormalizedTime);
        }

        internal void Tick(float dt)
        {
            if (m_State == null || m_Stopped)
            {
                return;
            }
            m_NormalizedTime += dt * speed;
        }

        // Like Unity, an Animator whose object is deactivated starts over when it comes back.
        internal override void OnDisabled(bool stillActive)
        {
            if (!stillActive)
            {
                m_State = null;
                m_NormalizedTime = 0f;
            }
        }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            m_State = null;
            m_NormalizedTime = 0f;
        }
    }
}

namespace UnityEngine.Experimental.Director
{
    public class DirectorPlayer : Behaviour
    {
        internal bool m_Stopped;

        public void Stop()
        {
            m_Stopped = true;
        }
    }
}
