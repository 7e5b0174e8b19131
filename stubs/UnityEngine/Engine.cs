// Part of the plain stand-in for Unity 5.x: the player loop (Engine, the host's handle on it), Time, Input and KeyCode.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Not Unity's: the small host API that drives the stand-in frame by frame.
    public static class Engine
    {
        public static float FrameTime = 1f / 60f;
        public static string ResourcesRoot = Resources.FindDefaultRoot();

        public static bool QuitRequested { get; internal set; }

        internal sealed class SceneEntry
        {
            internal string m_Name;
            internal int m_BuildIndex;
            internal Action m_Build;
        }

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour m_Owner;
            internal readonly string m_Method;
            internal readonly double m_Due;
            internal readonly int m_Frame;

            internal PendingInvoke(MonoBehaviour owner, string method, double due, int frame)
            {
                m_Owner = owner;
                m_Method = method;
                m_Due = due;
                m_Frame = frame;
            }
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly Dictionary<string, SceneEntry> s_Scenes = new Dictionary<string, SceneEntry>();

        internal static bool s_InFrame;
        internal static bool s_Building;
        static bool s_Loading;
        static string s_PendingScene;
        internal static Scene s_ActiveScene = new Scene("", -1);
        internal static double s_Time;
        internal static float s_DeltaTime = FrameTime;
        internal static int s_FrameCount;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            SceneEntry e = new SceneEntry();
            e.m_Name = name;
            e.m_BuildIndex = buildIndex;
            e.m_Build = build;
            s_Scenes[name] = e;
        }

        public static void Step()
        {
            s_InFrame = true;
            try
            {
                s_FrameCount++;
                s_DeltaTime = FrameTime;
                s_Time += FrameTime;
                Input.NextFrame();

                RunStarts();
                Physics.Simulate(s_DeltaTime);
                Component[] frame = s_Components.ToArray();
                foreach (Component c in frame)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Started && mb.m_EnableCalled && mb.IsLive)
                    {
                        mb.Send("Update");
                    }
                }
                RunCoroutines();
                RunInvokes();
                foreach (Component c in frame)
                {
                    Behaviour b = c as Behaviour;
                    if (b == null || !b.m_EnableCalled || !b.IsLive)
                    {
                        continue;
                    }
                    Animation anim = b as Animation;
                    if (anim != null)
                    {
                        anim.Tick(s_DeltaTime);
                    }
                    Animator animator = b as Animator;
                    if (animator != null)
                    {
                        animator.Tick(s_DeltaTime);
                    }
                }
                foreach (Component c in frame)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Started && mb.m_EnableCalled && mb.IsLive)
                    {
                        mb.Send("LateUpdate");
                    }
                }
                ProcessDestroys();
                if (s_PendingScene != null)
                {
                    string scene = s_PendingScene;
                    s_PendingScene = null;
                    LoadSceneNow(scene);
                    ProcessDestroys();
                }
            }
            finally
            {
                s_InFrame = false;
            }
        }

        public static void Run(float seconds)
        {
            double end = s_Time + seconds;
            while (s_Time < end - 1e-6)
            {
                Step();
            }
        }

        public static void Reset()
        {
            s_InFrame = true;
            try
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                    {
                        DestroyNow(go);
                    }
                }
                ProcessDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Components.Clear();
            s_StartQueue.Clear();
            s_PendingDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            SceneManager.ClearSubscribers();
            s_Building = false;
            s_Loading = false;
            s_PendingScene = null;
            s_ActiveScene = new Scene("", -1);
            s_Time = 0;
            s_DeltaTime = FrameTime;
            s_FrameCount = 0;
            QuitRequested = false;
            Input.Reset();
            Random.InitState(0);
            Resources.ClearCache();
            AudioListener.volume = 1f;
            Cursor.lockState = CursorLockMode.None;
        }

        public static List<GameObject> AllGameObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed)
                {
                    all.Add(go);
                }
            }
            return all;
        }

        // ---- internals ----

        // Start, once, for every enabled script on an active object that has not had it yet (creation order).
        static void RunStarts()
        {
            for (int pass = 0; pass < 100 && s_StartQueue.Count > 0; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_StartQueue.ToArray())
                {
                    if (mb.m_Destroyed || mb.m_Started)
                    {
                        s_StartQueue.Remove(mb);
                    }
                    else if (mb.m_EnableCalled && mb.IsLive)
                    {
                        mb.m_Started = true;
                        s_StartQueue.Remove(mb);
                        any = true;
                        mb.Send("Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        internal static void Register(Component c)
        {
            s_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_StartQueue.Add(mb);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.Ready)
                {
                    co.MoveNext();
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in s_Invokes.ToArray())
            {
                if (inv.m_Frame >= s_FrameCount || s_Time + 1e-6 < inv.m_Due || !s_Invokes.Contains(inv))
                {
                    continue;
                }
                s_Invokes.Remove(inv);
                if (!inv.m_Owner.m_Destroyed)
                {
                    inv.m_Owner.Send(inv.m_Method);
                }
            }
        }

        internal static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                go.CollectHierarchy(all);
                foreach (GameObject g in all)
                {
                    g.m_Destroying = true;
                }
                List<Component> comps = new List<Component>();
                go.CollectComponents(comps, true);
                foreach (Component c in comps)
                {
                    c.Refresh();
                }
                foreach (Component c in comps)
                {
                    if (!c.m_Destroyed)
                    {
                        c.CallOnDestroy();
                    }
                }
                foreach (Component c in comps)
                {
                    c.m_Destroyed = true;
                }
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                }
                Transform parent = go.m_Transform.m_Parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.m_Transform);
                }
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                comp.m_Destroying = true;
                comp.Refresh();
                comp.CallOnDestroy();
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
            if (!s_InFrame)
            {
                s_Objects.RemoveAll(g => g.m_Destroyed);
                s_Components.RemoveAll(c => c.m_Destroyed);
            }
        }

        internal static void LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // Outside a frame, the scene loads at once. Unity always finishes a LoadScene in the
            // next frame, and the in-frame path imitates that by loading at the end of Step.
            if (s_InFrame || s_Loading)
            {
                s_PendingScene = name;
                return;
            }
            s_InFrame = true;
            try
            {
                LoadSceneNow(name);
                ProcessDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        static void LoadSceneNow(string name)
        {
            SceneEntry entry = s_Scenes[name];
            s_Loading = true;
            try
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy)
                    {
                        DestroyNow(go);
                    }
                }
                ProcessDestroys();
                s_ActiveScene = new Scene(entry.m_Name, entry.m_BuildIndex);
                s_Building = true;
                try
                {
                    if (entry.m_Build != null)
                    {
                        entry.m_Build();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    s_Building = false;
                }
                foreach (Component c in s_Components.ToArray())
                {
                    c.Refresh();
                }
            }
            finally
            {
                s_Loading = false;
            }
            SceneManager.RaiseSceneLoaded(s_ActiveScene, LoadSceneMode.Single);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.s_Time; }
        }

        /// <summary>
        /// Always FrameTime, the fixed step the host sets. In Unity it is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return Engine.s_DeltaTime; }
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_DownPending = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_DownThisFrame = new HashSet<KeyCode>();
        static string s_TypedPending = "";

        // The characters typed during this frame, as the keyboard gives them to a focused InputField.
        public static string inputString { get; private set; }

        static readonly Dictionary<string, KeyCode> s_Names = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
        {
            { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
            { "enter", KeyCode.Return }, { "page up", KeyCode.PageUp }, { "page down", KeyCode.PageDown },
            { "left shift", KeyCode.LeftShift }, { "right shift", KeyCode.RightShift },
            { "left ctrl", KeyCode.LeftControl }, { "right ctrl", KeyCode.RightControl },
            { "left alt", KeyCode.LeftAlt }, { "right alt", KeyCode.RightAlt },
        };

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_DownThisFrame.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        /// <summary>
        /// Always 0, so axis-driven input never moves anything here. Unity reads the axis set up in
        /// the Input Manager and throws an ArgumentException for an unknown name.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        // Host API: press or release a key; GetKeyDown is true during the next frame after a press.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                if (s_Held.Add(key))
                {
                    s_DownPending.Add(key);
                }
            }
            else
            {
                s_Held.Remove(key);
            }
        }

        // Host API: characters typed on the keyboard; inputString has them during the next frame.
        public static void Type(string text)
        {
            s_TypedPending += text;
        }

        static KeyCode KeyFromName(string name)
        {
            KeyCode key;
            if (s_Names.TryGetValue(name, out key))
            {
                return key;
            }
            if (name.Length == 1 && char.IsDigit(name[0]))
            {
                return KeyCode.Alpha0 + (name[0] - '0');
            }
            if (Enum.TryParse(name, true, out key) && !char.IsDigit(name[0]))
            {
                return key;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        internal static void NextFrame()
        {
            s_DownThisFrame = s_DownPending;
            s_DownPending = new HashSet<KeyCode>();
            inputString = s_TypedPending;
            s_TypedPending = "";
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_DownPending.Clear();
            s_DownThisFrame.Clear();
            s_TypedPending = "";
            inputString = "";
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
    }
}
