// Part of the plain stand-in for Unity 5.x: rigid bodies, colliders and a small physics step (gravity, contacts with
// friction and spin, triggers, collision and trigger messages), run once a frame by Engine.Step before Update; 2D raycasts against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        internal Vector3 m_Torque;
        internal Vector3 m_Velocity;
        internal Vector3 m_AngularVelocity;
        internal int m_Still;   // frames the body has been at rest; it sleeps from Physics.SleepFrames on

        public Rigidbody()
        {
            useGravity = true;
            angularDrag = 0.05f;
            maxAngularVelocity = 7f;
            mass = 1f;
        }

        public float mass { get; set; }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; WakeUp(); }
        }

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; WakeUp(); }
        }

        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public float angularDrag { get; set; }
        public float maxAngularVelocity { get; set; }

        // The body is where its transform is; Physics.Simulate moves the transform.
        public Vector3 position
        {
            get { return transform.position; }
            // The transform moves at once here, whereas in Unity setting Rigidbody.position
            // updates the transform only after the next physics step.
            set { transform.position = value; WakeUp(); }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; WakeUp(); }
        }

        public void AddTorque(Vector3 torque)
        {
            m_Torque = Vector3.Add(m_Torque, torque);
            WakeUp();
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            AddTorque(Quaternion.Rotate(transform.rotation, new Vector3(x, y, z)));
        }

        public void WakeUp()
        {
            m_Still = 0;
        }
    }

    public sealed class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
            dynamicFriction = 0.6f;
        }

        public float dynamicFriction { get; set; }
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

        // The collider in world space as a segment a-b swept by a radius (a sphere when a == b); false for a box.
        internal virtual bool Swept(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position;
            r = 0f;
            return false;
        }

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

    public sealed class SphereCollider : Collider
    {
        public SphereCollider()
        {
            radius = 0.5f;
        }

        public Vector3 center { get; set; }
        public float radius { get; set; }

        internal override bool Swept(out Vector3 a, out Vector3 b, out float r)
        {
            // The transform's scale is applied neither to the centre nor to the radius here,
            // whereas Unity scales a sphere collider by the transform's lossy scale.
            a = b = transform.position + transform.rotation * center;
            r = radius;
            return true;
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public CapsuleCollider()
        {
            radius = 0.5f;
            height = 2f;
            direction = 1;
        }

        public Vector3 center { get; set; }
        public float radius { get; set; }
        public float height { get; set; }
        public int direction { get; set; }

        internal override bool Swept(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 axis = new Vector3(direction == 0 ? 1f : 0f, direction == 1 ? 1f : 0f, direction == 2 ? 1f : 0f);
            // As with the sphere, the transform's scale is left out of the capsule's height,
            // radius and centre, unlike in Unity.
            axis = axis * Mathf.Max(0f, height * 0.5f - radius);
            a = transform.position + transform.rotation * (center - axis);
            b = transform.position + transform.rotation * (center + axis);
            r = radius;
            return true;
        }
    }

    // Static boxes stand square to the world axes here (their rotation is not used).
    public sealed class BoxCollider : Collider
    {
        public BoxCollider()
        {
            size = Vector3.one;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
    }

    public struct ContactPoint
    {
        /// <summary>
        /// Only the normal is kept; Unity's ContactPoint also gives the point and both colliders.
        /// </summary>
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
        internal Rigidbody m_Rigidbody;
        internal ContactPoint[] m_Contacts;
        internal Vector3 m_RelativeVelocity;

        internal Collision(Collider collider, Rigidbody body, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = collider;
            m_Rigidbody = body;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public GameObject gameObject
        {
            get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; }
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
        /// <summary>
        /// Only the transform is kept; Unity's RaycastHit2D also gives the point, normal, distance
        /// and collider.
        /// </summary>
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
        /// <summary>
        /// The size starts at zero here, whereas a BoxCollider2D added in Unity starts with a size
        /// of one or is fitted to its sprite.
        /// </summary>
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

    // The physics step: each non-kinematic Rigidbody with its colliders (spheres and capsules, on it and its children)
    // moves with its velocity and gravity, turns with its angular velocity (AddTorque acts for one 0.02 s fixed step),
    // and meets the static boxes and the other bodies with an impulse at the contact point, without bounce as with
    // Unity's default material: a pin hit away from its centre of mass tips over, and a spinning ball's friction on the
    // lane bends its path. Friction is the two materials' dynamicFriction averaged (Unity's default combine). A contact
    // begun this frame sends OnCollisionEnter, or OnTriggerEnter for a trigger. A body still for a while sleeps.
    internal static class Physics
    {
        const int SubSteps = 4;
        const float FixedDeltaTime = 0.02f;
        const float Slop = 0.002f;
        internal const int SleepFrames = 15;

        sealed class Body
        {
            internal Rigidbody rb;
            internal List<Collider> colliders = new List<Collider>();
            internal int count;
            internal Vector3[] a;
            internal Vector3[] b;
            internal float[] r;
            internal Vector3[] mid;
            internal float[] ext;
            internal Vector3 com;
            internal float invMass;
            internal float invInertia;
            internal float bound;
        }

        sealed class Touch
        {
            internal Body a;
            internal Body b;
            internal Collider ca;
            internal Collider cb;
            internal Vector3 normal;
        }

        static readonly List<BoxCollider> s_NoStatics = new List<BoxCollider>();
        static Dictionary<Rigidbody, Body> s_Bodies = new Dictionary<Rigidbody, Body>();
        static Dictionary<Tuple<Collider, Collider>, Touch> s_Touching = new Dictionary<Tuple<Collider, Collider>, Touch>();
        static Dictionary<Tuple<Collider, Collider>, Touch> s_Now;

        internal static void Simulate(float dt)
        {
            List<Body> bodies = new List<Body>();
            Dictionary<Rigidbody, Body> byRb = new Dictionary<Rigidbody, Body>();
            List<BoxCollider> statics = new List<BoxCollider>();
            foreach (Component c in Engine.s_Components)
            {
                Collider col = c as Collider;
                if (col == null || !col.enabled || !col.IsLive)
                {
                    continue;
                }
                Rigidbody rb = null;
                for (Transform t = col.transform; t != null && rb == null; t = t.m_Parent)
                {
                    rb = t.m_GameObject.GetComponent<Rigidbody>();
                }
                Body body;
                // Without a Rigidbody, only a BoxCollider takes part, as a static obstacle; static
                // spheres and capsules are passed over, though Unity collides them. A kinematic
                // body's colliders drop out entirely, whereas in Unity they still push dynamic
                // bodies and set off triggers.
                if (rb == null)
                {
                    if (col is BoxCollider)
                    {
                        statics.Add((BoxCollider)col);
                    }
                }
                else if (!rb.isKinematic && rb.IsLive)
                {
                    if (!byRb.TryGetValue(rb, out body))
                    {
                        if (!s_Bodies.TryGetValue(rb, out body))
                        {
                            body = new Body();
                            body.rb = rb;
                        }
                        body.count = 0;
                        byRb[rb] = body;
                        bodies.Add(body);
                    }
                    if (body.count == body.colliders.Count || body.colliders[body.count] != col)
                    {
                        body.colliders.RemoveRange(body.count, body.colliders.Count - body.count);
                        body.colliders.Add(col);
                        body.a = null;
                    }
                    body.count++;
                }
            }
            s_Bodies = byRb;
            foreach (Body b in bodies)
            {
                if (b.count < b.colliders.Count)
                {
                    b.colliders.RemoveRange(b.count, b.colliders.Count - b.count);
                    b.a = null;
                }
                Prepare(b);
            }
            // A body that has been still for a while sleeps (not moved, touched only by a moving body, which wakes it).
            s_Now = new Dictionary<Tuple<Collider, Collider>, Touch>();
            foreach (KeyValuePair<Tuple<Collider, Collider>, Touch> pair in s_Touching)
            {
                if (pair.Value.a.rb.m_Still >= SleepFrames && (pair.Value.b == null || pair.Value.b.rb.m_Still >= SleepFrames))
                {
                    s_Now[pair.Key] = pair.Value;
                }
            }
            // The frame's own dt is split into four substeps, so the result depends on frame rate.
            // Unity instead advances physics in fixed 0.02 s steps, as many as the frame needs.
            float h = dt / SubSteps;
            for (int step = 0; step < SubSteps; step++)
            {
                foreach (Body b in bodies)
                {
                    if (!Asleep(b))
                    {
                        Integrate(b, h);
                    }
                }
                for (int i = 0; i < bodies.Count; i++)
                {
                    Body a = bodies[i];
                    foreach (BoxCollider box in Asleep(a) ? s_NoStatics : statics)
                    {
                        Vector3 c = box.transform.position + box.center;
                        // The box's size is not multiplied by the transform's scale, unlike
                        // Unity's BoxCollider.
                        Vector3 e = box.size * 0.5f;
                        if ((Clamp(a.com - c, e) - (a.com - c)).magnitude > a.bound + Slop)
                        {
                            continue;
                        }
                        for (int k = 0; k < a.colliders.Count; k++)
                        {
                            Vector3 n;
                            Vector3 p;
                            float depth = BoxDepth(a.a[k], a.b[k], a.r[k], c, e, out n, out p);
                            Contact(a, k, null, -1, box, n, p, depth);
                        }
                    }
                    for (int j = i + 1; j < bodies.Count; j++)
                    {
                        Body b = bodies[j];
                        if ((a.com - b.com).magnitude > a.bound + b.bound + Slop || (Asleep(a) && Asleep(b)))
                        {
                            continue;
                        }
                        for (int k = 0; k < a.colliders.Count; k++)
                        {
                            for (int l = 0; l < b.colliders.Count; l++)
                            {
                                if ((a.mid[k] - b.mid[l]).magnitude > a.ext[k] + b.ext[l] + Slop)
                                {
                                    continue;
                                }
                                Vector3 p1;
                                Vector3 p2;
                                ClosestPoints(a.a[k], a.b[k], b.a[l], b.b[l], out p1, out p2);
                                Vector3 gap = p1 - p2;
                                float dist = gap.magnitude;
                                Vector3 n = dist > 1e-6f ? gap * (1f / dist) : Vector3.up;
                                Contact(a, k, b, l, b.colliders[l], n, p2 + n * b.r[l], a.r[k] + b.r[l] - dist);
                            }
                        }
                    }
                }
            }
            foreach (Body b in bodies)
            {
                Rigidbody rb = b.rb;
                // Rest is judged by fixed speed limits held for SleepFrames frames, whereas Unity
                // puts a body to sleep once its mass-normalised kinetic energy falls below
                // Rigidbody.sleepThreshold.
                bool still = rb.m_Velocity.magnitude < 0.1f && rb.m_AngularVelocity.magnitude < 1f;
                rb.m_Still = still ? Math.Min(rb.m_Still + 1, SleepFrames) : 0;
                if (Asleep(b))
                {
                    rb.m_Velocity = rb.m_AngularVelocity = Vector3.zero;
                }
            }
            Dictionary<Tuple<Collider, Collider>, Touch> last = s_Touching;
            s_Touching = s_Now;
            // Only the Enter messages are sent; Unity also sends OnCollisionStay, OnCollisionExit,
            // OnTriggerStay and OnTriggerExit.
            foreach (KeyValuePair<Tuple<Collider, Collider>, Touch> pair in s_Now)
            {
                if (!last.ContainsKey(pair.Key))
                {
                    Enter(pair.Value);
                }
            }
        }

        // Mass and a single moment of inertia from the colliders' spread about the centre of mass; any torque added.
        // A body that sleeps keeps its shapes from the frame before.
        static void Prepare(Body b)
        {
            Rigidbody rb = b.rb;
            int count = b.colliders.Count;
            if (b.a != null && Asleep(b))
            {
                return;
            }
            if (b.a == null)
            {
                b.a = new Vector3[count];
                b.b = new Vector3[count];
                b.r = new float[count];
                b.mid = new Vector3[count];
                b.ext = new float[count];
            }
            Shapes(b);
            b.bound = 0f;
            float k2 = 0f;
            for (int i = 0; i < count; i++)
            {
                float d = (b.mid[i] - b.com).magnitude;
                float half = b.ext[i] - b.r[i];
                k2 += d * d + 0.4f * b.r[i] * b.r[i] + half * half / 3f;
                b.bound = Mathf.Max(b.bound, d + b.ext[i]);
            }
            b.invMass = 1f / Mathf.Max(rb.mass, 1e-4f);
            b.invInertia = 1f / Mathf.Max(rb.mass * k2 / Mathf.Max(count, 1), 1e-6f);
            rb.m_AngularVelocity = Clamp(rb, rb.m_AngularVelocity + rb.m_Torque * (FixedDeltaTime * b.invInertia));
            rb.m_Torque = Vector3.zero;
        }

        // Where the body's centre of mass and collider shapes are now (a box collider on a body is left out).
        static void Shapes(Body b)
        {
            b.com = b.rb.transform.position + b.rb.transform.rotation * b.rb.centerOfMass;
            for (int i = 0; i < b.colliders.Count; i++)
            {
                if (!b.colliders[i].Swept(out b.a[i], out b.b[i], out b.r[i]))
                {
                    b.a[i] = b.b[i] = new Vector3(0f, -1e6f, 0f);
                }
                b.mid[i] = (b.a[i] + b.b[i]) * 0.5f;
                b.ext[i] = (b.b[i] - b.a[i]).magnitude * 0.5f + b.r[i];
            }
        }

        static void Integrate(Body b, float h)
        {
            Rigidbody rb = b.rb;
            Transform t = rb.transform;
            Vector3 v = rb.m_Velocity;
            if (rb.useGravity)
            {
                v = v + new Vector3(0f, -9.81f * h, 0f);
            }
            Vector3 w = rb.freezeRotation ? Vector3.zero : rb.m_AngularVelocity * Mathf.Max(0f, 1f - rb.angularDrag * h);
            rb.m_Velocity = v;
            rb.m_AngularVelocity = w;
            Quaternion q = t.rotation;
            Vector3 com = t.position + q * rb.centerOfMass + v * h;
            float angle = w.magnitude * h;
            if (angle > 0f)
            {
                q = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, w) * q;
                float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                q = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
                t.rotation = q;
            }
            if (v.x != 0f || v.y != 0f || v.z != 0f || angle > 0f)
            {
                t.position = com - q * rb.centerOfMass;
                Shapes(b);
            }
        }

        // Collider k of body a against collider y (collider l of body b, or a static box): the normal from y to it,
        // the point on y and how deep they overlap. Records the touch, then pushes them apart.
        static void Contact(Body a, int k, Body b, int l, Collider y, Vector3 n, Vector3 p, float depth)
        {
            Collider x = a.colliders[k];
            if (depth <= -Slop || (y.isTrigger && depth <= 0f))
            {
                return;
            }
            Tuple<Collider, Collider> key = Tuple.Create(x, y);
            if (!s_Now.ContainsKey(key))
            {
                Touch touch = new Touch();
                touch.a = a;
                touch.b = b;
                touch.ca = x;
                touch.cb = y;
                touch.normal = n;
                s_Now[key] = touch;
            }
            if (x.isTrigger || y.isTrigger)
            {
                return;
            }
            if (b != null && Asleep(a) != Asleep(b))
            {
                a.rb.m_Still = b.rb.m_Still = 0;
            }
            Vector3 rA = p - a.com;
            Vector3 rB = b != null ? p - b.com : Vector3.zero;
            float mu = (x.material.dynamicFriction + y.material.dynamicFriction) * 0.5f;
            float vn = Vector3.Dot(Relative(a, rA, b, rB), n);
            if (vn < 0f)
            {
                float jn = -vn / (Mass(a, rA, n) + Mass(b, rB, n));
                Impulse(a, rA, b, rB, n * jn);
                Vector3 vrel = Relative(a, rA, b, rB);
                Vector3 vt = vrel - n * Vector3.Dot(vrel, n);
                float slide = vt.magnitude;
                if (slide > 1e-6f)
                {
                    Vector3 tangent = vt * (1f / slide);
                    float jt = Math.Min(slide / (Mass(a, rA, tangent) + Mass(b, rB, tangent)), mu * jn);
                    Impulse(a, rA, b, rB, tangent * -jt);
                }
            }
            if (depth > 0f)
            {
                float share = a.invMass / (a.invMass + (b != null ? b.invMass : 0f));
                Move(a, n * (depth * share));
                if (b != null)
                {
                    Move(b, n * (-depth * (1f - share)));
                }
            }
        }

        static bool Asleep(Body b)
        {
            return b.rb.m_Still >= SleepFrames;
        }

        static void Move(Body b, Vector3 delta)
        {
            b.rb.transform.position = b.rb.transform.position + delta;
            Shapes(b);
        }

        // Segment a-b swept by r against a box (centre c, half size e): the deepest of its ends and middle.
        static float BoxDepth(Vector3 a, Vector3 b, float r, Vector3 c, Vector3 e, out Vector3 n, out Vector3 p)
        {
            float depth = -1f;
            n = Vector3.up;
            p = a;
            for (int i = 0; i < 3; i++)
            {
                Vector3 s = i == 0 ? a : i == 1 ? b : (a + b) * 0.5f;
                Vector3 d = s - c;
                Vector3 q = Clamp(d, e);
                Vector3 normal;
                float pen;
                if (q == d)
                {
                    float gx = e.x - Math.Abs(d.x);
                    float gy = e.y - Math.Abs(d.y);
                    float gz = e.z - Math.Abs(d.z);
                    float gap = Math.Min(gx, Math.Min(gy, gz));
                    normal = gap == gy ? new Vector3(0f, Math.Sign(d.y + 1e-9f), 0f) : gap == gx ? new Vector3(Math.Sign(d.x + 1e-9f), 0f, 0f) : new Vector3(0f, 0f, Math.Sign(d.z + 1e-9f));
                    pen = r + gap;
                }
                else
                {
                    normal = (d - q).normalized;
                    pen = r - (d - q).magnitude;
                }
                if (pen > depth)
                {
                    depth = pen;
                    n = normal;
                    p = s - normal * r;
                }
            }
            return depth;
        }

        static Vector3 Clamp(Vector3 d, Vector3 e)
        {
            return new Vector3(Mathf.Clamp(d.x, -e.x, e.x), Mathf.Clamp(d.y, -e.y, e.y), Mathf.Clamp(d.z, -e.z, e.z));
        }

        // The closest points of segments a1-b1 and a2-b2.
        static void ClosestPoints(Vector3 a1, Vector3 b1, Vector3 a2, Vector3 b2, out Vector3 p1, out Vector3 p2)
        {
            Vector3 d1 = b1 - a1;
            Vector3 d2 = b2 - a2;
            Vector3 r = a1 - a2;
            float aa = Vector3.Dot(d1, d1);
            float ee = Vector3.Dot(d2, d2);
            float f = Vector3.Dot(d2, r);
            float s = 0f;
            float t = 0f;
            if (aa > 1e-9f)
            {
                float c = Vector3.Dot(d1, r);
                if (ee > 1e-9f)
                {
                    float bb = Vector3.Dot(d1, d2);
                    float denom = aa * ee - bb * bb;
                    s = denom > 1e-9f ? Mathf.Clamp((bb * f - c * ee) / denom, 0f, 1f) : 0f;
                    t = (bb * s + f) / ee;
                    if (t < 0f || t > 1f)
                    {
                        t = Mathf.Clamp(t, 0f, 1f);
                        s = Mathf.Clamp((bb * t - c) / aa, 0f, 1f);
                    }
                }
                else
                {
                    s = Mathf.Clamp(-c / aa, 0f, 1f);
                }
            }
            else if (ee > 1e-9f)
            {
                t = Mathf.Clamp(f / ee, 0f, 1f);
            }
            p1 = a1 + d1 * s;
            p2 = a2 + d2 * t;
        }

        static Vector3 Relative(Body a, Vector3 rA, Body b, Vector3 rB)
        {
            Vector3 v = a.rb.m_Velocity + Vector3.Cross(a.rb.m_AngularVelocity, rA);
            return b == null ? v : v - b.rb.m_Velocity - Vector3.Cross(b.rb.m_AngularVelocity, rB);
        }

        // How much of an impulse along dir at r a body resists (0 for a static collider).
        static float Mass(Body b, Vector3 r, Vector3 dir)
        {
            return b == null ? 0f : b.invMass + Sq(Vector3.Cross(r, dir).magnitude) * b.invInertia;
        }

        static void Impulse(Body a, Vector3 rA, Body b, Vector3 rB, Vector3 j)
        {
            a.rb.m_Velocity = a.rb.m_Velocity + j * a.invMass;
            a.rb.m_AngularVelocity = Clamp(a.rb, a.rb.m_AngularVelocity + Vector3.Cross(rA, j) * a.invInertia);
            if (b != null)
            {
                b.rb.m_Velocity = b.rb.m_Velocity - j * b.invMass;
                b.rb.m_AngularVelocity = Clamp(b.rb, b.rb.m_AngularVelocity - Vector3.Cross(rB, j) * b.invInertia);
            }
        }

        static Vector3 Clamp(Rigidbody rb, Vector3 w)
        {
            float m = w.magnitude;
            return m > rb.maxAngularVelocity ? w * (rb.maxAngularVelocity / m) : w;
        }

        static float Sq(float f)
        {
            return f * f;
        }

        // A contact begun this frame: OnTriggerEnter to both sides, or OnCollisionEnter to each body.
        static void Enter(Touch t)
        {
            if (t.ca.isTrigger || t.cb.isTrigger)
            {
                Send(t.a.rb.gameObject, "OnTriggerEnter", t.cb);
                Send(t.cb.gameObject, "OnTriggerEnter", t.ca);
                return;
            }
            Rigidbody rbB = t.b != null ? t.b.rb : null;
            Vector3 vb = rbB != null ? rbB.m_Velocity : Vector3.zero;
            Send(t.a.rb.gameObject, "OnCollisionEnter", new Collision(t.cb, rbB, vb - t.a.rb.m_Velocity, new ContactPoint[] { new ContactPoint(t.normal) }));
            // When the other side is a static box, its object gets no OnCollisionEnter here,
            // whereas Unity sends the message to both objects.
            if (rbB != null)
            {
                Send(rbB.gameObject, "OnCollisionEnter", new Collision(t.ca, t.a.rb, t.a.rb.m_Velocity - vb, new ContactPoint[] { new ContactPoint(-t.normal) }));
            }
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.IsLive)
                {
                    mb.Send(message, arg);
                }
            }
        }
    }
}
