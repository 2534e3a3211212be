/*
 * Wraps a Spine SkeletonAnimation to start animations and set loop, time scale, alpha and sorting
 * order, each guarded against a missing skeleton or renderer. Start hooks the animation state's
 * Event and Complete events and copies the current settings into the cached fields. It then starts
 * a looping Idle, and the Complete handler brings non-looping animations back to it.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class HeroAnimController : MonoBehaviour {
    public Spine.Unity.SkeletonAnimation skeletonAnim;
    public MeshRenderer meshRender;
    public const string ANIM_ATTACK = "Attack";
    public const string ANIM_DIE = "Die";
    public const string ANIM_HIT = "Hit";
    public const string ANIM_IDLE = "Idle";
    public const string ANIM_RUN = "Run";
    public const string ANIM_SKILL = "Skill_";

    public const string EVENT_START_ANIM="StartAnim";
    public const string EVENT_END_ANIM="EndAnim";
    public const string EVENT_PLAYSOUND = "PlaySound";

    private int sortingOrder;
    private bool loop;
    private float alpha;
    private float timeScale;

    public void AnimationName(string animationName, float timeScale = 1f, bool loop = false)
    {
        if (skeletonAnim == null)
        {
            return;
        }
        skeletonAnim.skeleton.SetToSetupPose();       
        // Positive scales under 0.1 are raised to 0.1, so 0.05 plays at 0.1. Zero and negative
        // values pass unchanged.
        if (timeScale > 0f && timeScale < 0.1f)
        {
            timeScale = 0.1f;
        }
        TimeScale = timeScale;
        Loop = loop;
        skeletonAnim.AnimationName = animationName;
        // The cached alpha is written back to the skeleton after the animation change.
        Alpha = alpha;
    }

    /// <summary>
    /// Unlike AnimationName, this leaves time scale and alpha as they are.
    /// </summary>
    public void AnimationNameNew(string animationName, bool loop = false)
    {
        if (skeletonAnim == null)
        {
            return;
        }
        skeletonAnim.skeleton.SetToSetupPose();
        Loop = loop;
        skeletonAnim.AnimationName = animationName;
    }

    public void SetAnimation(string animationName, int trackIndex = 0, bool loop = false)
    {
        if (skeletonAnim == null)
        {
            return;
        }
        Loop = loop;
        skeletonAnim.state.SetAnimation(trackIndex, animationName, loop);
    }

    public void ClearTrack(int trackIndex = 0)
    {
        if (skeletonAnim == null)
        {
            return;
        }
        skeletonAnim.state.ClearTrack(trackIndex);
    }

    public void SkeletonDataAsset(int heroId)
    {
        if (skeletonAnim == null)
        {
            return;
        }
    }

    public int SortingOrder
    {
        get
        {
            return sortingOrder;
        }
        set
        {
            // With no renderer, the value is dropped and the cached order stays as it was. Alpha,
            // Loop and TimeScale do the same when the skeleton is missing.
            if (meshRender == null)
            {
                return;
            }
            sortingOrder = value;
            meshRender.sortingOrder = sortingOrder;
        }
    }

    public void SetColor(Color color)
    {
        if (skeletonAnim == null)
        {
            return;
        }
        skeletonAnim.skeleton.SetColor(color);
    }

    public Bone getBoneRange()
    {
        // Returns the bone named AttackRange, or null when the skeleton has none.
        return skeletonAnim.skeleton.FindBone("AttackRange");
    }
    public float Alpha
    {
        get
        {
            return alpha;
        }
        set
        {
            if (skeletonAnim == null)
            {
                return;
            }
            alpha = value;
            skeletonAnim.skeleton.A = alpha;
        }
    }

    public bool Loop
    {
        get
        {
            return loop;
        }
        set
        {
            if (skeletonAnim == null)
            {
                return;
            }
            loop = value;
            skeletonAnim.loop = loop;
        }
    }

    public float TimeScale
    {
        get
        {
            return timeScale;
        }
        set
        {
            if (skeletonAnim == null)
            {
                return;
            }
            timeScale = value;
            skeletonAnim.timeScale = timeScale;
        }
    }

    private void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    private void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Compares the state's text with the animation names. Idle and Run are left alone and Die
        // ends at alpha 0. Anything else that is not looping goes back to a looping Idle.
        if (state.ToString().Equals(ANIM_IDLE) )
        {
            return;
        }
        if (state.ToString().Equals(ANIM_RUN))
        {
            return;
        }
        if (state.ToString().Equals(ANIM_DIE))
        {
            Alpha = 0;
            return;
        }

        if(!Loop)
        {
            AnimationName(ANIM_IDLE, 1f, true);
        }
    }

    public void reset()
    {        
        // Re-reads the cached values from the skeleton and renderer as Start does, without
        // restarting Idle.
        skeletonAnim.state.Event += HandleEvent;
        skeletonAnim.state.Complete += HandleComplete;
        SortingOrder = meshRender.sortingOrder;
        Alpha = skeletonAnim.skeleton.A;
        Loop = skeletonAnim.loop;
        TimeScale = skeletonAnim.timeScale;
    }
    // Use this for initialization
    void Start ()
    {
        skeletonAnim.state.Event += HandleEvent;
        skeletonAnim.state.Complete += HandleComplete;
        SortingOrder = meshRender.sortingOrder;
        Alpha = skeletonAnim.skeleton.A;
        Loop = skeletonAnim.loop;
        TimeScale = skeletonAnim.timeScale;
        // Idle starts only after the cache is filled, so AnimationName writes back the skeleton's
        // own alpha rather than the default 0.
        AnimationName(ANIM_IDLE, 1f, true);
    }
	
	// Update is called once per frame
	void Update () {
		
	}    
}
