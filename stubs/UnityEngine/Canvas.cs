// Stand-in for UnityEngine.Canvas: the root of UI objects, laid over the screen; its sorting order
// decides which canvas takes the pointer first, and its scale comes from a CanvasScaler on it.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }
}
