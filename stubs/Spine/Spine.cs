// Stand-in for the Spine runtime (namespace Spine): the skeleton keeps its colour; AnimationState
// keeps the animation of each track and raises Complete once a non-looping one has played (no
// animation data: one update of positive time plays it through).
using System.Collections.Generic;

namespace Spine
{
    public class Event
    {
    }

    public class Bone
    {
    }

    public class Skeleton
    {
        public float R = 1f, G = 1f, B = 1f, A = 1f;

        // The stand-in draws nothing, so a skin changes nothing.
        public void SetSkin(string skinName) { }
        public void SetColor(UnityEngine.Color c) { R = c.r; G = c.g; B = c.b; A = c.a; }
        // The stand-in skeleton has no bones; Spine answers null for a bone it lacks.
        public Bone FindBone(string boneName) { return null; }
        // Bones and slots go back to their setup pose; the stand-in has no pose data to restore.
        public void SetToSetupPose() { }
    }

    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        // Keyed animation events: the stand-in has no animation data, so none are raised.
#pragma warning disable 67
        public event EventDelegate Event;
#pragma warning restore 67
        public event CompleteDelegate Complete;

        class Track { public string name; public bool loop, played; }
        readonly List<Track> tracks = new List<Track>();

        Track Get(int i) { return i < tracks.Count ? tracks[i] : null; }

        internal string GetCurrentName(int trackIndex) { Track t = Get(trackIndex); return t == null ? null : t.name; }
        internal bool GetCurrentLoop(int trackIndex) { Track t = Get(trackIndex); return t != null && t.loop; }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = new Track { name = animationName, loop = loop };
        }

        public void ClearTrack(int trackIndex) { if (trackIndex < tracks.Count) tracks[trackIndex] = null; }

        // Advances the tracks by delta seconds: a non-looping animation completes on its first
        // update with time passing.
        public void Update(float delta)
        {
            if (delta <= 0f) return;
            for (int i = 0; i < tracks.Count; i++)
            {
                Track t = tracks[i];
                if (t == null || t.loop || t.played) continue;
                t.played = true;
                if (Complete != null) Complete(this, i, 1);
            }
        }

        // The names of the tracks' current animations, as Spine's AnimationState.ToString gives them.
        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (Track t in tracks) if (t != null) names.Add(t.name);
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}
