// Stand-in for the Unity engine's colliders and CharacterController (the engine itself is not rebuilt).
using System;

namespace UnityEngine
{
    /// <summary>Base of the shapes; its world box is position + scale * center, rotation ignored.</summary>
    public class Collider : Component
    {
        bool on = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return on; }
            set { on = value; }
        }

        /// <summary>Not destroyed, enabled and active in the hierarchy.</summary>
        internal bool Live
        {
            get { return this != null && on && gameObject.activeInHierarchy; }
        }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalHalf { get { return Vector3.zero; } }

        /// <summary>World box from position + scale * center, half size scaled (no rotation).</summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(s, LocalCenter);
            Vector3 h = LocalHalf;
            h = new Vector3(Math.Abs(s.x * h.x), Math.Abs(s.y * h.y), Math.Abs(s.z * h.z));
            min = c - h;
            max = c + h;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalf { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalf { get { return new Vector3(radius, radius, radius); } }
    }

    /// <summary>
    /// An upright capsule moved by Move: it passes through walls, lands on the ground plane (y = 0) and
    /// on the tops of solid boxes, climbs up to stepOffset and keeps to a surface up to stepOffset
    /// below while grounded. Gravity is the caller's.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;

        bool grounded;
        Vector3 lastVelocity;

        public bool isGrounded { get { return grounded; } }
        public Vector3 velocity { get { return lastVelocity; } }

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalf { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }

        public void Move(Vector3 motion)
        {
            if (!Live)
            {
                return;
            }
            Transform t = transform;
            Vector3 start = t.position;
            Vector3 p = start + motion;
            Vector3 s = t.lossyScale;
            float bottom = s.y * center.y - Math.Abs(s.y) * LocalHalf.y;
            float oldBottom = start.y + bottom;
            float newBottom = p.y + bottom;
            bool wasGrounded = grounded;
            grounded = false;
            if (motion.y <= 0)
            {
                RaycastHit hit;
                float from = Math.Max(oldBottom, newBottom) + stepOffset;
                if (Physics.Cast(new Vector3(p.x, from, p.z), Vector3.down, float.PositiveInfinity, -1, t, out hit))
                {
                    float surface = hit.point.y;
                    if (newBottom <= surface + 0.01f || (wasGrounded && newBottom - surface <= stepOffset))
                    {
                        p.y = surface - bottom;
                        grounded = true;
                    }
                }
            }
            t.position = p;
            lastVelocity = Time.deltaTime > 0 ? (p - start) / Time.deltaTime : Vector3.zero;
        }
    }
}
