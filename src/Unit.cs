using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base of every siege battle unit: troops (Soldier), spells (Spell), buildings (Tower and its
/// kinds) and traps. A prefab's field values are the unit's level 1 stats; initFirst keeps the ones
/// that grow with level in lstPoint so setLevel can scale from them. BattleGame keeps the placed
/// units in its team lists and pauses them through enabled.
/// </summary>
public class Unit : MonoBehaviour
{
    public enum TypeUnit { Ground, Air, Building, Trap, Resource }

    /// <summary>
    /// What a unit may attack (BattleGame.checkTarget): Ground is all but fliers, Air only fliers,
    /// Building only buildings, Troop only troops, TroopBuilding all but resources, All everything.
    /// </summary>
    public enum TargetUnit { Ground, Air, Building, Troop, TroopBuilding, All }

    public int id;
    public string UnitName;
    public int level = 1;
    public bool team1;
    public bool run;
    public float health;
    public float maxHp;
    public float damage;
    public float damageRadius;
    public float rangeFocus;
    public float minRange;
    public float rangeBody;
    public Vector3 offsetBody;
    /// <summary>1 walks on BattleGame.gridMap, larger units on gridMapGround2.</summary>
    public int sizeUnit = 1;
    /// <summary>Move speed in world units a second (troops).</summary>
    public float speed;
    public TypeUnit unitType;
    public TargetUnit unitTarget;
    /// <summary>Gold given to the attacker's points when it is destroyed.</summary>
    public int point;
    /// <summary>Attack cooldown in seconds.</summary>
    public float time;
    /// <summary>Delay from the start of an attack to its shot or hit.</summary>
    public float waitAttack;
    /// <summary>Arc height of its projectiles.</summary>
    public float height;
    public bool followTarget;
    public string sound_atk = "";
    public bool freeze;
    public bool invisible;
    public bool immortal;
    /// <summary>Set while an aimed spell covers the unit, to tint it.</summary>
    public bool focus;
    public HealthBar healthBar;
    public Dictionary<string, float> lstPoint;

    protected List<Effect> lstEffect = new List<Effect>();

    void Awake()
    {
        initFirst();
    }

    public virtual void initFirst()
    {
        lstPoint = new Dictionary<string, float>();
        lstPoint.Add("maxHp", maxHp);
        lstPoint.Add("damage", damage);
    }

    /// <summary>
    /// Joins a team: the health bar takes the team's colour and the unit is made fresh again.
    /// </summary>
    public virtual void initData(bool team1)
    {
        this.team1 = team1;
        if (healthBar == null)
        {
            GameObject bar = Object.Instantiate(Resources.Load("Prefabs/BattleScene/HealthBar")) as GameObject;
            healthBar = bar.GetComponent<HealthBar>();
            bar.SetActive(false);
        }
        healthBar.initData(team1);
        rePool();
    }

    /// <summary>
    /// Health and damage grow by scaleLv of the level 1 value per level above 1.
    /// </summary>
    public virtual void setLevel(int level)
    {
        this.level = level;
        maxHp = lstPoint["maxHp"] + lstPoint["maxHp"] * (level - 1) * UserModel.scaleLv;
        health = maxHp;
        damage = lstPoint["damage"] + lstPoint["damage"] * (level - 1) * UserModel.scaleLv;
    }

    /// <summary>
    /// Full health, no effects, no tint.
    /// </summary>
    public virtual void reset()
    {
        clearEffects();
        freeze = false;
        invisible = false;
        immortal = false;
        focus = false;
        health = maxHp;
        effectColor();
    }

    /// <summary>
    /// Makes a pooled unit ready to be placed again.
    /// </summary>
    public virtual void rePool()
    {
        reset();
    }

    /// <summary>
    /// A negative damage heals, up to maxHp. An immortal unit ignores damage; reaching 0 kills.
    /// </summary>
    public virtual void hit(float damage)
    {
        if (health <= 0 || (immortal && damage > 0))
        {
            return;
        }
        health -= damage;
        if (health > maxHp)
        {
            health = maxHp;
        }
        if (health <= 0)
        {
            health = 0;
            die();
        }
        else if (healthBar != null)
        {
            healthBar.updateProcessHP(transform.localScale, health / maxHp);
        }
    }

    public virtual void die()
    {
        health = 0;
        clearEffects();
        invisible = false;
        if (healthBar != null)
        {
            healthBar.gameObject.SetActive(false);
        }
        effectColor();
    }

    /// <summary>
    /// The point projectiles fly to: the child HitPos, else the unit itself.
    /// </summary>
    public GameObject getHitPos()
    {
        Transform pos = transform.FindChild("HitPos");
        return pos != null ? pos.gameObject : gameObject;
    }

    /// <summary>
    /// Tints the unit's skeletons for its state: aimed at, immortal, raged, frozen, poisoned, and
    /// half transparent while invisible.
    /// </summary>
    public void effectColor()
    {
        Color color = Color.white;
        if (getEffect(Effect.EffectType.Poison) != null)
        {
            color = new Color(0.6f, 1f, 0.5f);
        }
        if (freeze)
        {
            color = new Color(0.5f, 0.8f, 1f);
        }
        if (getEffect(Effect.EffectType.Rage) != null)
        {
            color = new Color(1f, 0.5f, 0.8f);
        }
        if (immortal)
        {
            color = new Color(1f, 0.9f, 0.4f);
        }
        if (focus)
        {
            color = new Color(1f, 0.5f, 0.5f);
        }
        if (invisible)
        {
            color.a = 0.5f;
        }
        foreach (SkeletonAnimation ani in GetComponentsInChildren<SkeletonAnimation>(true))
        {
            ani.skeleton.SetColor(color);
        }
    }

    /// <summary>
    /// Runs the effects, then keeps the health bar over the unit, mirrored with it.
    /// </summary>
    protected void LateUpdate()
    {
        foreach (Effect effect in lstEffect.ToArray())
        {
            if (lstEffect.Contains(effect))
            {
                effect.process(this);
            }
        }
        if (healthBar != null && healthBar.gameObject.activeSelf)
        {
            healthBar.transform.position = transform.position + offsetBody + new Vector3(0, rangeBody);
            healthBar.updateProcessHP(transform.localScale, health / maxHp);
        }
    }

    public virtual void freezeUnit()
    {
        freeze = true;
    }

    public virtual void unfreezeUnit()
    {
        freeze = false;
        lstEffect.Remove(getEffect(Effect.EffectType.Freeze));
    }

    public void unRageUnit()
    {
        endRage(Effect.EffectType.Rage);
    }

    public void unHasteUnit()
    {
        endRage(Effect.EffectType.Haste);
    }

    public void unImmortalUnit()
    {
        immortal = false;
        lstEffect.Remove(getEffect(Effect.EffectType.Immortal));
    }

    /// <summary>
    /// Enemies stop seeing the unit (BattleGame.canAtk) until it attacks.
    /// </summary>
    public void setInvisible()
    {
        invisible = true;
        effectColor();
    }

    /// <summary>
    /// Takes a copy of the effect. A new effect replaces one of its kind; RemovePoison cures poison
    /// and Invisible makes the unit invisible, neither staying on the unit.
    /// </summary>
    public void addEffect(Effect effect)
    {
        if (health <= 0)
        {
            return;
        }
        if (effect.effectId == Effect.EffectType.RemovePoison)
        {
            removeEffect(Effect.EffectType.Poison);
            return;
        }
        if (effect.effectId == Effect.EffectType.Invisible)
        {
            setInvisible();
            return;
        }
        removeEffect(effect.effectId);
        Effect mine = effect.copy();
        lstEffect.Add(mine);
        if (mine.effectId == Effect.EffectType.Freeze)
        {
            freezeUnit();
        }
        else if (mine.effectId == Effect.EffectType.Immortal)
        {
            immortal = true;
        }
        else if (mine is EffectRage)
        {
            EffectRage rage = (EffectRage)mine;
            damage *= 1 + rage.percentDamage / 100f;
            time /= 1 + rage.percentSpeedAtk / 100f;
            speed *= 1 + rage.percentSpeedMove / 100f;
        }
        effectColor();
    }

    public void removeEffect(Effect.EffectType effectId)
    {
        Effect effect = getEffect(effectId);
        if (effect == null)
        {
            return;
        }
        if (effectId == Effect.EffectType.Freeze)
        {
            unfreezeUnit();
        }
        else if (effectId == Effect.EffectType.Immortal)
        {
            unImmortalUnit();
        }
        else if (effect is EffectRage)
        {
            endRage(effectId);
        }
        else
        {
            lstEffect.Remove(effect);
        }
        effectColor();
    }

    private void clearEffects()
    {
        while (lstEffect.Count > 0)
        {
            removeEffect(lstEffect[0].effectId);
        }
    }

    private Effect getEffect(Effect.EffectType effectId)
    {
        foreach (Effect effect in lstEffect)
        {
            if (effect.effectId == effectId)
            {
                return effect;
            }
        }
        return null;
    }

    private void endRage(Effect.EffectType effectId)
    {
        EffectRage rage = getEffect(effectId) as EffectRage;
        if (rage == null)
        {
            return;
        }
        lstEffect.Remove(rage);
        damage /= 1 + rage.percentDamage / 100f;
        time *= 1 + rage.percentSpeedAtk / 100f;
        speed /= 1 + rage.percentSpeedMove / 100f;
    }
}
