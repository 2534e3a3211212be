/*
 * Marks a Spine unit's team by swapping the MeshRenderer material in changeAvatarNew: mMat1 for
 * team 1, mMat2 otherwise.
 */
using UnityEngine;
using Spine.Unity;

public class GGAvatarSpine : MonoBehaviour {
    public Material mMat1;
    public Material mMat2;
    public SkeletonAnimation skeletonAnim;

	// Use this for initialization
	void Start () {

	}

    public void changeAvatarNew(bool team1) {
        MeshRenderer mRender = GetComponent<MeshRenderer>();
        if (!team1) {
            mRender.material = mMat2;
        }else{
            mRender.material = mMat1;
        }
    }

    public void changeAvatar(bool team1) {
    }
}
