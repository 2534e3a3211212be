// Stand-in for UnityEngine.Animator (nothing is drawn): Play records the state asked for, and speed is
// kept. A builder may give a state a clip (AddClip, stand-in only): its length in seconds at speed 1
// and the animation event at its end, which the engine loop sends to the object's scripts by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The state last asked for by Play (a name, or "#hash" when asked by hash).</summary>
        public string state { get; private set; } = "";
        readonly Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();
        float played;

        public void AddClip(string stateName, float length, string endEvent) { clips[stateName] = new KeyValuePair<float, string>(length, endEvent); }

        public void Play(string stateName) { state = stateName; played = 0; }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void Play(int stateNameHash) { Play("#" + stateNameHash); }

        /// <summary>Plays the current state's clip on by deltaTime; at its end the clip's event is sent once.</summary>
        internal void Tick(float deltaTime)
        {
            KeyValuePair<float, string> clip;
            if (!clips.TryGetValue(state, out clip) || played > clip.Key) return;
            played += deltaTime * speed;
            if (played <= clip.Key) return;
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>()) World.Call(mb, clip.Value);
        }
    }
}
