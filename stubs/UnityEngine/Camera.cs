// Stand-in for Unity's Camera: a perspective (or orthographic) camera over Screen, looking along its local +z.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        private float TanHalfFov { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        // Camera-space point at depth z (along the view axis) under the given screen position.
        private Vector3 ViewPoint(Vector3 screen, float z)
        {
            float t = TanHalfFov;
            return new Vector3((screen.x / Screen.width * 2f - 1f) * t * aspect * z, (screen.y / Screen.height * 2f - 1f) * t * z, z);
        }

        /// <summary>
        /// Perspective only in this stub, even with orthographic set; for an orthographic camera,
        /// Unity gives parallel rays that start across the view plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * ViewPoint(position, 1f));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            if (orthographic)
                return transform.position + transform.rotation * new Vector3((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                    (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * ViewPoint(position, position.z);
        }

        /// <summary>
        /// Perspective only in this stub, unlike Unity when orthographic is set.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov;
            return new Vector3((v.x / (v.z * t * aspect) + 1f) / 2f * Screen.width, (v.y / (v.z * t) + 1f) / 2f * Screen.height, v.z);
        }
    }
}
