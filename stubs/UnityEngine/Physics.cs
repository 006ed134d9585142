// Stand-in for UnityEngine's Physics raycasts, Collider/BoxCollider and Rigidbody. Rays are tested against
// enabled BoxColliders as oriented boxes (center/size in the collider's local space). No simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            var hits = RaycastAll(ray, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        // Nearest first. Triggers included; a box the ray starts inside is not hit (as in Unity).
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
        {
            // No layer mask is applied here, whereas Unity's default mask leaves out the Ignore
            // Raycast layer, and Unity does not promise any order for RaycastAll.
            var hits = new List<RaycastHit>();
            foreach (var c in Engine.components)
            {
                var box = c as BoxCollider;
                if (box == null || box.destroyed || !box.enabled || !box.gameObject.activeInHierarchy) continue;
                float t;
                if (Intersect(box, ray, out t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Slab test in the box's local space; the map is affine, so t stays the world distance.
        static bool Intersect(BoxCollider box, Ray ray, out float t)
        {
            t = 0f;
            var tr = box.transform;
            var o = tr.InverseTransformPoint(ray.origin);
            var d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
            var c = box.center;
            var h = new Vector3(Math.Abs(box.size.x), Math.Abs(box.size.y), Math.Abs(box.size.z)) * 0.5f;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            float[] min = { c.x - h.x, c.y - h.y, c.z - h.z }, max = { c.x + h.x, c.y + h.y, c.z + h.z };
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-12f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0f) return false;
            t = tmin;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;

        /// <summary>
        /// Velocity changes at once and isKinematic is ignored here, while in Unity the force takes
        /// effect in the next physics step and has no effect on a kinematic body.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }
}
