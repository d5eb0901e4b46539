// Stand-in for UnityEngine's Camera: an orthographic projection along the camera's own forward axis
// (rotation (90,0,0) looks straight down: screen x = world x, screen y = world z).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 Axis(float x, float y, float z) { return transform.rotation * new Vector3(x, y, z); }

        // Viewport x and y run 0..1 across the view; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(0.5f + Geo.Dot(d, Axis(1, 0, 0)) / (2 * orthographicSize * aspect),
                0.5f + Geo.Dot(d, Axis(0, 1, 0)) / (2 * orthographicSize), Geo.Dot(d, Axis(0, 0, 1)));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + Axis(1, 0, 0) * ((position.x - 0.5f) * 2 * orthographicSize * aspect)
                + Axis(0, 1, 0) * ((position.y - 0.5f) * 2 * orthographicSize) + Axis(0, 0, 1) * position.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        // Starts on the camera plane and runs along the camera's forward axis.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Axis(0, 0, 1));
        }

        internal bool Sees(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0;
        }
    }
}
