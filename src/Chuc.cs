/*
 * Holds timed status effects and plain data records for game actions. Rage, Immortal and Freeze
 * effects each add the frame's Time.deltaTime to a private counter on every process call. Once the
 * counter reaches its duration, the effect sets isDone, calls the unit's matching undo method,
 * then effectColor. The GG classes carry no logic; they only group the fields an action needs.
 */
using UnityEngine;

public class EffectRage : Effect
{
    public float timeRage;
    public float tmpRage;
    public float percentDamage;
    public float percentSpeedMove;
    public float percentSpeedAtk;

    public bool isDone;

    public EffectRage()
    {
        effectId = EffectType.Rage;
    }
    public override void process(Unit unit)
    {
        base.process(unit);

        // Counts seconds elapsed; with timeRage 3 and frames of 0.5 s, the sixth call reaches 3.0
        // and ends the effect.
        tmpRage += Time.deltaTime;
        if (tmpRage >= timeRage)
        {
            isDone = true;
            // The constructor sets Rage, but effectId is public, so a caller can switch it to
            // Haste and reuse this timer to undo haste instead.
            if (effectId == EffectType.Rage)
            {
                unit.unRageUnit();
            }
            else if (effectId == EffectType.Haste)
            {
                unit.unHasteUnit();
            }
            unit.effectColor();
        }
    }
}

public class EffectInvisible : Effect
{
    public EffectInvisible()
    {
        effectId = EffectType.Invisible;
    }
}
public class EffectImmortal : Effect
{
    public float timeImmortal;
    public float tmpImmortal;
    public bool isDone;
    public EffectImmortal()
    {
        effectId = EffectType.Immortal;
    }
    public override void process(Unit unit)
    {
        base.process(unit);
        tmpImmortal += Time.deltaTime;
        if (tmpImmortal >= timeImmortal)
        {
            isDone = true;
            unit.unImmortalUnit();
            unit.effectColor();
        }
    }
}
public class EffectFreeze : Effect
{
    public float timeFreeze;
    private float tmpFreeze;
    public bool isDone;

    public EffectFreeze()
    {
        effectId = EffectType.Freeze;
    }
    public override void process(Unit unit)
    {
        base.process(unit);
        // The counter starts at zero per instance, so each new freeze runs its full duration.
        tmpFreeze += Time.deltaTime;
        if (tmpFreeze >= timeFreeze)
        {
            isDone = true;
            unit.unfreezeUnit();
            unit.effectColor();
        }
    }
}

/// <summary>
/// Base record for game actions; subclasses add fields only.
/// </summary>
public class GGActionGame
{
    public float time;
    public float tmpTime;

    public GGActionGame()
    {

    }
}

public class GGDamageTarget : GGActionGame
{
    public Unit data;
    public float damage;
    /// <summary>
    /// The initializer gives each record its own Effect instance, so records don't share one unless
    /// it is reassigned.
    /// </summary>
    public Effect effect = new Effect();

    public GGDamageTarget()
    {

    }
}


public class GGDamageRadius: GGActionGame
{
    public bool team1;
    public float damgeRadius;
    public float damage;
    public Vector3 pos;
    public Unit target;
    public Unit.TargetUnit unitTarget;
    public Effect effect = new Effect();
    public GGDamageRadius()
    {
        
    }
}
public class GGMoveUnit : GGActionGame
{
    public Unit data;
    public Vector3 targetPos;
    public GGMoveUnit()
    {

    }
}


public class GGEffect : GGActionGame
{
    public Effect mEffect;
    public Unit target;
    public GGEffect()
    {

    }
}
