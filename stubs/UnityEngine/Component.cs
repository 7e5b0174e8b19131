// Part of the plain stand-in for Unity 5.x: UnityEngine.Component and UnityEngine.Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Destroying;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.m_Transform; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponentsList<T>(false, true).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public Component[] GetComponentsInChildren(Type t)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_GameObject.GetComponentsList<Component>(true, false))
            {
                if (t.IsInstanceOfType(c))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        // True while this component should receive messages: awake object, active in hierarchy, not being destroyed.
        internal bool IsLive
        {
            get
            {
                return !m_Destroyed && !m_Destroying && !m_GameObject.m_Destroying && m_GameObject.activeInHierarchy;
            }
        }

        // Brings Awake/OnEnable/OnDisable up to date with the object's state. Plain components have no messages.
        internal virtual void Refresh()
        {
        }

        // Called on a fresh copy made by Instantiate: drop runtime state, copy owned collections.
        internal virtual void ResetForClone()
        {
        }

        internal virtual void CallOnDestroy()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_EnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                Refresh();
            }
        }

        internal override void Refresh()
        {
            if (m_Destroyed || Engine.s_Building || m_GameObject.m_IsAsset)
            {
                return;
            }
            if (IsLive && !m_Awoken)
            {
                m_Awoken = true;
                OnAwake();
                if (m_Destroyed)
                {
                    return;
                }
            }
            bool live = IsLive;
            bool want = live && m_Awoken && m_Enabled;
            if (want != m_EnableCalled)
            {
                m_EnableCalled = want;
                if (want)
                {
                    OnEnabled();
                }
                else
                {
                    OnDisabled(live);
                }
            }
        }

        internal override void ResetForClone()
        {
            m_Awoken = false;
            m_EnableCalled = false;
        }

        internal virtual void OnAwake()
        {
        }

        internal virtual void OnEnabled()
        {
        }

        // stillActive: false when the object was deactivated or destroyed, true when only 'enabled' changed.
        internal virtual void OnDisabled(bool stillActive)
        {
        }
    }
}
