// Stand-in for Unity's Collider, SphereCollider, BoxCollider and MeshCollider (engine, plain stand-in): a sphere, or a box in the object's space (MeshCollider: unit cube).
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal, out Vector2 textureCoord);

        // Ray against the box center +- size/2 in the object's own space; t is the same along the world ray.
        internal bool IntersectBox(Vector3 center, Vector3 size, Vector3 origin, Vector3 direction, out float distance, out Vector3 normal, out Vector2 textureCoord)
        {
            distance = 0f;
            normal = Vector3.zero;
            textureCoord = Vector2.zero;
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = Math.Min(far, t2);
            }
            // A ray starting inside the box does not hit it, as in Unity.
            if (axis < 0 || near > far || near < 0f)
            {
                return false;
            }
            distance = near;
            Vector3 local = o + d * near;
            Vector3 f = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                f[i] = size[i] > 0f ? Mathf.Clamp01((local[i] - min[i]) / size[i]) : 0.5f;
            }
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = transform.rotation * n;
            // These face coordinates stand in for a mesh's UVs, even on a MeshCollider. Unity
            // gives a box collider hit a zero texture coordinate and a mesh hit its real UV.
            if (axis == 2)
            {
                textureCoord = new Vector2(n.z < 0f ? f.x : 1f - f.x, f.y);
            }
            else if (axis == 0)
            {
                textureCoord = new Vector2(n.x > 0f ? f.z : 1f - f.z, f.y);
            }
            else
            {
                textureCoord = new Vector2(f.x, n.y > 0f ? f.z : 1f - f.z);
            }
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center = Vector3.zero;

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal, out Vector2 textureCoord)
        {
            distance = 0f;
            normal = Vector3.zero;
            textureCoord = Vector2.zero;
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            Vector3 c = transform.TransformPoint(center);
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, direction);
            float cc = oc.sqrMagnitude - r * r;
            float disc = b * b - cc;
            // No hit when the sphere is missed or the ray starts inside it.
            if (cc < 0f || disc < 0f || b > 0f)
            {
                return false;
            }
            distance = -b - (float)Math.Sqrt(disc);
            normal = (origin + direction * distance - c).normalized;
            Vector3 n = Quaternion.Inverse(transform.rotation) * normal;
            // Unity gives a sphere collider hit a zero texture coordinate; this stub derives one
            // from the hit direction instead.
            textureCoord = new Vector2(0.5f + (float)Math.Atan2(n.x, -n.z) / (2f * Mathf.PI), 0.5f + (float)Math.Asin(Mathf.Clamp(n.y, -1f, 1f)) / Mathf.PI);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal, out Vector2 textureCoord)
        {
            return IntersectBox(center, size, origin, direction, out distance, out normal, out textureCoord);
        }
    }

    public class MeshCollider : Collider
    {
        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal, out Vector2 textureCoord)
        {
            return IntersectBox(Vector3.zero, Vector3.one, origin, direction, out distance, out normal, out textureCoord);
        }
    }
}
