/*
 * A laser tower whose damage rises the longer it stays on one target. timeTarget measures that
 * contact time, and damages/times form a ramp of steps. Each hit deals damage as a percentage of
 * the target's maximum health. Awake saves the unscaled ramp in lstPoint, setLevel scales it in
 * place, and die/rePool restore it. Losing the target, freezing, dying or repooling all end the
 * beam and drop back to the first damage step.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class TowerLaser : Tower
{
    public Laser laser;

    public float[] damages;

    /// <summary>
    /// These are the contact-time thresholds, paired by index with damages. The Update loop reads
    /// damages[i] for every i in times, so damages must be at least as long as times.
    /// </summary>
    public float[] times;

    public AudioSource audiAtk;

    /// <summary>
    /// Seconds of continuous contact with the current target. It is reset whenever a new target is
    /// chosen or the beam stops.
    /// </summary>
    private float timeTarget;

    void Awake()
    {
        initFirst();
        for (int i = 0; i < damages.Length; i++)
        {
            // Stores each base value under the key "damages" + index, for example "damages0", so
            // it can be restored later.
            lstPoint.Add("damages" + i, damages[i]);
        }
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        for (int i = 0; i < damages.Length; i++)
        {
            // Scales each step by 1 + (level - 1) * scaleLv. For example, 10 at level 3 with
            // scaleLv 0.1 becomes 10 + 10 * 2 * 0.1 = 12. The scaling applies to the current
            // values, so it builds on whatever the array already holds.
            damages[i] = damages[i] + damages[i] * (level - 1) * UserModel.scaleLv;
        }
    }

    IEnumerator attackTarget(Unit unitNear, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (canAttackTarget())
        {
            var action = new GGDamageTarget();
            // The damage is a percentage of the target's maxHp. For example, damage 2 against
            // maxHp 500 gives 10. A time of 0 applies the damage without delay.
            action.damage = damage * unitNear.maxHp / 100;
            action.data = unitNear;
            action.time = 0;
            gameControll.lstAction.Add(action);
        }
    }

    public override void die()
    {
        base.die();
        ani.AnimationName = "Idle";
        if (GGSoundManager.getInstance().isSFXOn == 1)
        {
            audiAtk.enabled = false;
        }
        damage = damages[0];
        laser.endLight();
        timeTarget = 0;
        for (int i = 0; i < damages.Length; i++)
        {
            damages[i] = lstPoint["damages" + i];
        }
    }

    public override void rePool()
    {
        base.rePool();
        ani.AnimationName = "Idle";
        if (GGSoundManager.getInstance().isSFXOn == 1)
        {
            audiAtk.enabled = false;
        }
        damage = damages[0];
        laser.endLight();
        timeTarget = 0;
        for (int i = 0; i < damages.Length; i++)
        {
            damages[i] = lstPoint["damages" + i];
        }
    }

    /// <summary>
    /// This hides Tower.processUnitNear, and the call in this class's Update uses this version. It
    /// is the same filter as the base, but it also resets timeTarget whenever a new target is
    /// fetched, which restarts the damage ramp.
    /// </summary>
    public void processUnitNear()
    {
        if (unitNear != null)
        {
            if (minRange > 0)
            {
                var tooClose = weldarel.util.Util.checkCollider(
                            unitNear.transform.position + unitNear.offsetBody,
                            unitNear.rangeBody,
                            transform.position + offsetBody,
                            minRange);
                if (tooClose)
                {
                    unitNear = null;
                }
            }
            if (unitNear != null)
            {
                var inRange = weldarel.util.Util.checkCollider(
                            unitNear.transform.position + unitNear.offsetBody,
                            unitNear.rangeBody,
                            transform.position + offsetBody,
                            rangeFocus);
                if (!inRange)
                {
                    unitNear = null;
                }
            }
            if (unitNear != null && !gameControll.canAtk(unitNear))
            {
                unitNear = null;
            }
        }

        if (unitNear == null || unitNear.health <= 0)
        {
            unitNear = gameControll.getUnitCanAtk(!team1, data);
            timeTarget = 0;
        }
    }

    private void Update()
    {

        if (freeze)
        {
            if (GGSoundManager.getInstance().isSFXOn == 1)
            {
                audiAtk.enabled = false;
            }
            ani.AnimationName = "Idle";
            damage = damages[0];
            laser.endLight();
            timeTarget = 0;
            return;
        }

        if (health > 0 && run)
        {
            processUnitNear();
            if (unitNear != null && unitNear.health > 0)
            {
                timeTarget += Time.deltaTime;
                t += Time.deltaTime;
                // The last threshold reached sets the damage. For example, with times {0, 2, 4}
                // and damages {1, 2, 3}, after 2.5 s on the same target the damage is 2.
                for (int i = 0; i < times.Length; i++)
                {
                    if (timeTarget >= times[i])
                    {
                        damage = damages[i];
                    }
                }

                // The beam is redrawn to the target's hit point on every frame while the target is
                // kept.
                laser.initTarget(unitNear.getHitPos().transform.position);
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
                damage = damages[0];
                laser.endLight();
                timeTarget = 0;
            }
        }
    }
}
