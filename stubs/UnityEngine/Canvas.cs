// Stand-in for UnityEngine.Canvas: the root of UI objects; its sorting order decides which canvas
// takes the pointer first, and its scale comes from a CanvasScaler on it.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting;
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
    }
}
