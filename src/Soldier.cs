using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using weldarel.util;

/// <summary>
/// A troop: walks on the grid that fits it (BattleGame.gridMap, gridMapGround2 for larger units;
/// fliers fly straight) to the nearest target it may attack, and attacks it every time
/// seconds once the target's body is within rangeFocus. A healer heals its own side instead. A
/// barracks soldier (defensePos) holds posDefense and only chases enemies within rangeDefense of it.
/// </summary>
public class Soldier : Unit
{
    /// <summary>Pool key of its projectile (BattleGame.getPrefabName); 0 hits directly.</summary>
    public int rangeId;

    public bool healer;

    public bool defensePos;

    public Vector3 posDefense;

    private const float rangeDefense = 2f;

    /// <summary>Run each time the soldier is placed (e.g. EventEffect making it invisible).</summary>
    public UnityEvent[] eventInit;

    public SkeletonAnimation ani;

    private BattleGame gameControll;

    private Unit target;

    /// <summary>A target every troop of the side goes for while it lives (First Command).</summary>
    private Unit targetCommand;

    private List<Node> path = new List<Node>();

    private Vector3 pathDest;

    private float t, tTarget, tPath, tDie;

    public override void initData(bool team1)
    {
        base.initData(team1);
        gameControll = GameObject.Find("Game").GetComponent<BattleGame>();
        defensePos = false;
        target = null;
        targetCommand = null;
        path.Clear();
        tPath = 0;
        tDie = 0;
        // Like a tower, the first attack comes as soon as a target is in range.
        t = time;
        for (int i = 0; i < eventInit.Length; i++)
        {
            eventInit[i].Invoke();
        }
    }

    public override void die()
    {
        base.die();
        gameControll.removeUnit(this);
        playAnimation("Die");
        // A troop that breaks apart (the Golem) leaves its summons where it fell.
        EventSummon summon = GetComponent<EventSummon>();
        if (summon != null)
        {
            summon.run();
        }
    }

    public void setTargetCommand(Unit unit)
    {
        targetCommand = unit;
        target = null;
    }

    private bool inRange(Unit unit)
    {
        return Util.checkCollider(unit.transform.position + unit.offsetBody, unit.rangeBody, transform.position + offsetBody, rangeFocus);
    }

    private bool isValid(Unit unit)
    {
        if (unit == null || unit.health <= 0)
        {
            return false;
        }
        if (healer)
        {
            return unit.team1 == team1;
        }
        return unit.team1 != team1 && gameControll.canAtk(unit) && gameControll.checkTarget(unitTarget, unit.unitType);
    }

    /// <summary>
    /// Keeps a target in reach until it is gone; otherwise looks again every half second, so a
    /// walking troop turns to nearer enemies. A healer looks among the other troops.
    /// </summary>
    private void findTarget()
    {
        tTarget += Time.deltaTime;
        if (isValid(target) && (inRange(target) || tTarget < 0.5f))
        {
            return;
        }
        tTarget = 0;
        if (isValid(targetCommand))
        {
            target = targetCommand;
            return;
        }
        if (healer)
        {
            target = gameControll.getUnitNearestHealer(team1, this, this);
        }
        else
        {
            target = gameControll.getUnitNearest(!team1, this);
        }
        if (defensePos && target != null && Vector3.Distance(posDefense, target.transform.position) > rangeDefense)
        {
            target = null;
        }
    }

    private void Update()
    {
        if (health <= 0)
        {
            // The body stays a second for the death animation, then goes back to the pool.
            tDie += Time.deltaTime;
            if (tDie > 1f)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        if (freeze || !run)
        {
            return;
        }
        t += Time.deltaTime;
        findTarget();
        if (target == null)
        {
            if (defensePos && Vector3.Distance(transform.position, posDefense) > 0.05f)
            {
                moveTo(posDefense);
            }
            else
            {
                playAnimation("Idle");
            }
            return;
        }
        if (inRange(target))
        {
            face(target.transform.position);
            if (t > time)
            {
                attack();
            }
        }
        else
        {
            moveTo(target.transform.position);
        }
    }

    /// <summary>
    /// Fliers go straight over everything (gridMapFly has no blocked nodes); ground troops follow a
    /// path found on their grid, found again each second or when the destination moves. Without a
    /// path they go straight.
    /// </summary>
    private void moveTo(Vector3 dest)
    {
        playAnimation("Run");
        Vector3 next = dest;
        if (unitType != TypeUnit.Air)
        {
            tPath += Time.deltaTime;
            if (tPath > 1f || Vector3.Distance(pathDest, dest) > 0.3f)
            {
                // The grid that fits the unit's size, as BattleGame.getNodeFromPosition picks it.
                // GGPathfinding gives up on long detours; the coarser grid then finds the way round.
                if (sizeUnit == 1)
                {
                    path = findPath(gameControll.gridMap, dest);
                }
                if (sizeUnit != 1 || path.Count == 0)
                {
                    path = findPath(gameControll.gridMapGround2, dest);
                }
                pathDest = dest;
                tPath = 0;
            }
            while (path.Count > 0 && Vector3.Distance(transform.position, path[0].worldPosition) < 0.02f)
            {
                path.RemoveAt(0);
            }
            if (path.Count > 0)
            {
                next = path[0].worldPosition;
            }
        }
        next.z = 0;
        face(next);
        transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
    }

    private List<Node> findPath(Grid grid, Vector3 dest)
    {
        grid.clear();
        return gameControll.GetComponent<GGPathfinding>().FindPath(grid, transform.position, dest);
    }

    private void face(Vector3 pos)
    {
        if (pos.x < transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (pos.x > transform.position.x)
        {
            transform.localScale = Vector3.one;
        }
    }

    private void attack()
    {
        t = 0;
        // Attacking gives an invisible troop away.
        if (invisible)
        {
            invisible = false;
            effectColor();
        }
        playAnimation("Attack");
        StartCoroutine(attackTarget(target, waitAttack));
    }

    /// <summary>
    /// After waitAttack the shot leaves (a pooled projectile through GGArrow, landing after its
    /// flight) or the blow lands; the damage, or a healer's heal, is queued on BattleGame.lstAction.
    /// </summary>
    private IEnumerator attackTarget(Unit target, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (health <= 0 || freeze || target.health <= 0)
        {
            yield break;
        }
        if (sound_atk.Length > 0)
        {
            GGSoundManager.getInstance().playSFX(sound_atk);
        }
        float timeFly = 0;
        if (rangeId > 0)
        {
            GameObject go = gameControll.getObjPool(rangeId);
            go.transform.localScale = Vector3.one;
            go.transform.position = getHitPos().transform.position;
            GGArrow arrow = go.GetComponent<GGArrow>();
            arrow.fly(target.getHitPos(), false, height, followTarget);
            go.SetActive(true);
            timeFly = arrow.time;
        }
        if (healer || damageRadius == 0)
        {
            GGDamageTarget action = new GGDamageTarget();
            action.damage = healer ? -damage : damage;
            action.data = target;
            action.time = timeFly;
            gameControll.lstAction.Add(action);
        }
        else
        {
            GGDamageRadius action = new GGDamageRadius();
            action.damage = damage;
            if (followTarget)
            {
                action.target = target;
            }
            action.pos = target.transform.position;
            action.unitTarget = unitTarget;
            action.damgeRadius = damageRadius;
            action.time = timeFly;
            action.team1 = team1;
            gameControll.lstAction.Add(action);
        }
    }

    private void playAnimation(string name)
    {
        if (ani != null)
        {
            ani.loop = name.Equals("Run") || name.Equals("Idle");
            ani.AnimationName = name;
        }
    }
}
