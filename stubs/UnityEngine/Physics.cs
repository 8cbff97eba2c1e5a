// Stand-in for the Unity engine's physics: Physics, Rigidbody, RaycastHit, Collision (the engine itself is not rebuilt).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>A body moved by its velocity each physics step; gravity pulls it unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        /// <summary>Moves by the velocity; lands on a surface (ground or box top) passed on the way down.</summary>
        internal void Integrate(float dt)
        {
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            Transform t = transform;
            Vector3 start = t.position;
            Vector3 p = start + velocity * dt;
            float bottom = 0;
            foreach (Collider c in GetComponents<Collider>())
            {
                if (c.Live && !c.isTrigger)
                {
                    Vector3 min, max;
                    c.WorldBox(out min, out max);
                    bottom = min.y - start.y;
                    break;
                }
            }
            RaycastHit hit;
            if (velocity.y <= 0 && Physics.Cast(new Vector3(p.x, start.y + bottom + 0.01f, p.z), Vector3.down, float.PositiveInfinity, -1, t, out hit)
                && p.y + bottom < hit.point.y)
            {
                p.y = hit.point.y - bottom;
                velocity.y = 0;
            }
            t.position = p;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    /// <summary>What OnCollisionEnter receives: the other side.</summary>
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// The world: a ground plane at y = 0 and the tops of solid box colliders (tilted with their box).
    /// Each step moves rigidbodies, then sends trigger enter/exit and collision enter between the
    /// colliders of the object tagged Player (and its children) and every other collider.
    /// </summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Player/other collider pairs overlapping at the last step.</summary>
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>(new PairComparer());

        internal static void Reset() { touching.Clear(); }

        /// <summary>
        /// A ray against the ground plane and the tops of solid boxes (hit from above only), on the layers
        /// of `layerMask` (the ground plane is layer 0).
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return Cast(origin, direction, maxDistance, layerMask, null, out hitInfo);
        }

        /// <summary>Nearest hit; colliders on `skip` or under it are ignored.</summary>
        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int mask, Transform skip, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            if (d.y < 0 && origin.y >= 0 && (mask & 1) != 0)
            {
                float t = origin.y / -d.y;
                if (t <= best)
                {
                    best = t;
                    found = true;
                    hit.normal = Vector3.up;
                }
            }
            foreach (GameObject go in Live())
            {
                if ((mask & (1 << go.layer)) == 0 || Under(go.transform, skip))
                {
                    continue;
                }
                foreach (BoxCollider b in go.GetComponents<BoxCollider>())
                {
                    float t;
                    Vector3 n;
                    if (b.Live && !b.isTrigger && Top(b, origin, d, out t, out n) && t <= best)
                    {
                        best = t;
                        found = true;
                        hit.normal = n;
                    }
                }
            }
            if (found)
            {
                hit.distance = best;
                hit.point = origin + d * best;
            }
            return found;
        }

        /// <summary>Where a ray from above meets the box's top face (in the box's own rotated frame).</summary>
        static bool Top(BoxCollider b, Vector3 origin, Vector3 d, out float t, out Vector3 normal)
        {
            Transform tr = b.transform;
            Quaternion inv = Quaternion.Inverse(tr.rotation);
            Vector3 s = tr.lossyScale;
            Vector3 k = new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
            Vector3 o = Vector3.Scale(k, inv * (origin - tr.position));
            Vector3 v = Vector3.Scale(k, inv * d);
            Vector3 h = b.size * 0.5f;
            float top = b.center.y + h.y;
            normal = (tr.rotation * Vector3.up).normalized;
            t = v.y < 0 ? (top - o.y) / v.y : -1;
            if (t < 0)
            {
                return false;
            }
            Vector3 p = o + v * t;
            return Math.Abs(p.x - b.center.x) <= h.x && Math.Abs(p.z - b.center.z) <= h.z;
        }

        static bool Under(Transform t, Transform root)
        {
            for (; root != null && t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        static List<GameObject> Live()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in GameObject.All)
            {
                if (go != null && go.activeInHierarchy)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        /// <summary>Called by the frame loop after the scripts' FixedUpdate.</summary>
        internal static void Step(float dt)
        {
            List<GameObject> world = Live();
            foreach (GameObject go in world)
            {
                foreach (Rigidbody r in go.GetComponents<Rigidbody>())
                {
                    if (r != null && !r.isKinematic)
                    {
                        r.Integrate(dt);
                    }
                }
            }

            HashSet<Collider> mine = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in world)
            {
                if (go.CompareTag("Player"))
                {
                    foreach (Collider c in go.GetComponentsInChildren<Collider>())
                    {
                        if (c.Live)
                        {
                            mine.Add(c);
                        }
                    }
                }
            }
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>(new PairComparer());
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            foreach (GameObject go in world)
            {
                foreach (Collider o in go.GetComponents<Collider>())
                {
                    if (!o.Live || mine.Contains(o))
                    {
                        continue;
                    }
                    foreach (Collider p in mine)
                    {
                        KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(p, o);
                        if (Overlap(p, o) && now.Add(pair) && !touching.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            List<KeyValuePair<Collider, Collider>> left = new List<KeyValuePair<Collider, Collider>>();
            foreach (KeyValuePair<Collider, Collider> pair in touching)
            {
                // A pair whose collider was disabled, deactivated or destroyed is dropped without a message.
                if (!now.Contains(pair) && pair.Key.Live && pair.Value.Live)
                {
                    left.Add(pair);
                }
            }
            touching = now;

            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                Collider p = pair.Key, o = pair.Value;
                if (p.isTrigger || o.isTrigger)
                {
                    Messages.Send(o.gameObject, "OnTriggerEnter", p, true);
                    Messages.Send(p.gameObject, "OnTriggerEnter", o, true);
                }
                else
                {
                    Messages.Send(o.gameObject, "OnCollisionEnter", new Collision { gameObject = p.gameObject }, true);
                    Messages.Send(p.gameObject, "OnCollisionEnter", new Collision { gameObject = o.gameObject }, true);
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in left)
            {
                Collider p = pair.Key, o = pair.Value;
                if (p.isTrigger || o.isTrigger)
                {
                    Messages.Send(o.gameObject, "OnTriggerExit", p, true);
                    Messages.Send(p.gameObject, "OnTriggerExit", o, true);
                }
            }
        }

        /// <summary>
        /// Separating-axis test of p's world box against o (a box collider in its rotated frame, any
        /// other shape by its world box). Resting on (or stepping onto) a solid box's possibly tilted top doesn't count.
        /// </summary>
        static bool Overlap(Collider p, Collider o)
        {
            const float eps = 0.01f;
            Vector3 min, max;
            p.WorldBox(out min, out max);
            Vector3 c = (min + max) * 0.5f, h = (max - min) * 0.5f, oc, oh, half = Vector3.zero;
            Vector3[] ax = null;
            BoxCollider b = o as BoxCollider;
            if (b != null)
            {
                Transform tr = b.transform;
                Vector3 s = tr.lossyScale;
                half = Vector3.Scale(s, b.size * 0.5f);
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                oc = tr.position + tr.rotation * Vector3.Scale(s, b.center);
                ax = new Vector3[] { tr.rotation * Vector3.right, tr.rotation * Vector3.up, tr.rotation * Vector3.forward };
                oh = Reach(ax[0], half.x) + Reach(ax[1], half.y) + Reach(ax[2], half.z);
            }
            else
            {
                o.WorldBox(out min, out max);
                oc = (min + max) * 0.5f;
                oh = (max - min) * 0.5f;
            }
            Vector3 d = c - oc;
            if (Math.Abs(d.x) >= h.x + oh.x - eps || Math.Abs(d.y) >= h.y + oh.y - eps || Math.Abs(d.z) >= h.z + oh.z - eps)
            {
                return false;
            }
            if (b == null)
            {
                return true;
            }
            float[] hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                Vector3 a = ax[i];
                if (Math.Abs(Vector3.Dot(d, a)) >= Math.Abs(a.x) * h.x + Math.Abs(a.y) * h.y + Math.Abs(a.z) * h.z + hs[i] - eps)
                {
                    return false;
                }
            }
            // A character controller steps onto a top up to stepOffset above its bottom.
            CharacterController cc = p as CharacterController;
            Vector3 n = ax[1], top = oc + n * half.y;
            return b.isTrigger || p.isTrigger || n.y < 0.1f
                || c.y - h.y < top.y - (n.x * (c.x - top.x) + n.z * (c.z - top.z)) / n.y - (cc != null ? cc.stepOffset : 0.05f);
        }

        static Vector3 Reach(Vector3 a, float r)
        {
            return new Vector3(Math.Abs(a.x) * r, Math.Abs(a.y) * r, Math.Abs(a.z) * r);
        }

        sealed class PairComparer : IEqualityComparer<KeyValuePair<Collider, Collider>>
        {
            public bool Equals(KeyValuePair<Collider, Collider> a, KeyValuePair<Collider, Collider> b)
            {
                return ReferenceEquals(a.Key, b.Key) && ReferenceEquals(a.Value, b.Value);
            }

            public int GetHashCode(KeyValuePair<Collider, Collider> a)
            {
                return RuntimeHelpers.GetHashCode(a.Key) * 31 + RuntimeHelpers.GetHashCode(a.Value);
            }
        }
    }
}
