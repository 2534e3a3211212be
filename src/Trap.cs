/*
 * A trap that strikes the area around itself with splash damage every waitAttack seconds,
 * optionally adding poison. It is armed while an enemy can be targeted, or once a strike sequence
 * has begun. tmpReat counts strikes against repeat, and reaching repeat sets isDone. After that, t
 * counts up to time, and then the trap destroys itself and shows its destroyed model. rePool
 * clears isDone, t and tmpReat so it can be used again.
 */
using System;
using Spine.Unity;
using Spine;
using UnityEngine;

public class Trap : Unit
{
    private float t;

    /// <summary>
    /// Starts at waitAttack in Start, so the first strike happens as soon as an enemy is found.
    /// </summary>
    private float tWaitAtk;

    private Unit data;

    private BattleGame gameControll;

    public SkeletonAnimation ani;

    private bool isDone;

    public int repeat;

    /// <summary>
    /// Strikes made so far in the current sequence. Once it is above 0, the trap keeps striking
    /// even when no enemy can be targeted.
    /// </summary>
    private int tmpReat;

    public Effect.EffectType effectId;

    private void Start()
    {
        tWaitAtk = waitAttack;
        data = GetComponent<Unit>();
        gameControll = GameObject.Find("Game").GetComponent<BattleGame>();
        ani.state.Complete += HandleComplete;
    }

    public void show()
    {
        ani.gameObject.SetActive(true);
    }


    public override void die()
    {
        base.die();
        ani.gameObject.SetActive(false);
        transform.FindChild("Building_destroyed").gameObject.SetActive(true);
        gameControll.showGold(point, transform.position);
        isDone = true;
        // This also sets health to 0, so Update's health > 0 branch no longer runs after this.
        t += time * 2;
        health = 0;
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        ani.skeleton.SetSkin("Lvl" + level);
    }

    public override void rePool()
    {
        base.rePool();
        ani.gameObject.SetActive(true);
        transform.FindChild("Building_destroyed").gameObject.SetActive(false);
        isDone = false;
        t = 0;
        tmpReat = 0;
    }

    private void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString().Equals("Attack"))
        {
            ani.AnimationName = "Idle";
        }
    }

    private void Update()
    {

        if (freeze)
        {
            return;
        }

        if (health > 0)
        {

            if (!isDone)
            {
                var unitNear = gameControll.getUnitCanAtk(!team1, data);
                tWaitAtk += Time.deltaTime;
                // getUnitCanAtk is called on every frame here, but its result only decides whether
                // the trap may strike.
                if (tmpReat > 0 || unitNear != null)
                {
                    if (tWaitAtk >= waitAttack)
                    {
                        tWaitAtk = 0;
                        ani.gameObject.SetActive(true);
                        ani.AnimationName = "Attack";
                        if (sound_atk.Length > 0)
                        {
                            GGSoundManager.getInstance().playSFX(sound_atk);
                        }
                        // With repeat = 3, the strikes raise tmpReat to 1, 2 and 3, and the third
                        // sets isDone. With repeat = 0 this branch never runs, so the trap never
                        // finishes and keeps striking while enemies are present.
                        if (repeat > tmpReat)
                        {
                            tmpReat++;
                            if (repeat == tmpReat)
                            {
                                this.isDone = true;
                            }
                        }
                        var action = new GGDamageRadius();
                        action.damage = damage;
                        // The centre is the trap itself, not a target, and the damage lands
                        // waitAttack seconds after being queued.
                        action.pos = transform.position;
                        action.damgeRadius = damageRadius;
                        action.time = waitAttack;
                        action.team1 = team1;
                        action.unitTarget = unitTarget;
                        if (effectId == Effect.EffectType.Poison)
                        {
                            // Poison carries the same damage as the strike, with a tick period of
                            // waitAttack.
                            var efPoi = new EffectPoison();
                            efPoi.damage = damage;
                            efPoi.timePer = waitAttack;
                            action.effect = efPoi;
                        }
                        gameControll.lstAction.Add(action);
                    }
                }
            }
            else
            {
                t += Time.deltaTime;
                // After the last strike, the trap stays for time seconds before base.die runs and
                // the destroyed model is shown.
                if (t > time)
                {
                    tmpReat = 0;
                    base.die();
                    ani.gameObject.SetActive(false);
                    transform.FindChild("Building_destroyed").gameObject.SetActive(true);
                    health = 0;
                }
            }
        }
    }
}
