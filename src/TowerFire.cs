/*
 * A flame tower that keeps its target updated on every frame and shows a flame object turned
 * toward the target, along with a looping attack sound. Every time seconds of contact, it queues
 * splash damage at the target's position after waitAttack. Whenever it is frozen, dies, is
 * repooled or loses its target, the tower goes back to Idle and hides the flame.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class TowerFire : Tower
{
    public GameObject fire;

    public AudioSource audiAtk;

    /// <summary>
    /// This is the coroutine that StartCoroutine in this class's Update starts. It always deals
    /// splash damage centred on the target, whatever followTarget is set to.
    /// </summary>
    private IEnumerator attackTarget(Unit unitNear, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (canAttackTarget())
        {
            if (sound_atk.Length > 0)
            {
                GGSoundManager.getInstance().playSFX(sound_atk);
            }

            var action = new GGDamageRadius();
            action.damage = damage;
            action.pos = unitNear.transform.position;
            action.unitTarget = unitTarget;
            action.damgeRadius = damageRadius;
            // The damage lands waitAttack seconds after being queued, not after a projectile
            // flight time.
            action.time = waitAttack;
            action.team1 = team1;
            gameControll.lstAction.Add(action);
        }
    }

    public override void die()
    {
        base.die();
        ani.AnimationName = "Idle";
        fire.SetActive(false);
        // The loop audio is only switched off when sound effects are enabled (isSFXOn == 1).
        // Otherwise audiAtk is left as it is.
        if (GGSoundManager.getInstance().isSFXOn == 1)
        {
            audiAtk.enabled = false;
        }
    }

    public override void rePool()
    {
        base.rePool();
        ani.AnimationName = "Idle";
        fire.SetActive(false);
        if (GGSoundManager.getInstance().isSFXOn == 1)
        {
            audiAtk.enabled = false;
        }
    }

    private void Update()
    {
        if (freeze)
        {
            ani.AnimationName = "Idle";
            if (GGSoundManager.getInstance().isSFXOn == 1)
            {
                audiAtk.enabled = false;
            }
            fire.SetActive(false);
            return;
        }

        if (health > 0 && run)
        {
            // Unlike the base tower, targeting runs every frame, so the flame can turn to follow
            // its target and stop as soon as the target is lost.
            processUnitNear();
            if (unitNear != null && unitNear.health > 0)
            {
                // The timer only advances while a live target is present. Time spent idle does not
                // count toward the next hit.
                t += Time.deltaTime;
                fire.SetActive(true);
                fire.transform.localRotation = weldarel.util.Util.getRotation(fire.transform, fire.transform.position, unitNear.transform.position);
                ani.AnimationName = "Attack";
                if (GGSoundManager.getInstance().isSFXOn == 1)
                {
                    audiAtk.enabled = true;
                }
                if (t > time)
                {
                    t = 0;
                    StartCoroutine(attackTarget(unitNear, waitAttack));
                }
            }
            else
            {
                if (GGSoundManager.getInstance().isSFXOn == 1)
                {
                    audiAtk.enabled = false;
                }
                ani.AnimationName = "Idle";
                fire.SetActive(false);
            }
        }
    }
}
