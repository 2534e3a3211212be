// Stand-in for UnityEngine.Camera: Camera.main is the active camera tagged MainCamera; orthographic
// projection between screen pixels (1136x640) and world points.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float depth;
        public Color backgroundColor;
        public int cullingMask = -1;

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

        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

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
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
    }
}
