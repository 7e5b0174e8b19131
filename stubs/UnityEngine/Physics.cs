// Part of the plain stand-in for Unity 5.x: physics components holding their values (no simulation yet), 2D raycasts against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        internal Vector3 m_Torque;

        public Rigidbody()
        {
            useGravity = true;
            angularDrag = 0.05f;
            maxAngularVelocity = 7f;
        }

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public float angularDrag { get; set; }
        public float maxAngularVelocity { get; set; }

        // Without a simulation the body is where its transform is.
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddTorque(Vector3 torque)
        {
            m_Torque = Vector3.Add(m_Torque, torque);
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            AddTorque(Quaternion.Rotate(transform.rotation, new Vector3(x, y, z)));
        }

        public void WakeUp()
        {
        }
    }

    public sealed class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
            dynamicFriction = 0.6f;
            staticFriction = 0.6f;
        }

        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
    }

    public class Collider : Component
    {
        PhysicMaterial m_Material;

        public Collider()
        {
            enabled = true;
        }

        public bool enabled { get; set; }
        public bool isTrigger { get; set; }

        public PhysicMaterial material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new PhysicMaterial();
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public struct ContactPoint
    {
        readonly Vector3 m_Normal;

        internal ContactPoint(Vector3 normal)
        {
            m_Normal = normal;
        }

        public Vector3 normal
        {
            get { return m_Normal; }
        }
    }

    public class Collision
    {
        internal Collider m_Collider;
        internal ContactPoint[] m_Contacts;
        internal Vector3 m_RelativeVelocity;

        internal Collision(Collider collider, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = collider;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public GameObject gameObject
        {
            get { return m_Collider != null ? m_Collider.gameObject : null; }
        }

        public ContactPoint[] contacts
        {
            get { return m_Contacts; }
        }

        public Vector3 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }
    }

    public struct RaycastHit2D
    {
        readonly Transform m_Transform;

        internal RaycastHit2D(Transform transform)
        {
            m_Transform = transform;
        }

        public Transform transform
        {
            get { return m_Transform; }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public static class Physics2D
    {
        // Every live BoxCollider2D (axis-aligned, unscaled) that the ray crosses, nearest first; one the ray starts in is hit at 0.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            List<KeyValuePair<float, RaycastHit2D>> hits = new List<KeyValuePair<float, RaycastHit2D>>();
            foreach (Component c in Engine.s_Components)
            {
                BoxCollider2D box = c as BoxCollider2D;
                if (box == null || !box.enabled || !box.IsLive)
                {
                    continue;
                }
                Vector3 p = box.transform.position;
                float near = 0f, far = float.MaxValue;
                if (Slab(origin.x, direction.x, p.x + box.offset.x, box.size.x / 2f, ref near, ref far)
                    && Slab(origin.y, direction.y, p.y + box.offset.y, box.size.y / 2f, ref near, ref far))
                {
                    hits.Add(new KeyValuePair<float, RaycastHit2D>(near, new RaycastHit2D(box.transform)));
                }
            }
            hits.Sort((a, b) => a.Key.CompareTo(b.Key));
            return hits.ConvertAll(h => h.Value).ToArray();
        }

        static bool Slab(float o, float d, float center, float half, ref float near, ref float far)
        {
            if (d == 0f)
            {
                return Math.Abs(o - center) <= half;
            }
            float a = (center - half - o) / d, b = (center + half - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}
