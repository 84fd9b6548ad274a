// Stand-in for Unity's physics (not a rebuild of Unity): axis-aligned box colliders, Rigidbody as
// flags, trigger and collision messages each physics step, and Raycast against the boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r && r) return r;
                return null;
            }
        }

        /// <summary>
        /// The box is axis-aligned, a unit box scaled by lossyScale, with no size or center and no
        /// rotation. Unity's BoxCollider turns with its transform.
        /// </summary>
        internal virtual (Vector3 min, Vector3 max) Box()
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            var half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2;
            return (c - half, c + half);
        }
    }

    /// <summary>A unit box, scaled by its transform.</summary>
    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() =>
            Engine.ActiveObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();

        static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        internal static void Step()
        {
            List<Collider> all = Live();
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var nowContacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root || !Overlap(a, b)) continue;
                    // Trigger messages are sent here whether or not either collider has a
                    // Rigidbody. Unity sends them only when at least one of the pair has one.
                    if (a.isTrigger || b.isTrigger) nowTriggers.Add((a, b));
                    else if (a.attachedRigidbody || b.attachedRigidbody) nowContacts.Add((a, b));
                }
            foreach (var (a, b) in nowTriggers.Except(triggers)) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
            foreach (var (a, b) in triggers.Except(nowTriggers).Where(p => all.Contains(p.Item1) && all.Contains(p.Item2)))
            { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            // Only OnCollisionEnter is sent for contacts, and nothing is pushed apart. Unity also
            // sends OnCollisionStay and OnCollisionExit and resolves the overlap.
            foreach (var (a, b) in nowContacts.Except(contacts))
            {
                Send(a, "OnCollisionEnter", new Collision { collider = b });
                Send(b, "OnCollisionEnter", new Collision { collider = a });
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static void Send(Collider to, string message, object arg)
        {
            if (!to) return;
            var targets = new List<GameObject> { to.gameObject };
            if (to.attachedRigidbody is Rigidbody r && r.gameObject != to.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (mb) Engine.Call(mb, message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                var (min, max) = c.Box();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = Axis(origin, k), v = Axis(d, k), lo = Axis(min, k), hi = Axis(max, k);
                    if (Mathf.Abs(v) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (miss || near > far || near <= 0 || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, point = origin + d * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;

        internal static void Reset()
        {
            triggers.Clear();
            contacts.Clear();
        }
    }
}
