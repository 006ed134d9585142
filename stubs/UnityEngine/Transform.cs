// Stand-in for UnityEngine's Transform and RectTransform: parent/children and a TRS chain
// (world = parent chain of local position, rotation, scale; lossyScale is the product of scales).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPositionV;
        internal Quaternion localRotationQ = Quaternion.identity;
        internal Vector3 localScaleV = Vector3.one;
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();

        internal void CopyFrom(Transform other)
        {
            localPositionV = other.localPositionV;
            localRotationQ = other.localRotationQ;
            localScaleV = other.localScaleV;
            parentRef = other.parentRef;
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (var c in children) c.parentRef = this;
            other.children.Clear();
            other.parentRef = null;
        }

        public Vector3 localPosition { get { return localPositionV; } set { localPositionV = value; } }
        public Quaternion localRotation { get { return localRotationQ; } set { localRotationQ = value; } }
        public Vector3 localScale { get { return localScaleV; } set { localScaleV = value; } }

        public Vector3 position
        {
            get { return parentRef == null ? localPositionV : parentRef.TransformPoint(localPositionV); }
            set { localPositionV = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentRef == null ? localRotationQ : parentRef.rotation * localRotationQ; }
            set { localRotationQ = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parentRef == null ? localScaleV : Vector3.Scale(parentRef.lossyScale, localScaleV); } }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotationQ.eulerAngles; } set { localRotationQ = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        // worldPositionStays keeps world position, rotation and scale. Appends as the last child.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!parent) parent = null;   // destroyed counts as null
            if (ReferenceEquals(parent, parentRef)) return;
            if (parent != null && parent.IsChildOf(this)) throw new InvalidOperationException("SetParent would make " + name + " its own ancestor.");
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScaleV = parent == null ? ws : Divide(ws, parent.lossyScale);
            }
            if (gameObject != null && !gameObject.destroying) Engine.RefreshHierarchy(gameObject);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // Throws ArgumentOutOfRangeException here; Unity throws UnityException with this
            // message.
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            return children[index];
        }

        // Direct children only, inactive ones included.
        public Transform Find(string name)
        {
            // Compares whole names only, so a path such as "A/B" finds nothing here, where Unity
            // follows the path.
            foreach (var c in children)
                if (c.name == name) return c;
            return null;
        }

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.parentRef)
                if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        // Own axes, rotation only (Space.Self).
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Rotate(Vector3 eulers) { localRotationQ = localRotationQ * Quaternion.Euler(eulers); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = localPositionV + localRotationQ * Vector3.Scale(localScaleV, point);
            return parentRef == null ? p : parentRef.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = parentRef == null ? point : parentRef.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotationQ) * (p - localPositionV), localScaleV);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Only stored; nothing here sizes or lays out anything from it.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Here this is just the local x and y, with z kept. Unity measures it from the anchors and
        /// pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPositionV.x, localPositionV.y); }
            set { localPositionV = new Vector3(value.x, value.y, localPositionV.z); }
        }
    }
}
