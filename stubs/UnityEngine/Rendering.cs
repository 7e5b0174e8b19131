// Part of the plain stand-in for Unity 5.x: rendering kept as plain data (renderers, materials, textures, sprites, movies, gizmos, cursor).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public Renderer()
        {
            enabled = true;
        }

        public bool enabled { get; set; }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material();
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        Dictionary<int, float> m_Weights = new Dictionary<int, float>();

        public Mesh sharedMesh { get; set; }

        public void SetBlendShapeWeight(int index, float value)
        {
            m_Weights[index] = value;
        }

        internal override void ResetForClone()
        {
            m_Weights = new Dictionary<int, float>(m_Weights);
        }
    }

    public sealed class Mesh : Object
    {
        public int blendShapeCount
        {
            get { return 0; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        internal Material()
        {
            color = Color.white;
        }

        public Color color { get; set; }

        public void SetTexture(string name, Texture texture)
        {
            m_Textures[name] = texture;
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D(string name)
        {
            m_Name = name;
        }

        // A blank placeholder texture is white all over.
        public Color GetPixel(int x, int y)
        {
            return Color.white;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite(string name)
        {
            m_Name = name;
        }

        // As in Unity, the way to make a sprite in code; the host makes the blank art that scenes wire to inspector fields.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite("Sprite");
        }
    }

    // Unity 5's movie texture; a blank movie lasts 10 seconds and its position follows game time while playing.
    public sealed class MovieTexture : Texture
    {
        internal float m_Duration = 10f;
        bool m_Playing;
        double m_Position;
        double m_Since;

        internal MovieTexture(string name)
        {
            m_Name = name;
        }

        public float duration
        {
            get { return m_Duration; }
        }

        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                Sync();
                return m_Playing;
            }
        }

        public void Play()
        {
            Sync();
            if (m_Playing)
            {
                return;
            }
            if (m_Position >= m_Duration)
            {
                m_Position = 0;
            }
            m_Playing = true;
            m_Since = Engine.s_Time;
        }

        public void Pause()
        {
            Sync();
            m_Playing = false;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Position = 0;
        }

        void Sync()
        {
            if (!m_Playing)
            {
                return;
            }
            m_Position += Engine.s_Time - m_Since;
            m_Since = Engine.s_Time;
            if (m_Position >= m_Duration - 1e-6)
            {
                if (loop && m_Duration > 0f)
                {
                    m_Position %= m_Duration;
                }
                else
                {
                    m_Position = m_Duration;
                    m_Playing = false;
                }
            }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }
}
