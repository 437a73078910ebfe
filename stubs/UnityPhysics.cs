// Stand-in for Unity's physics (UnityEngine): gravity on a Rigidbody, resting on colliders below, and box
// overlaps sending OnTrigger/OnCollision Enter and Exit where one side has a Rigidbody. Boxes are tested by
// their world-aligned bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // The push of one 0.02 s physics step, fading to nothing at radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            // A radius of 0 gives no push here, since distance over 0 clamps to 1 and the falloff
            // to 0, while Unity applies the full force at any distance.
            float fall = 1 - Mathf.Clamp01(d.magnitude / explosionRadius);
            velocity += d.normalized * (explosionForce * 0.02f * fall);
        }
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Looks only on the collider's own object, whereas Unity's attachedRigidbody also finds a
        /// Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 c = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)));
                    min = new Vector3(System.Math.Min(min.x, c.x), System.Math.Min(min.y, c.y), System.Math.Min(min.z, c.z));
                    max = new Vector3(System.Math.Max(max.x, c.x), System.Math.Max(max.y, c.y), System.Math.Max(max.z, c.z));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        const float Touch = 0.01f;
        static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Step(float dt)
        {
            List<Component> all = Engine.Components().ToList();
            List<Collider> cols = all.OfType<Collider>().Where(c => c.enabled).ToList();
            foreach (Rigidbody rb in all.OfType<Rigidbody>())
            {
                Collider own = rb.GetComponent<Collider>();
                float bottom = own == null ? 0 : own.bounds.min.y;
                rb.velocity.y -= 9.81f * dt;
                rb.transform.position += rb.velocity * dt;
                foreach (Collider c in cols.Where(c => own != null && !own.isTrigger && !c.isTrigger && c.gameObject != rb.gameObject))
                {
                    Bounds a = own.bounds, b = c.bounds;
                    // Lands on what it was above: a floor's top, not a wall's side.
                    if (Overlaps(a, b, -Touch, 0) && Overlaps(a, b, -Touch, 2) && a.min.y < b.max.y && bottom >= b.max.y - 0.05f)
                    {
                        rb.transform.position += Vector3.up * (b.max.y - a.min.y);
                        rb.velocity.y = System.Math.Max(rb.velocity.y, 0);
                    }
                }
            }
            Dictionary<Collider, Bounds> box = cols.ToDictionary(c => c, c => c.bounds);
            bool[] moving = cols.Select(c => c.attachedRigidbody != null).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = 0; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (moving[i] && a.gameObject != b.gameObject && (!moving[j] || i < j)
                        && Overlaps(box[a], box[b], Touch, 0) && Overlaps(box[a], box[b], Touch, 1) && Overlaps(box[a], box[b], Touch, 2))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Send(p, "Enter");
            }
            // Like Unity, a contact that ends because a side was disabled or destroyed sends no Exit.
            foreach (var p in contacts.Where(p => !now.Contains(p) && Alive(p.Key) && Alive(p.Value)).ToList())
            {
                Send(p, "Exit");
            }
            // Pairs that stay in contact get no message, whereas Unity sends OnCollisionStay and
            // OnTriggerStay for them.
            contacts = now;
        }

        static bool Alive(Collider c)
        {
            return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
        }

        static bool Overlaps(Bounds a, Bounds b, float touch, int axis)
        {
            float[] amin = { a.min.x, a.min.y, a.min.z }, amax = { a.max.x, a.max.y, a.max.z };
            float[] bmin = { b.min.x, b.min.y, b.min.z }, bmax = { b.max.x, b.max.y, b.max.z };
            return amin[axis] < bmax[axis] + touch && amax[axis] > bmin[axis] - touch;
        }

        static void Send(KeyValuePair<Collider, Collider> p, string phase)
        {
            if (p.Key.isTrigger || p.Value.isTrigger)
            {
                p.Key.gameObject.SendMessage("OnTrigger" + phase, p.Value);
                p.Value.gameObject.SendMessage("OnTrigger" + phase, p.Key);
            }
            else
            {
                p.Key.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = p.Value });
                p.Value.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = p.Key });
            }
        }
    }
}
