// Part of the plain stand-in for Unity 5.x: UnityEngine.GameObject (components, activation, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        internal bool m_IsAsset;
        internal bool m_Destroying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            AttachTransform(rect ? new RectTransform() : new Transform());
            foreach (Type t in components)
            {
                if (t != typeof(Transform) && t != typeof(RectTransform))
                {
                    AddComponent(t);
                }
            }
        }

        // Scene objects are registered with the engine; assets (prefabs from Resources) are not.
        internal GameObject(string name, bool asset, bool withTransform)
        {
            m_Name = name;
            m_IsAsset = asset;
            if (!asset)
            {
                Engine.s_Objects.Add(this);
            }
            if (withTransform)
            {
                AttachTransform(new Transform());
            }
        }

        void AttachTransform(Transform t)
        {
            t.m_GameObject = this;
            m_Transform = t;
            m_Components.Insert(0, t);
            if (!m_IsAsset)
            {
                Engine.s_Components.Add(t);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshHierarchy();
        }

        // Brings every component of this hierarchy up to date: Awake, OnEnable, OnDisable as needed.
        internal void RefreshHierarchy()
        {
            if (Engine.s_Building || m_IsAsset)
            {
                return;
            }
            List<Component> all = new List<Component>();
            CollectComponents(all, true);
            foreach (Component c in all)
            {
                c.Refresh();
            }
        }

        internal void CollectComponents(List<Component> into, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            into.AddRange(m_Components);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.CollectComponents(into, includeInactive);
            }
        }

        internal void CollectHierarchy(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectHierarchy(into);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // On a destroyed object this stub gives null, whereas Unity throws
            // MissingReferenceException.
            if (m_Destroyed)
            {
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type != null && GetComponent(req.m_Type) == null)
                {
                    AddComponent(req.m_Type);
                }
            }
            if (componentType == typeof(RectTransform))
            {
                if (m_Transform is RectTransform)
                {
                    return m_Transform;
                }
                return ReplaceTransform();
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_IsAsset)
            {
                Engine.Register(c);
                c.Refresh();
            }
            return c;
        }

        RectTransform ReplaceTransform()
        {
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            if (old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            m_Components[m_Components.IndexOf(old)] = rt;
            int j = Engine.s_Components.IndexOf(old);
            if (j >= 0)
            {
                Engine.s_Components[j] = rt;
            }
            old.m_Destroyed = true;
            m_Transform = rt;
            return rt;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (c.m_Destroyed)
                {
                    continue;
                }
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        internal List<T> GetComponentsList<T>(bool children, bool includeInactive)
        {
            List<Component> all = new List<Component>();
            if (children)
            {
                CollectComponents(all, includeInactive);
            }
            else
            {
                all.AddRange(m_Components);
            }
            List<T> found = new List<T>();
            foreach (Component c in all)
            {
                if (!c.m_Destroyed && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found;
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = GetComponentsList<T>(true, false);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsList<T>(true, false).ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in Engine.s_Objects)
                {
                    if (go.m_Destroyed || go.m_Transform.m_Parent != null || go.m_Name != parts[0])
                    {
                        continue;
                    }
                    Transform t = go.m_Transform;
                    for (int i = 1; i < parts.Length && t != null; i++)
                    {
                        t = t.FindDirect(parts[i]);
                    }
                    if (t != null && t.m_GameObject.activeInHierarchy)
                    {
                        return t.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        // Calls a method by name on every MonoBehaviour of this object (used by animation events).
        internal void SendMessageInternal(string methodName, AnimationEvent evt)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.CallMessage(methodName, evt))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + methodName + "' on '" + m_Name + "' has no receiver!");
            }
        }
    }
}
