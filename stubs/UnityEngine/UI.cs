// Part of the plain stand-in for Unity 5.x: uGUI as plain data components (UnityEngine.UI, Canvas, CanvasGroup, UnityEngine.Events).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub; in Unity it forces every canvas to update its layout and
        /// content before returning.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasGroup : Component
    {
        public CanvasGroup()
        {
            alpha = 1f;
        }

        public float alpha { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        protected Graphic()
        {
            color = Color.white;
        }

        public Color color { get; set; }
    }

    public class Text : Graphic
    {
        public Text()
        {
            text = "";
        }

        public string text { get; set; }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3,
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4,
        }

        public enum OriginHorizontal
        {
            Left = 0,
            Right = 1,
        }

        public Image()
        {
            fillAmount = 1f;
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get; set; }
        public int fillOrigin { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    /// <summary>
    /// Only two colours here, while Unity's ColorBlock also carries pressed and disabled colours, a
    /// colour multiplier and a fade duration.
    /// </summary>
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public Selectable()
        {
            ColorBlock cb = new ColorBlock();
            cb.normalColor = Color.white;
            cb.highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
            colors = cb;
        }

        public ColorBlock colors { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public Button()
        {
            onClick = new ButtonClickedEvent();
        }

        public ButtonClickedEvent onClick { get; set; }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            ButtonClickedEvent copy = new ButtonClickedEvent();
            copy.m_Calls.AddRange(onClick.m_Calls);
            onClick = copy;
        }
    }

    public class InputField : Selectable
    {
        internal bool m_Focused;

        public InputField()
        {
            text = "";
        }

        public string text { get; set; }

        public void ActivateInputField()
        {
            m_Focused = true;
        }

        public void DeactivateInputField()
        {
            m_Focused = false;
        }

        // A focused field takes what is typed; a backspace removes the last character.
        void Update()
        {
            if (!m_Focused)
            {
                return;
            }
            foreach (char c in Input.inputString)
            {
                text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        internal readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        /// <summary>
        /// Only listeners added with AddListener run in this stub, while Unity's UnityEvent also
        /// calls the listeners set up in the inspector.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts import this namespace but use nothing from it.
    internal static class EventSystemsNamespacePlaceholder
    {
    }
}
