// Stand-in for UnityEngine.Camera, Plane, GeometryUtility and Gizmos: a perspective camera that keeps its field
// of view and clip planes (Camera.main is the first enabled camera tagged "MainCamera"), screen rays and
// frustum planes computed from them; gizmos draw nothing.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static readonly Registry<Camera> enabledCameras = new Registry<Camera>(null, null);

        private float fieldOfViewValue = 60f;
        private float nearClipPlaneValue = 0.3f;
        private float farClipPlaneValue = 1000f;

        /// <summary>The first enabled camera, on an active object, tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in enabledCameras.Live())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>The vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get { return fieldOfViewValue; }
        }

        public float nearClipPlane
        {
            get { return nearClipPlaneValue; }
        }

        public float farClipPlane
        {
            get { return farClipPlaneValue; }
        }

        /// <summary>Width over height: the screen's.</summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The ray from the near plane through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanV = Mathf.Tan(fieldOfViewValue * 0.5f * Mathf.Deg2Rad);
            float x = (2f * position.x / Screen.width - 1f) * tanV * aspect;
            float y = (2f * position.y / Screen.height - 1f) * tanV;
            Vector3 local = new Vector3(x, y, 1f);
            Vector3 world = transform.rotation * local;
            return new Ray(transform.position + world * nearClipPlaneValue, world);
        }

        internal override void EngineEnable() { enabledCameras.Add(this); }
        internal override void EngineDisable() { enabledCameras.Remove(this); }
        internal override void EngineDestroy() { enabledCameras.Remove(this); }
    }

    public struct Plane
    {
        private Vector3 normalValue;
        private float distanceValue;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normalValue = inNormal.normalized;
            distanceValue = -Vector3.Dot(normalValue, inPoint);
        }

        public Vector3 normal { get { return normalValue; } }

        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normalValue, point) + distanceValue; }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's view (left, right, bottom, top, near, far), normals pointing inside.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Quaternion q = t.rotation;
            Vector3 p = t.position;
            float tanV = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float tanH = tanV * camera.aspect;
            Vector3 forward = q * Vector3.forward;
            return new[]
            {
                new Plane(q * new Vector3(1f, 0f, tanH), p),
                new Plane(q * new Vector3(-1f, 0f, tanH), p),
                new Plane(q * new Vector3(0f, 1f, tanV), p),
                new Plane(q * new Vector3(0f, -1f, tanV), p),
                new Plane(forward, p + forward * camera.nearClipPlane),
                new Plane(-forward, p + forward * camera.farClipPlane)
            };
        }

        /// <summary>True unless the box lies wholly outside one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                Vector3 farthest = new Vector3(c.x + (n.x >= 0f ? e.x : -e.x), c.y + (n.y >= 0f ? e.y : -e.y), c.z + (n.z >= 0f ? e.z : -e.z));
                if (plane.GetDistanceToPoint(farthest) < 0f) return false;
            }
            return true;
        }
    }

    /// <summary>Editor drawing aids: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { set { } }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
