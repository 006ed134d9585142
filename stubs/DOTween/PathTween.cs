// Stand-in for DOTween's path tweener (the DOPath result) with SetLookAt and SetOptions: moves a transform
// in world space from its position through the waypoints, at even speed over the path's length.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class PathTween : Tweener
    {
        const int Samples = 20; // length samples per segment

        readonly Transform transform;
        readonly Vector3[] waypoints;
        readonly PathType pathType;
        bool closed, lookAt;
        float lookAhead;
        Vector3 forward = Vector3.forward, up = Vector3.up;
        AxisConstraint lockPosition, lockRotation;
        Vector3 startPosition, startEuler;
        Vector3[] points;
        float[] lengths; // cumulative length at each sample

        internal PathTween(Transform target, Vector3[] path, float duration, PathType pathType) : base(target, duration, null, null)
        {
            transform = target;
            waypoints = path;
            this.pathType = pathType;
            begin = Build;
            apply = Move;
        }

        // Turns the target to look at the path point lookAhead (a fraction of the path) ahead,
        // forwardDirection being the target's own forward.
        public PathTween SetLookAt(float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            lookAt = true;
            this.lookAhead = lookAhead;
            forward = forwardDirection ?? Vector3.forward;
            this.up = up ?? Vector3.up;
            return this;
        }

        // closePath joins the end back to the start; locked axes keep their start value.
        public PathTween SetOptions(bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            closed = closePath;
            this.lockPosition = lockPosition;
            this.lockRotation = lockRotation;
            return this;
        }

        void Build()
        {
            startPosition = transform.position;
            startEuler = transform.rotation.eulerAngles;
            List<Vector3> list = new List<Vector3> { startPosition };
            foreach (Vector3 p in waypoints)
                if (p != list[list.Count - 1]) list.Add(p); // repeated points would make loops in the curve
            if (closed && list.Count > 1 && list[list.Count - 1] != list[0]) list.Add(list[0]);
            points = list.ToArray();
            int samples = (points.Length - 1) * Samples;
            lengths = new float[samples + 1];
            Vector3 previous = points[0];
            for (int i = 1; i <= samples; i++)
            {
                Vector3 q = Curve(i / (float)Samples);
                lengths[i] = lengths[i - 1] + Vector3.Distance(previous, q);
                previous = q;
            }
        }

        void Move(float e)
        {
            Vector3 position = PointAt(e);
            transform.position = Locked(position, startPosition, lockPosition);
            if (!lookAt) return;
            Vector3 dir = PointAt(e + lookAhead) - position;
            if (!closed && e + lookAhead > 1) dir = position - PointAt(e - lookAhead);
            if (dir.sqrMagnitude < 1e-10f) return;
            Quaternion rotation = Quaternion.LookRotation(dir, up) * Quaternion.Inverse(Quaternion.LookRotation(forward, up));
            if (lockRotation != AxisConstraint.None)
                rotation = Quaternion.Euler(Locked(rotation.eulerAngles, startEuler, lockRotation));
            transform.rotation = rotation;
        }

        static Vector3 Locked(Vector3 v, Vector3 start, AxisConstraint axes)
        {
            if ((axes & AxisConstraint.X) != 0) v.x = start.x;
            if ((axes & AxisConstraint.Y) != 0) v.y = start.y;
            if ((axes & AxisConstraint.Z) != 0) v.z = start.z;
            return v;
        }

        // The point at fraction f of the path's length (wrapped on a closed path, clamped otherwise).
        Vector3 PointAt(float f)
        {
            if (points.Length < 2) return points[0];
            f = closed ? f - Mathf.Floor(f) : Mathf.Clamp01(f);
            float wanted = f * lengths[lengths.Length - 1];
            int lo = 1, hi = lengths.Length - 1;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (lengths[mid] < wanted) lo = mid + 1; else hi = mid;
            }
            float a = lengths[lo - 1], b = lengths[lo];
            return Curve((lo - 1 + (b > a ? (wanted - a) / (b - a) : 0)) / Samples);
        }

        // The point at curve parameter u: segment index plus the fraction within it.
        Vector3 Curve(float u)
        {
            int seg = Mathf.Min((int)u, points.Length - 2);
            float t = u - seg;
            Vector3 p1 = points[seg], p2 = points[seg + 1];
            if (pathType == PathType.Linear) return Vector3.LerpUnclamped(p1, p2, t);
            Vector3 p0 = Point(seg - 1), p3 = Point(seg + 2);
            return (p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (t * t) + (p1 * 3 - p0 - p2 * 3 + p3) * (t * t * t)) * 0.5f;
        }

        // Control points: wrapped on a closed path (whose last point is its first), clamped otherwise.
        Vector3 Point(int i)
        {
            int last = points.Length - 1;
            if (closed) return points[((i % last) + last) % last];
            return points[Mathf.Clamp(i, 0, last)];
        }
    }
}
