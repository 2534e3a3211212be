// Stand-in for spine-unity's SkeletonAnimation (namespace Spine.Unity): a component that keeps the
// animation name, loop, time scale, skin and colour and updates its AnimationState each frame.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;
        public float timeScale = 1f;
        public string initialSkinName;
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState state = new Spine.AnimationState();

        // Track 0's animation; setting the one already playing with the same loop changes nothing.
        public string AnimationName
        {
            get { return state.GetCurrentName(0); }
            set
            {
                if (state.GetCurrentName(0) == value && state.GetCurrentLoop(0) == loop) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
