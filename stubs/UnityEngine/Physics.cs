// A plain stand-in for Unity's physics: box colliders and ray casts against them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Any collider other than a BoxCollider never reports a hit in this stub, whereas Unity tests
    /// each collider's own shape.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return this != null && Intersect(ray, maxDistance, ref hitInfo);
        }

        internal virtual bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit)
        {
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center = Vector3.zero;

        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i], ci = m_Center[i], hi = MathF.Abs(m_Size[i]) * 0.5f;
                if (float.IsNaN(oi) || float.IsNaN(di) || float.IsInfinity(oi))
                {
                    return false;
                }
                if (MathF.Abs(di) < 1e-12f)
                {
                    if (oi < ci - hi || oi > ci + hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (ci - hi - oi) / di, t2 = (ci + hi - oi) / di;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            if (near > far || near < 0f || near > maxDistance)
            {
                return false;
            }
            hit.point = transform.TransformPoint(o + d * near);
            hit.distance = near;
            hit.collider = this;
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>In the scene's order, not by distance: Unity promises no order.</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            // Layers play no part here; Unity's RaycastAll by default skips colliders on the
            // Ignore Raycast layer.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && c.Raycast(ray, out RaycastHit hit, float.PositiveInfinity))
                {
                    hits.Add(hit);
                }
            }
            return hits.ToArray();
        }
    }
}
