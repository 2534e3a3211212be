// Stand-in for UnityEngine.KeyCode (Unity's key codes; the values are Unity's).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
}
