// Stand-in for UnityEngine.Animator (no clips are played here): Play records the state asked for,
// and speed is kept.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The state last asked for by Play (a name, or "#hash" when asked by hash).</summary>
        public string state { get; private set; } = "";

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { state = "#" + stateNameHash; }
    }
}
