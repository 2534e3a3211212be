// Stand-in for UnityEngine.LayerMask (a bit mask of physics layers, passed on as an int).
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
    }
}
