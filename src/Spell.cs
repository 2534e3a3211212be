using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spell card's unit. isDone holds while the card is only dragged or aimed; BattleGame.initPlayer
/// clears it to cast the spell where it was dropped. It then strikes repeat times, every time
/// seconds from waitAttack on, and goes back to its pool. team1 is the side it acts on (its units
/// within rangeFocus that unitTarget allows): an Area spell queues a GGDamageRadius with its damage
/// or Effect, Summon runs its EventSummon, Charm moves enemy troops to the caster's side and
/// Command sends every troop of the caster's side at the unit under it.
/// </summary>
public class Spell : Unit
{
    public enum SpellType { Area, Summon, Charm, Command }

    public bool isDone = true;

    public SpellType spellType;

    public Effect.EffectType effectId;

    public int repeat = 1;

    /// <summary>How long rage and haste last.</summary>
    public float timeEffect;

    private int tmpRepeat;

    private float t;

    private void Update()
    {
        if (isDone)
        {
            return;
        }
        t += Time.deltaTime;
        if (tmpRepeat < repeat)
        {
            if (t >= waitAttack + tmpRepeat * time)
            {
                tmpRepeat++;
                cast();
            }
        }
        else if (t >= waitAttack + repeat * time)
        {
            isDone = true;
            tmpRepeat = 0;
            t = 0;
            gameObject.SetActive(false);
        }
    }

    private void cast()
    {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        Vector3 pos = transform.position;
        if (spellType == SpellType.Summon)
        {
            GetComponent<EventSummon>().run();
            return;
        }
        List<Unit> lstUnit = game.getUnitsInbound(team1, pos.x, pos.y, rangeFocus, unitTarget);
        if (spellType == SpellType.Charm)
        {
            game.removeTeam(team1, lstUnit);
            for (int i = 0; i < lstUnit.Count; i++)
            {
                lstUnit[i].team1 = !team1;
                lstUnit[i].healthBar.initData(!team1);
                if (lstUnit[i] is Soldier)
                {
                    ((Soldier)lstUnit[i]).defensePos = false;
                }
            }
            game.addTeam(!team1, lstUnit);
        }
        else if (spellType == SpellType.Command)
        {
            if (lstUnit.Count > 0)
            {
                game.pingTarget(lstUnit[0].transform.position);
                foreach (Unit unit in game.getUnit(!team1))
                {
                    if (unit is Soldier)
                    {
                        ((Soldier)unit).setTargetCommand(lstUnit[0]);
                    }
                }
            }
        }
        else
        {
            GGDamageRadius action = new GGDamageRadius();
            // The action names the side that casts; BattleGame hits the other one.
            action.team1 = !team1;
            action.pos = pos;
            action.damgeRadius = rangeFocus;
            action.unitTarget = unitTarget;
            action.effect = getEffect();
            if (effectId == Effect.EffectType.None || effectId == Effect.EffectType.Poison)
            {
                action.damage = damage;
            }
            else if (effectId == Effect.EffectType.RemovePoison)
            {
                // The heal spell keeps its heal in maxHp (PopupUpLevelHero's health).
                action.damage = -maxHp;
            }
            game.lstAction.Add(action);
        }
    }

    /// <summary>
    /// Freeze and immortal last damage seconds (PopupUpLevelHero's numbers); rage adds damage
    /// percent to damage and maxHp percent to attack speed; haste adds damage times 100 percent to
    /// move speed.
    /// </summary>
    private Effect getEffect()
    {
        if (effectId == Effect.EffectType.Freeze)
        {
            EffectFreeze freeze = new EffectFreeze();
            freeze.timeFreeze = damage;
            return freeze;
        }
        if (effectId == Effect.EffectType.Immortal)
        {
            EffectImmortal immortal = new EffectImmortal();
            immortal.timeImmortal = damage;
            return immortal;
        }
        if (effectId == Effect.EffectType.Rage || effectId == Effect.EffectType.Haste)
        {
            EffectRage rage = new EffectRage();
            rage.effectId = effectId;
            rage.timeRage = timeEffect;
            if (effectId == Effect.EffectType.Rage)
            {
                rage.percentDamage = damage;
                rage.percentSpeedAtk = maxHp;
            }
            else
            {
                rage.percentSpeedMove = damage * 100;
            }
            return rage;
        }
        if (effectId == Effect.EffectType.Poison)
        {
            EffectPoison poison = new EffectPoison();
            poison.damage = damage;
            poison.timePer = time;
            return poison;
        }
        Effect effect = new Effect();
        effect.effectId = effectId;
        return effect;
    }
}
