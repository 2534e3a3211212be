// Stand-in for UnityEngine.AudioSource: keeps clip, volume, mute and loop; Play starts "playing"
// for the clip's length (0 for the blank placeholder sounds), or until Stop when looping.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing;
        private float startedAt;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time < startedAt + clip.length); }
        }
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip oneShot) { }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }
}
