// Stand-in for UnityEngine.Random (Unity's global random numbers): the scripts only name it, in a
// using alias.
namespace UnityEngine
{
    public static class Random { }
}
