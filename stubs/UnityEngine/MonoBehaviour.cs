// Part of the plain stand-in for Unity 5.x: UnityEngine.MonoBehaviour (messages by reflection, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public void Invoke(string methodName, float time)
        {
            if (FindMethod(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.s_Invokes.Add(new Engine.PendingInvoke(this, methodName, Engine.s_Time + time, Engine.s_FrameCount));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            Engine.s_Coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        internal void StopCoroutinesAndInvokes()
        {
            foreach (Coroutine co in m_Coroutines)
            {
                co.m_Done = true;
            }
            m_Coroutines.Clear();
            Engine.s_Invokes.RemoveAll(i => i.m_Owner == this);
        }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            m_Started = false;
            m_Coroutines = new List<Coroutine>();
        }

        internal override void OnAwake()
        {
            Send("Awake");
        }

        internal override void OnEnabled()
        {
            Send("OnEnable");
        }

        internal override void OnDisabled(bool stillActive)
        {
            Send("OnDisable");
            if (!stillActive)
            {
                StopCoroutinesAndInvokes();
            }
        }

        internal override void CallOnDestroy()
        {
            if (m_Awoken)
            {
                Send("OnDestroy");
            }
        }

        // Calls a parameterless message if this script has it; exceptions are logged like Unity does.
        internal void Send(string message)
        {
            MethodInfo m = FindMethod(GetType(), message);
            if (m != null && m.GetParameters().Length == 0)
            {
                Call(m, null);
            }
        }

        // Calls a message that takes one argument (or none), e.g. OnCollisionEnter(Collision).
        internal void Send(string message, object arg)
        {
            MethodInfo m = FindMethod(GetType(), message);
            if (m == null)
            {
                return;
            }
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
            {
                Call(m, null);
            }
            else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg)))
            {
                Call(m, new object[] { arg });
            }
        }

        // Animation events: the method may take no parameter, or a float, int, string or AnimationEvent.
        internal bool CallMessage(string methodName, AnimationEvent evt)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
            {
                Call(m, null);
                return true;
            }
            if (ps.Length != 1)
            {
                return false;
            }
            Type pt = ps[0].ParameterType;
            object arg;
            if (pt == typeof(float))
            {
                arg = evt.floatParameter;
            }
            else if (pt == typeof(int))
            {
                arg = evt.intParameter;
            }
            else if (pt == typeof(string))
            {
                arg = evt.stringParameter;
            }
            else if (pt == typeof(AnimationEvent))
            {
                arg = evt;
            }
            else
            {
                // Unity also accepts a single Object parameter, which it fills from the event's
                // object reference; here any other parameter type, Object included, makes the call
                // return false without invoking the method.
                return false;
            }
            Call(m, new object[] { arg });
            return true;
        }

        internal void Call(MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // Most derived method of that name, any visibility, walking up to (not into) the engine's own types.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> cache;
            lock (s_Methods)
            {
                if (!s_Methods.TryGetValue(type, out cache))
                {
                    cache = new Dictionary<string, MethodInfo>();
                    s_Methods[type] = cache;
                }
                MethodInfo found;
                if (cache.TryGetValue(name, out found))
                {
                    return found;
                }
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        {
                            if (found == null || m.GetParameters().Length < found.GetParameters().Length)
                            {
                                found = m;
                            }
                        }
                    }
                }
                cache[name] = found;
                return found;
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_ReadyFrame;
        internal double m_ReadyTime;
        internal Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal bool Ready
        {
            get
            {
                if (m_WaitFor != null)
                {
                    return m_WaitFor.m_Done;
                }
                return Engine.s_FrameCount >= m_ReadyFrame && Engine.s_Time + 1e-6 >= m_ReadyTime;
            }
        }

        // Runs the routine to its next yield and works out what it waits for.
        internal void MoveNext()
        {
            while (true)
            {
                m_WaitFor = null;
                bool more;
                try
                {
                    more = m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more || m_Done)
                {
                    Finish();
                    return;
                }
                object yielded = m_Routine.Current;
                m_ReadyFrame = Engine.s_FrameCount + 1;
                m_ReadyTime = 0;
                WaitForSeconds wait = yielded as WaitForSeconds;
                if (wait != null)
                {
                    m_ReadyTime = Engine.s_Time + wait.m_Seconds;
                    return;
                }
                m_WaitFor = yielded as Coroutine;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    m_WaitFor = m_Owner.StartCoroutine(nested);
                }
                if (m_WaitFor == null || !m_WaitFor.m_Done)
                {
                    return;
                }
            }
        }

        // A routine that waits for this one goes on at once, in the same frame.
        void Finish()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
            foreach (Coroutine co in Engine.s_Coroutines.ToArray())
            {
                if (co.m_WaitFor == this && !co.m_Done)
                {
                    co.MoveNext();
                }
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class AsyncOperation
    {
        internal AsyncOperation()
        {
        }

        public bool isDone
        {
            // In this stub, isDone is fixed at true from creation, whereas in Unity it stays false
            // until the operation completes.
            get { return true; }
        }
    }
}
