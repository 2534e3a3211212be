// Stand-in for UnityEngine.AudioSource: keeps clip, volume, mute and loop; nothing is heard, so after
// Play only a looping clip is still playing (a one-shot sound is over at once). Play prints
// "[sound] <clip name>" when it starts a clip.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        private bool playing;

        public bool isPlaying { get { return playing && clip != null && loop; } }
        public void Play()
        {
            playing = true;
            if (clip != null) Debug.Log("[sound] " + clip.name);
        }
    }
}
