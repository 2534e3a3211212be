// Stand-in for UnityEngine.LayerMask (a bit mask of physics layers, interchangeable with int).
namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { LayerMask m; m.mask = i; return m; }
    }
}
