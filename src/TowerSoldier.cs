/*
 * A barracks tower that summons up to count soldiers through gameControll.initPlayer and sends
 * each one to a free defense point. Its timer runs only while the opposing side has units. The
 * first wave waits timeDeployedFirst (set in initFirst), and later waves wait timeDeployed. A
 * progress bar shows how far the current wait has gone. listUnit tracks the soldiers this tower
 * has summoned, and dead ones are removed before refilling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TowerSoldier : Tower
{
    public int heroId;

    public int count;

    public float timeDeployed;

    public float timeDeployedFirst;

    public Transform summonPos;

    public Transform[] defPos;

    public HealthBar progessSummon;

    List<Soldier> listUnit = new List<Soldier>();

    public override void die() {
        base.die();
        progessSummon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first defense point that no tracked soldier already holds. Positions are
    /// compared with Vector3 ==, which allows a small tolerance. When every point is taken,
    /// soldiers share defPos[0], so defPos must not be empty.
    /// </summary>
    public Transform getDefPos()
    {
        for (int i = 0; i < defPos.Length; i++)
        {
            bool taken = false;
            for (int j = 0; j < listUnit.Count; j++)
            {
                if (defPos[i].position == listUnit[j].posDefense)
                {
                    taken = true;
                    break;
                }
            }
            if (!taken)
            {
                return defPos[i];
            }
        }
        return defPos[0];
    }

    public override void initFirst()
    {
        base.initFirst();
        time = timeDeployedFirst;
    }

    public override void rePool()
    {
        base.rePool();
        ani.gameObject.SetActive(true);
        transform.FindChild("Building_destroyed").gameObject.SetActive(false);
        listUnit.Clear();
        // Unlike the base rePool, the timer restarts from 0, so a restored barracks waits a full
        // period before summoning. Clearing the list stops tracking any soldiers from before.
        t = 0;
    }

    /// <summary>
    /// Returns true when fewer than count soldiers are tracked. Otherwise it removes dead soldiers
    /// and returns whether any were removed. The list is changed as a side effect.
    /// </summary>
    public bool checkSummonUnit()
    {
        if (listUnit.Count < count)
        {
            return true;
        }
        bool isOk = false;
        for (int i = 0; i < listUnit.Count; i++)
        {
            if (listUnit[i].health <= 0)
            {
                listUnit.RemoveAt(i);
                // The index is stepped back after RemoveAt so that the element shifted into this
                // slot is not skipped.
                i--;
                isOk = true;
            }
        }
        return isOk;
    }

    private void Update()
    {
        if (freeze)
        {
            return;
        }

        if (health > 0)
        {
            if (gameControll.hasEnemy(!team1))
            {
                t += Time.deltaTime;
                float process = t / time;
                // The fill is capped at 1 because t keeps growing past time while the squad is
                // full.
                if (process > 1) process = 1;
                progessSummon.updateProcessHP(transform.localScale, process);
                if (t > time)
                {
                    for (int i = 0; i < listUnit.Count; i++)
                    {
                        if (listUnit[i].health <= 0)
                        {
                            listUnit.RemoveAt(i);
                            i--;
                        }
                    }
                    // If the squad is full, t stays above time, so the next death is refilled on
                    // the very next frame. For example, with count 3 and 1 survivor, 2 soldiers
                    // are summoned.
                    if (listUnit.Count < count)
                    {
                        t = 0;
                        ani.AnimationName = "Attack";
                        for (int i = listUnit.Count; i < count; i++)
                        {
                            Transform defPoint = getDefPos();
                            var unit = (Soldier)gameControll.initPlayer(team1, heroId, summonPos.position, level);
                            unit.defensePos = true;
                            unit.posDefense = defPoint.position;
                            listUnit.Add(unit);
                        }
                        // From now on, the shorter or longer deployment period replaces the
                        // first-wave wait.
                        time = timeDeployed;
                    }
                }
            }
            else
            {
                // Without enemies the wait resets, so summoning only counts down during combat.
                t = 0;
            }
        }
    }
}
