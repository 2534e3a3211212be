/*
 * A tower that, besides its own skin, switches each of its extra prison skeletons to the "Lvl" +
 * level skin when its level is set.
 */
using Spine.Unity;
using UnityEngine;

public class TowerPrison : Tower
{

    public SkeletonAnimation[] lstPrison;

    public override void setLevel(int level)
    {
        base.setLevel(level);
        for (int i = 0; i < lstPrison.Length; i++)
        {
            lstPrison[i].skeleton.SetSkin("Lvl" + level);
            lstPrison[i].initialSkinName = "Lvl" + level;
        }
    }
}
