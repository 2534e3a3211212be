// Stand-in for UnityEngine.Camera: Camera.main is the active camera tagged MainCamera; orthographic
// projection between screen pixels (1136x640) and world points.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        private static Camera cached;
        public static Camera main
        {
            get
            {
                if (cached != null && cached.enabled && cached.gameObject.inScene && cached.gameObject.activeInHierarchy && cached.tag == "MainCamera") return cached;
                foreach (GameObject go in World.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return cached = c;
                }
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>
        /// Always orthographic and ignores the camera's rotation, unlike Unity, which uses
        /// perspective unless orthographic is set and applies the transform's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * u, c.y + (p.y - Screen.height / 2f) * u, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((p.x - c.x) / u + Screen.width / 2f, (p.y - c.y) / u + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
    }
}
