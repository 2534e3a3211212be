/*
 * A defensive building that, once its timer runs out, picks an enemy in range, plays its Attack
 * animation and, after waitAttack seconds, fires a pooled projectile. Damage is not applied
 * directly: a damage action is queued on gameControll.lstAction with the projectile's flight time,
 * so the hit lands when the shot arrives. Update drives the cycle, using the shared timer t and
 * the current target unitNear; processUnitNear keeps unitNear valid. Start must run before Update,
 * because it looks up gameControll, and setLevel assigns ani from the child skeleton. die and
 * rePool reset t and unitNear, so a restored tower starts from a clean state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class Tower : Unit
{
    public int rangeId;

    public bool rotate;

    public GameObject shot;

    protected Unit data;

    protected BattleGame gameControll;

    protected Unit unitNear;

    public UnityEvent[] eventHit;

    public UnityEvent[] eventDie;

    public SkeletonAnimation ani;

    /// <summary>
    /// Seconds since the last attack. Start, die and rePool set it to time, so the first running
    /// frame already passes the t &gt; time check and the tower can fire at once.
    /// </summary>
    protected float t;

    private void Start()
    {
        t = time;
        // This looks up a Unit on the same object, so it is normally this tower. It is the unit
        // passed to getUnitCanAtk when a target is searched for.
        data = GetComponent<Unit>();
        gameControll = GameObject.Find("Game").GetComponent<BattleGame>();
        ani.state.Complete += HandleComplete;
    }

    private void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString().Equals("Attack"))
        {
            ani.AnimationName = "Idle";
        }
    }

    public override void hit(float damage)
    {
        base.hit(damage);
    }

    public override void die()
    {
        base.die();
        // Hides the live skeleton and shows the "Building_destroyed" child. rePool does the
        // reverse, so both children must exist under this transform.
        ani.gameObject.SetActive(false);
        transform.FindChild("Building_destroyed").gameObject.SetActive(true);
        t = time;
        unitNear = null;
        // Awards this tower's point value, shown at its position, and then runs every
        // Inspector-wired death event in order.
        gameControll.showGold(point, transform.position);
        for (int i = 0; i < eventDie.Length; i++)
        {
            eventDie[i].Invoke();
        }
    }

    public override void rePool()
    {
        base.rePool();
        if (healthBar != null)
        {
            healthBar.gameObject.SetActive(false);
        }

        ani.gameObject.SetActive(true);
        transform.FindChild("Building_destroyed").gameObject.SetActive(false);
        t = time;
        unitNear = null;
    }

    public override void initData(bool team1)
    {
        base.initData(team1);
    }

    /// <summary>
    /// True only while the tower is not frozen and both the tower and its current target are alive.
    /// A null target returns false.
    /// </summary>
    public bool canAttackTarget()
    {
        if (!freeze && unitNear != null && unitNear.health > 0 && health > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The parameter shadows the field of the same name. canAttackTarget checks the field as it is
    /// after the delay, while the shot aims at the unit captured when the coroutine started.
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

            // The projectile object comes from the game's pool by rangeId. The scale is reset
            // because a pooled object may carry the scale from its earlier use.
            var go = gameControll.getObjPool(rangeId);
            go.transform.localScale = Vector3.one;
            go.transform.position = shot.transform.position;
            GGArrow arrow = go.GetComponent<GGArrow>();
            if (arrow == null)
            {
                arrow = go.AddComponent<GGArrow>();
            }
            arrow.fly(unitNear.getHitPos(), rotate, height, followTarget);
            go.SetActive(true);
            // The flight time the arrow computed in fly becomes the action's delay, so the damage
            // matches the moment of impact.
            float timeFly = arrow.time;
            // A zero radius means a single-target hit on the unit itself. Any other value means
            // splash damage around the target's position at the moment of firing.
            if (damageRadius == 0)
            {
                var action = new GGDamageTarget();
                action.damage = damage;
                action.data = unitNear;
                action.time = timeFly;
                gameControll.lstAction.Add(action);
            }
            else
            {
                var action = new GGDamageRadius();
                action.damage = damage;
                // A target is only attached when the shot follows it. Otherwise only the fixed
                // position is used.
                if (followTarget)
                {
                    action.target = unitNear;
                }
                action.pos = unitNear.transform.position;
                action.unitTarget = unitTarget;
                action.damgeRadius = damageRadius;
                action.time = timeFly;
                action.team1 = team1;
                gameControll.lstAction.Add(action);
            }
        }
    }

    /// <summary>
    /// Fetches ani here rather than relying on the Inspector, then switches both the live and the
    /// initial skin. For example, level 3 selects "Lvl3".
    /// </summary>
    public override void setLevel(int level)
    {
        base.setLevel(level);
        ani = GetComponentInChildren<SkeletonAnimation>();
        ani.skeleton.SetSkin("Lvl" + level);
        ani.initialSkinName = "Lvl" + level;
    }

    /// <summary>
    /// Drops the current target if it is inside minRange (only when minRange &gt; 0), outside
    /// rangeFocus, or refused by gameControll.canAtk. It then asks for a new enemy when there is
    /// none or it has died. The result may still be null, and callers check for that.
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
        }
    }

    protected void LateUpdate()
    {
        base.LateUpdate();
        effectColor();
    }

    public override void freezeUnit()
    {
        base.freezeUnit();
        // A timeScale of 0 halts the Spine animation in place, and unfreezeUnit resumes it at
        // normal speed.
        ani.timeScale = 0;
    }

    public override void unfreezeUnit()
    {
        base.unfreezeUnit();
        ani.timeScale = 1;
    }

    private void Update()
    {
        if (freeze)
        {
            return;
        }

        if (health > 0 && run)
        {
            t += Time.deltaTime;
            // Targets are only re-evaluated when the timer has run out, not every frame. For
            // example, with time = 1.5 the tower searches and fires once t exceeds 1.5, then t
            // restarts from 0.
            if (t > time && damage > 0)
            {
                processUnitNear();
                if (unitNear != null && damage > 0)
                {
                    ani.AnimationName = "Attack";
                    t = 0;
                    StartCoroutine(attackTarget(unitNear, waitAttack));
                }
            }
        }
    }
}
