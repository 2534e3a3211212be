// Builds the siege battle's unit prefabs (Unity's prefab assets): Prefabs/Unit/Unit<id> for every
// unit of the unit list and every enemy building, Prefabs/Object/Object<id> (scenery with
// ObjectBlock) and Prefabs/BattleScene/HealthBar. A unit's stats are its field values at level 1;
// the player's units take PopupUpLevelHero's numbers (move speed label x 0.2 and range label / 10
// in world units). Building ids: 100 King (Clear_King), 101 Tower, 102 TowerFire, 103 TowerLaser,
// 104 TowerLighting, 105 TowerPrison, 106 TowerSoldier, 107 Trap, 108 poison Trap; 31 is the
// zombie the Zombie spell summons, 38 the tiny golem a destroyed Golem leaves. Scenery ids: -1 ground, 1 tree, 2 rock, 3 fence (scaled).
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public static class UnitPrefabs
{
    /// <summary>The attack sound (Unit.sound_atk, a clip under Sounds/) of each unit and building that strikes.</summary>
    static readonly Dictionary<int, string> attackSounds = new Dictionary<int, string>
    {
        { 2, "atk_sword" }, { 3, "atk_arrow" }, { 9, "atk_catapult" }, { 10, "atk_dragon" }, { 11, "atk_sword" },
        { 13, "atk_throw" }, { 14, "atk_boom" }, { 24, "atk_throw" }, { 31, "atk_sword" }, { 33, "heal" },
        { 37, "atk_golem" }, { 38, "atk_golem" }, { 39, "atk_sword" },
        { 100, "atk_arrow" }, { 101, "atk_arrow" }, { 102, "atk_fire" }, { 104, "atk_lightning" }, { 107, "atk_trap" }, { 108, "atk_trap" }
    };

    /// <summary>
    /// Each call below only registers a builder under a prefab path, and the objects are made
    /// inside the builder lambdas when Resources calls them. Troop, spell and building ids share
    /// the Prefabs/Unit/Unit&lt;id&gt; path, so the ids listed here are all distinct.
    /// </summary>
    public static void Register()
    {
        Resources.RegisterPrefab("Prefabs/BattleScene/HealthBar", () => healthBar("HealthBar"));

        // Arguments after the name are hp, damage, what it may target, range (its rangeFocus) and
        // walking speed. For example, Soldier's speed 1.2 is PopupUpLevelHero's label 6 times 0.2.
        // A null "more" keeps the defaults troop sets.
        troop(2, "Soldier", 80, 14, Unit.TargetUnit.Ground, 0.2f, 1.2f, null);
        // Archer fires pooled projectile 1001 from 0.5 high. Soldier.attackTarget uses a
        // projectile only when rangeId is above 0, and the damage then lands after the arrow's
        // flight time.
        troop(3, "Archer", 28, 16, Unit.TargetUnit.All, 1.5f, 1f, s => shooter(s, 1001, 0.5f));
        // sizeUnit 2 makes Soldier.moveTo path only on gridMapGround2. A damageRadius above 0
        // makes attackTarget queue a GGDamageRadius around the target instead of a single-target
        // hit.
        troop(9, "Catapult", 150, 40, Unit.TargetUnit.Building, 2.5f, 0.6f, s => { shooter(s, 1003, 1.5f); s.damageRadius = 0.4f; s.time = 3; s.sizeUnit = 2; });
        // An Air unit skips path finding in Soldier.moveTo and moves straight to its target.
        // Without shooter its rangeId stays 0, so its blow lands directly.
        troop(10, "Dragon", 400, 28, Unit.TargetUnit.All, 0.2f, 1.2f, s => { s.unitType = Unit.TypeUnit.Air; s.time = 1.2f; });
        troop(11, "Knight", 600, 28, Unit.TargetUnit.Ground, 0.4f, 0.66f, s => { s.sizeUnit = 2; s.time = 1.2f; });
        troop(13, "Boomer", 28, 40, Unit.TargetUnit.Ground, 1.3f, 1.6f, s => { shooter(s, 1004, 1f); s.damageRadius = 0.4f; s.time = 1.5f; });
        troop(14, "Destroyer", 15, 100, Unit.TargetUnit.Building, 0.3f, 1.6f, s => s.time = 1.5f);
        troop(24, "Balloon", 100, 40, Unit.TargetUnit.Building, 1.8f, 0.2f, s => { shooter(s, 1002, 0.5f); s.unitType = Unit.TypeUnit.Air; s.damageRadius = 0.4f; s.time = 2; });
        // As a healer it picks targets from its own side, and its damage 14 is queued as -14,
        // which heals. Its time of 0.175 seconds lets it act about six times a second.
        troop(33, "Healer", 28, 14, Unit.TargetUnit.Troop, 0.6f, 1.2f, s => { s.healer = true; s.time = 0.175f; });
        // When a Golem dies, Soldier.die finds this EventSummon and runs it. That places two
        // unit-38 Tiny Golems at the Summon0 and Summon1 points, 0.2 either side of the body.
        troop(37, "Golem", 800, 40, Unit.TargetUnit.Building, 0.3f, 0.4f, s =>
        {
            s.sizeUnit = 2;
            s.time = 2;
            EventSummon summon = s.gameObject.AddComponent<EventSummon>();
            summon.unitId = 38;
            summon.posSummon = new Transform[] { part(s.transform, "Summon0", new Vector3(-0.2f, 0)).transform, part(s.transform, "Summon1", new Vector3(0.2f, 0)).transform };
        });
        troop(38, "Tiny Golem", 400, 20, Unit.TargetUnit.Building, 0.3f, 0.4f, s => s.time = 2);
        troop(39, "Shadow", 80, 20, Unit.TargetUnit.Ground, 0.2f, 1.2f, s =>
        {
            EventEffect effect = s.gameObject.AddComponent<EventEffect>();
            effect.effectId = Effect.EffectType.Invisible;
            // troop left eventInit as an empty array; this one-entry array makes Soldier.initData
            // run the Invisible effect each time a Shadow is placed. Its first attack then drops
            // the invisibility.
            s.eventInit = new UnityEvent[] { new UnityEvent() };
            s.eventInit[0].AddListener(effect.run);
        });
        // Not a player troop: it is registered so the Zombie spell's EventSummon (unitId 31) can
        // spawn it.
        troop(31, "Zombie", 28, 14, Unit.TargetUnit.Ground, 0.2f, 1.2f, null);

        // Arguments after the name are hp, damage, spell type, effect, team1, target and radius.
        // The radius becomes the spell's rangeFocus, and its body range is 0.
        spell(6, "Fire Ball", 0, 100, Spell.SpellType.Area, Effect.EffectType.None, false, Unit.TargetUnit.All, 0.8f, s => s.waitAttack = 0.5f);
        spell(12, "Heal", 4, 0, Spell.SpellType.Area, Effect.EffectType.RemovePoison, true, Unit.TargetUnit.Troop, 1f, s => { s.repeat = 30; s.time = 0.1f; });
        spell(20, "Freeze", 0, 5, Spell.SpellType.Area, Effect.EffectType.Freeze, false, Unit.TargetUnit.All, 1f, null);
        spell(21, "Rage", 50, 30, Spell.SpellType.Area, Effect.EffectType.Rage, true, Unit.TargetUnit.Troop, 1f, s => s.timeEffect = 8);
        spell(22, "Haste", 0, 0.25f, Spell.SpellType.Area, Effect.EffectType.Haste, true, Unit.TargetUnit.Troop, 1f, s => s.timeEffect = 8);
        spell(30, "Immortal", 0, 5, Spell.SpellType.Area, Effect.EffectType.Immortal, true, Unit.TargetUnit.Troop, 1f, null);
        // The five summon points lie evenly on a circle of radius 0.3. For i = 1, the angle is 72
        // degrees, giving the point (0.093, 0.285).
        spell(32, "Zombie", 28, 14, Spell.SpellType.Summon, Effect.EffectType.None, true, Unit.TargetUnit.Troop, 0.5f, s =>
        {
            EventSummon summon = s.gameObject.AddComponent<EventSummon>();
            summon.unitId = 31;
            // team1 is set so the summoned zombies fight for the caster's side.
            summon.team1 = true;
            summon.posSummon = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                float a = i * Mathf.PI * 2 / 5;
                summon.posSummon[i] = part(s.transform, "Summon" + i, new Vector3(Mathf.Cos(a) * 0.3f, Mathf.Sin(a) * 0.3f)).transform;
            }
        });
        spell(34, "Charm", 0, 0, Spell.SpellType.Charm, Effect.EffectType.None, false, Unit.TargetUnit.Troop, 1f, null);
        spell(35, "First Command", 0, 0, Spell.SpellType.Command, Effect.EffectType.None, false, Unit.TargetUnit.TroopBuilding, 0.5f, null);
        spell(36, "Shadow Dust", 0, 0, Spell.SpellType.Area, Effect.EffectType.Invisible, true, Unit.TargetUnit.Troop, 1f, null);

        // Arguments after the name are hp, damage, range, seconds between attacks and the point
        // value stored in Unit.point.
        building<Tower>(100, "King Tower", 1500, 30, 2.5f, 1.2f, 20, t => { t.rangeId = 1001; t.height = 0.5f; });
        building<Tower>(101, "Archer Tower", 600, 20, 2.2f, 1f, 10, t => { t.rangeId = 1001; t.height = 0.5f; });
        // The Fire child starts hidden 0.6 above the base. The added AudioSource starts disabled.
        building<TowerFire>(102, "Fire Tower", 700, 15, 1.6f, 0.5f, 10, t =>
        {
            t.unitTarget = Unit.TargetUnit.Ground;
            t.damageRadius = 0.5f;
            t.fire = part(t.transform, "Fire", new Vector3(0, 0.6f));
            t.fire.SetActive(false);
            t.audiAtk = t.gameObject.AddComponent<AudioSource>();
            t.audiAtk.enabled = false;
        });
        building<TowerLaser>(103, "Laser Tower", 600, 2, 2f, 0.5f, 10, t =>
        {
            // The two arrays have three entries each, paired by index.
            t.damages = new float[] { 2, 4, 8 };
            t.times = new float[] { 0, 2, 4 };
            t.laser = beam<Laser>(t.transform, "Laser");
            t.audiAtk = t.gameObject.AddComponent<AudioSource>();
            t.audiAtk.enabled = false;
        });
        // Three Lighting beams are made hidden, all at the beam height of 0.8, and disLink is 1.2.
        building<TowerLighting>(104, "Lightning Tower", 600, 25, 2.2f, 1.5f, 10, t =>
        {
            t.disLink = 1.2f;
            t.laser = new Lighting[3];
            for (int i = 0; i < 3; i++)
            {
                t.laser[i] = beam<Lighting>(t.transform, "Lighting" + i);
                t.laser[i].gameObject.SetActive(false);
            }
        });
        // With damage and range 0 it never attacks. unitType Resource replaces the Building type
        // that unit<T> set.
        building<TowerPrison>(105, "Prison", 800, 0, 0, 1f, 15, t =>
        {
            t.unitType = Unit.TypeUnit.Resource;
            t.lstPrison = new SkeletonAnimation[] { skeleton(t.transform, "Prison0"), skeleton(t.transform, "Prison1") };
            t.lstPrison[0].transform.localPosition = new Vector3(-0.2f, 0);
            t.lstPrison[1].transform.localPosition = new Vector3(0.2f, 0);
            // Destroyed, it frees its captives: a Soldier for the player at each one.
            EventSummon summon = t.gameObject.AddComponent<EventSummon>();
            summon.unitId = 2;
            summon.team1 = true;
            summon.posSummon = new Transform[] { t.lstPrison[0].transform, t.lstPrison[1].transform };
            // "more" runs after building() has given any Tower an empty eventDie, so this
            // one-entry array is the one kept.
            t.eventDie = new UnityEvent[] { new UnityEvent() };
            t.eventDie[0].AddListener(summon.run);
        });
        // It sends unit 2 (Soldier): three of them, the first after 3 seconds and then every 10.
        building<TowerSoldier>(106, "Barracks", 700, 0, 0, 1f, 10, t =>
        {
            t.heroId = 2;
            t.count = 3;
            t.timeDeployedFirst = 3;
            t.timeDeployed = 10;
            t.summonPos = part(t.transform, "SummonPos", new Vector3(0, -0.5f)).transform;
            t.defPos = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                // i - 1 spreads the three guard posts to x = -1, 0 and 1, all 1 below the
                // barracks.
                t.defPos[i] = part(t.transform, "DefPos" + i, new Vector3(i - 1, -1f)).transform;
            }
            // The summon progress bar reuses the health bar builder. It sits 1.1 above the
            // barracks and starts hidden.
            GameObject progress = healthBar("ProgressSummon");
            progress.transform.SetParent(t.transform, false);
            progress.transform.localPosition = new Vector3(0, 1.1f);
            progress.SetActive(false);
            t.progessSummon = progress.GetComponent<HealthBar>();
        });
        // Spike hits for 40 with repeat 3; Poison hits for 8, adds the Poison effect and has
        // repeat 5.
        building<Trap>(107, "Spike Trap", 100, 40, 0, 2f, 5, t => trap(t, Effect.EffectType.None, 3));
        building<Trap>(108, "Poison Trap", 100, 8, 0, 2f, 5, t => trap(t, Effect.EffectType.Poison, 5));

        // Arguments are the prefab id, the ObjectBlock unitId and the box size. Ground's zero size
        // leaves it without a collider.
        scenery(-1, -1, Vector2.zero);
        scenery(1, 1, new Vector2(0.6f, 0.4f));
        scenery(2, 2, new Vector2(0.8f, 0.5f));
        scenery(3, 0, new Vector2(1f, 0.4f));
    }

    /// <summary>
    /// SetParent keeps the local transform, so pos is an offset from the parent, not a world
    /// position.
    /// </summary>
    internal static GameObject part(Transform parent, string name, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;
        return go;
    }

    /// <summary>
    /// The skeleton loops Idle from the start. Soldier.playAnimation later turns looping off for
    /// anything but Run and Idle.
    /// </summary>
    static SkeletonAnimation skeleton(Transform parent, string name)
    {
        SkeletonAnimation ani = part(parent, name, Vector3.zero).AddComponent<SkeletonAnimation>();
        ani.loop = true;
        ani.AnimationName = "Idle";
        return ani;
    }

    internal static GameObject healthBar(string name)
    {
        GameObject go = new GameObject(name);
        // The Process child sits at the bar's origin, and its SpriteRenderer is what HealthBar
        // draws as processHpUI.
        go.AddComponent<HealthBar>().processHpUI = part(go.transform, "Process", Vector3.zero).AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>A beam (Laser or Lighting) with its start, mid and end pieces.</summary>
    static T beam<T>(Transform parent, string name) where T : Component
    {
        // 0.8 is the same height as a tower's Shot point, so the beam leaves where shots do.
        GameObject go = part(parent, name, new Vector3(0, 0.8f));
        GameObject start = part(go.transform, "Start", Vector3.zero), mid = part(go.transform, "Mid", Vector3.zero), end = part(go.transform, "End", Vector3.zero);
        // Only Laser gets a Laser component; any other T gets a Lighting. Both receive the same
        // three child pieces.
        if (typeof(T) == typeof(Laser))
        {
            Laser laser = go.AddComponent<Laser>();
            laser.start = start; laser.mid = mid; laser.end = end;
        }
        else
        {
            Lighting lighting = go.AddComponent<Lighting>();
            lighting.start = start; lighting.mid = mid; lighting.end = end;
        }
        return go.GetComponent<T>();
    }

    /// <summary>The root with its unit script and stats.</summary>
    static T unit<T>(int id, string name, float hp, float damage, Unit.TypeUnit type, Unit.TargetUnit target, float rangeFocus, float rangeBody, Vector3 offsetBody) where T : Unit
    {
        // The root is named like its path, for example Unit37 for the Golem. health starts equal
        // to maxHp.
        GameObject go = new GameObject("Unit" + id);
        T u = go.AddComponent<T>();
        u.id = id;
        u.UnitName = name;
        u.maxHp = hp;
        u.health = hp;
        u.damage = damage;
        u.unitType = type;
        u.unitTarget = target;
        u.rangeFocus = rangeFocus;
        u.rangeBody = rangeBody;
        u.offsetBody = offsetBody;
        string sound;
        // Ids missing from attackSounds keep whatever sound_atk Unit itself gives.
        if (attackSounds.TryGetValue(id, out sound))
        {
            u.sound_atk = sound;
        }
        return u;
    }

    static void troop(int id, string name, float hp, float damage, Unit.TargetUnit target, float range, float speed, Action<Soldier> more)
    {
        Resources.RegisterPrefab("Prefabs/Unit/Unit" + id, () =>
        {
            // Every troop has a body range of 0.15 centred 0.2 above its feet. The time,
            // waitAttack and eventInit values below are defaults that "more" may replace.
            Soldier s = unit<Soldier>(id, name, hp, damage, Unit.TypeUnit.Ground, target, range, 0.15f, new Vector3(0, 0.2f));
            s.speed = speed;
            s.time = 1;
            s.waitAttack = 0.3f;
            s.ani = skeleton(s.transform, "Skeleton");
            s.eventInit = new UnityEvent[0];
            if (more != null)
            {
                more(s);
            }
            // HitPos is added after "more" runs, so it sits at the final offsetBody.
            part(s.transform, "HitPos", s.offsetBody);
            return s.gameObject;
        });
    }

    static void shooter(Soldier s, int rangeId, float height)
    {
        s.rangeId = rangeId;
        s.height = height;
    }

    static void spell(int id, string name, float hp, float damage, Spell.SpellType type, Effect.EffectType effectId, bool team1, Unit.TargetUnit target, float radius, Action<Spell> more)
    {
        Resources.RegisterPrefab("Prefabs/Unit/Unit" + id, () =>
        {
            Spell s = unit<Spell>(id, name, hp, damage, Unit.TypeUnit.Ground, target, radius, 0, Vector3.zero);
            // Unlike units and buildings, spells get the Spell tag and an Animator, with no
            // skeleton.
            s.tag = "Spell";
            s.gameObject.AddComponent<Animator>();
            s.spellType = type;
            s.effectId = effectId;
            s.team1 = team1;
            if (more != null)
            {
                more(s);
            }
            return s.gameObject;
        });
    }

    /// <summary>
    /// A building: tag Building, a BoxCollider2D over its body, its skeleton, the ruins shown once
    /// destroyed and, for towers, the point shots leave from.
    /// </summary>
    static void building<T>(int id, string name, float hp, float damage, float range, float time, int point, Action<T> more) where T : Unit
    {
        Resources.RegisterPrefab("Prefabs/Unit/Unit" + id, () =>
        {
            // A building has a body range of 0.5 centred 0.3 up, and may target every kind of
            // unit.
            T u = unit<T>(id, name, hp, damage, Unit.TypeUnit.Building, Unit.TargetUnit.All, range, 0.5f, new Vector3(0, 0.3f));
            u.tag = "Building";
            u.time = time;
            u.waitAttack = 0.3f;
            u.point = point;
            BoxCollider2D box = u.gameObject.AddComponent<BoxCollider2D>();
            box.size = Vector2.one;
            SkeletonAnimation ani = skeleton(u.transform, "Skeleton");
            // The ruins child starts hidden.
            part(u.transform, "Building_destroyed", Vector3.zero).SetActive(false);
            if (u is Tower)
            {
                Tower tower = u as Tower;
                tower.ani = ani;
                // Tower shots leave from 0.8 above the base.
                tower.shot = part(u.transform, "Shot", new Vector3(0, 0.8f));
                tower.eventDie = new UnityEvent[0];
            }
            else if (u is Trap)
            {
                (u as Trap).ani = ani;
            }
            // Unlike troop and spell, "more" is called without a null check, so every building
            // registration passes one.
            more(u);
            // The collider offset and HitPos are set after "more", so a trap's reset of offsetBody
            // to zero moves both to its base.
            box.offset = u.offsetBody;
            part(u.transform, "HitPos", u.offsetBody);
            return u.gameObject;
        });
    }

    /// <summary>A trap lies flat with a small body, so troops step into its reach before they stop to hit it.</summary>
    static void trap(Trap t, Effect.EffectType effectId, int repeat)
    {
        t.offsetBody = Vector3.zero;
        // Soldier.inRange tests the trap's 0.1 body against the troop's rangeFocus, so a troop
        // must come close before it stops. By then it is well inside the trap's 0.8 reach.
        t.rangeBody = 0.1f;
        t.rangeFocus = 0.8f;
        t.unitType = Unit.TypeUnit.Trap;
        t.unitTarget = Unit.TargetUnit.Ground;
        t.effectId = effectId;
        t.repeat = repeat;
        t.damageRadius = 0.8f;
        t.waitAttack = 1;
    }

    /// <summary>Scenery; its box (none for -1) blocks the ground grids. blockId 0 scales the box.</summary>
    static void scenery(int id, int blockId, Vector2 size)
    {
        Resources.RegisterPrefab("Prefabs/Object/Object" + id, () =>
        {
            GameObject go = new GameObject("Object" + id);
            go.AddComponent<SpriteRenderer>();
            // A zero size means no BoxCollider2D, so nothing is blocked.
            if (size != Vector2.zero)
            {
                go.AddComponent<BoxCollider2D>().size = size;
            }
            // The blockId, not the prefab id, goes into ObjectBlock.unitId; the fence (id 3)
            // stores 0.
            go.AddComponent<ObjectBlock>().unitId = blockId;
            return go;
        });
    }
}
