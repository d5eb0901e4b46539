// Stand-in for UnityEngine's RectTransformUtility: screen and rectangle conversions (no camera: overlay, world units are pixels).
using System;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }

        // The screen point on the rectangle's plane, in the rectangle's local space (pivot at 0,0).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 n = rect.rotation * new Vector3(0, 0, 1);
                float den = Geo.Dot(ray.direction, n);
                if (Math.Abs(den) < 1e-6f)
                    return false;
                world = ray.origin + ray.direction * (Geo.Dot(rect.position - ray.origin, n) / den);
            }
            Vector3 local = Quaternion.Inverse(rect.rotation) * (world - rect.position), s = rect.lossyScale;
            localPoint = new Vector2(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y);
            return true;
        }
    }
}
