/*
 * A tower that strikes its target with lightning and then chains the bolt to nearby enemies. Each
 * link gets its own Lighting effect from the laser array and its own immediate damage action.
 * Enemies are visited in order of their distance from the tower, and each one within disLink of
 * the previous unit hit becomes the next link. The number of links is limited by the size of the
 * laser array.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class TowerLighting : Tower
{

    public Lighting[] laser;

    /// <summary>
    /// The largest distance between two consecutive units in the chain.
    /// </summary>
    public float disLink;

    private float timeTarget;

    IEnumerator attackTarget(Unit unitNear, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (canAttackTarget())
        {
            if (sound_atk.Length > 0)
            {
                GGSoundManager.getInstance().playSFX(sound_atk);
            }

            // laser[0] is always the bolt to the main target. The chain bolts use indices from 1
            // upward.
            laser[0].initTarget(unitNear.getHitPos().transform.position, 0.2f);
            var action = new GGDamageTarget();
            action.damage = damage;
            action.data = unitNear;
            action.time = 0;
            gameControll.lstAction.Add(action);
            Unit[] lstUnit = gameControll.getUnit(!team1);
            Unit lastHit = unitNear;
            // Swaps pairs so the array ends up sorted by distance from the tower, nearest first.
            // This is the order in which chain candidates are tried.
            for (int i = 0; i < lstUnit.Length - 1; i++)
            {
                for (int j = i + 1; j < lstUnit.Length; j++)
                {
                    float lenght1 = Vector3.Distance(data.transform.position, lstUnit[i].transform.position);
                    float lenght2 = Vector3.Distance(data.transform.position, lstUnit[j].transform.position);
                    if (lenght1 > lenght2)
                    {
                        Unit tmp = lstUnit[i];
                        lstUnit[i] = lstUnit[j];
                        lstUnit[j] = tmp;
                    }
                }
            }
            // The main target counts as the first link. Bolts are only placed while count <
            // laser.Length, so a 3-element array allows the main hit plus at most 2 chained hits.
            // After that, count keeps rising but nothing more is hit.
            int count = 1;
            for (int i = 0; i < lstUnit.Length; i++)
            {
                // Each jump is measured from the last unit hit, not from the first target, so the
                // chain can spread outward step by step. The first target, already hit, is skipped.
                if (lstUnit[i] != unitNear)
                {
                    float length = Vector3.Distance(lastHit.transform.position, lstUnit[i].transform.position);
                    if (length <= disLink)
                    {
                        if (count < laser.Length)
                        {
                            // Each chained bolt starts at the previous unit's hit point and ends
                            // at the new unit's hit point.
                            laser[count].transform.position = lastHit.getHitPos().transform.position;
                            laser[count].initTarget(lstUnit[i].getHitPos().transform.position, 0.2f);
                            lastHit = lstUnit[i];
                            var action1 = new GGDamageTarget();
                            action1.damage = damage;
                            action1.data = lastHit;
                            action1.time = 0;
                            gameControll.lstAction.Add(action1);
                        }
                        count++;
                    }
                }
            }
        }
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
            // As in the base tower, targets are only re-evaluated when the timer runs out. This
            // version fires on any target found and does not check damage first.
            if (t > time)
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
