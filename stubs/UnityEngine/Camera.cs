// Stand-in for UnityEngine's Camera: perspective projection from its transform (looking along local +z),
// vertical fieldOfView and the Screen's aspect.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // First enabled Camera on an active GameObject, in creation order (no tags here).
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.components)
                    if (c is Camera cam && !cam.destroyed && cam.isActiveAndEnabled) return cam;
                return null;
            }
        }

        float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // z of the result is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov;
            float nx = v.x / (v.z * t * aspect), ny = v.y / (v.z * t);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, v.z);
        }

        // z of the argument is the depth along the camera's forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = 2f * position.x / Screen.width - 1f, ny = 2f * position.y / Screen.height - 1f;
            float t = TanHalfFov, d = position.z;
            var local = new Vector3(nx * d * t * aspect, ny * d * t, d);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        // Origin on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, origin - transform.position);
        }
    }
}
