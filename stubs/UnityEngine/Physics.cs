// Stand-in for the Unity engine's 2D physics, in its plainest form: bodies keep their velocity, turn
// by their angular velocity and fall with gravity, a body is pushed back out of a solid collider,
// and overlapping colliders send the trigger and collision messages. The 3D physics is plainer
// still: no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;
        /// <summary>A force applied over one physics step.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Vector2 Half { get { return Vector2.zero; } }
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal virtual float Radius { get { return -1; } }
        public Bounds bounds { get { return new Bounds(Center, new Vector3(Half.x * 2, Half.y * 2, 0)); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half { get { return new Vector2(Radius, Radius); } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        /// <summary>
        /// This stub's default mask of -1 takes all layers; Unity's default, DefaultRaycastLayers,
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, -1); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Overlaps(c, point, radius)) return c;
            return null;
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> l = new List<Collider2D>();
            foreach (GameObject go in Engine.AllActive())
                foreach (Component c in go.components) if (c is Collider2D col && col.enabled) l.Add(col);
            return l;
        }
        internal static bool Overlaps(Collider2D c, Vector2 p, float r)
        {
            Vector2 d = p - c.Center;
            if (c.Radius >= 0) return d.magnitude <= c.Radius + r;
            Vector2 h = c.Half;
            float dx = Math.Max(Math.Abs(d.x) - h.x, 0), dy = Math.Max(Math.Abs(d.y) - h.y, 0);
            return dx * dx + dy * dy <= r * r;
        }
        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a.Radius >= 0 && b.Radius >= 0) return (a.Center - b.Center).magnitude <= a.Radius + b.Radius;
            if (a.Radius >= 0) return Overlaps(b, a.Center, a.Radius);
            if (b.Radius >= 0) return Overlaps(a, b.Center, b.Radius);
            // Boxes are compared axis-aligned, ignoring the transform's rotation; Unity's
            // BoxCollider2D turns with its transform.
            Vector2 d = a.Center - b.Center, h = a.Half + b.Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }

        internal static void Reset() { touching.Clear(); gravity = new Vector2(0, -9.81f); }

        internal static void Forget(List<GameObject> gone)
        {
            touching.RemoveWhere(p => gone.Contains(p.Item1.gameObject) || gone.Contains(p.Item2.gameObject));
        }

        /// <summary>One physics step: move the bodies, push them out of solid colliders, send the messages.</summary>
        internal static void Simulate(float dt)
        {
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.AllActive())
                foreach (Component c in go.components) if (c is Rigidbody2D rb) bodies.Add(rb);
            foreach (Rigidbody2D rb in bodies)
            {
                if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.rotation = Quaternion.Euler(rb.transform.rotation.eulerAngles + new Vector3(0, 0, rb.angularVelocity * dt));
            }
            List<Collider2D> cols = Colliders();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if ((ra == null && rbb == null) || (ra != null && ra == rbb) || !Overlap(a, b)) continue;
                    Tuple<Collider2D, Collider2D> key = Tuple.Create(a, b);
                    now.Add(key);
                }
            foreach (Tuple<Collider2D, Collider2D> p in now)
            {
                Collider2D a = p.Item1, b = p.Item2;
                if (a.isTrigger || b.isTrigger) continue;
                Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                bool da = ra != null && !ra.isKinematic, db = rbb != null && !rbb.isKinematic;
                if (da && db) { PushOut(ra, a, b, 0.5f); PushOut(rbb, b, a, 0.5f); }
                else if (da) PushOut(ra, a, b, 1);
                else if (db) PushOut(rbb, b, a, 1);
            }
            foreach (Tuple<Collider2D, Collider2D> p in now)
            {
                bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
                string phase = touching.Contains(p) ? "Stay" : "Enter";
                Send(p.Item1, p.Item2, trigger, phase);
                Send(p.Item2, p.Item1, trigger, phase);
            }
            foreach (Tuple<Collider2D, Collider2D> p in touching)
                if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed)
                {
                    bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
                    Send(p.Item1, p.Item2, trigger, "Exit");
                    Send(p.Item2, p.Item1, trigger, "Exit");
                }
            touching = now;
        }
        static void PushOut(Rigidbody2D rb, Collider2D mine, Collider2D other, float share)
        {
            // A circle is pushed out as its bounding square through Half; Unity resolves contacts
            // against the circle's own shape.
            Vector2 d = mine.Center - other.Center, h = mine.Half + other.Half;
            float px = h.x - Math.Abs(d.x), py = h.y - Math.Abs(d.y);
            if (px <= 0 || py <= 0) return;
            if (px < py)
            {
                float sx = d.x >= 0 ? 1 : -1;
                rb.transform.position += new Vector3(sx * px * share, 0, 0);
                if (rb.velocity.x * sx < 0) rb.velocity.x = 0;
            }
            else
            {
                float sy = d.y >= 0 ? 1 : -1;
                rb.transform.position += new Vector3(0, sy * py * share, 0);
                if (rb.velocity.y * sy < 0) rb.velocity.y = 0;
            }
        }
        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            // The Collision2D here carries only the other collider; Unity's also holds contact
            // points and relative velocity.
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            string msg = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject g in targets)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awakeCalled && !mb.destroyed) Engine.Message(mb, msg, arg);
        }
    }

    // The plain 3D physics that DieExplosion compiles against: no simulation of its own.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// This stub adds the force straight to velocity, ignoring mass and time; Unity's default
        /// ForceMode.Force divides by mass and scales by the physics step.
        /// </summary>
        public void AddForce(Vector3 f) { velocity += f; }
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwards)
        {
            Vector3 d = transform.position - position;
            float falloff = radius > 0 ? Math.Max(0, 1 - d.magnitude / radius) : 1;
            velocity += (d.normalized + new Vector3(0, upwards, 0)).normalized * force * falloff;
        }
    }
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 relativeVelocity { get; internal set; }
    }
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> l = new List<Collider>();
            // Only the collider's transform position is tested against the radius here; Unity
            // tests the sphere against the collider's shape.
            foreach (GameObject go in Engine.AllActive())
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && Vector3.Distance(col.transform.position, position) <= radius) l.Add(col);
            return l.ToArray();
        }
    }
}
