/*
 * Checks how siege units behave: drops and spells, combat, pathing, targeting, level scaling and
 * timed effects. Load unlocks and picks the given ids and starts the attack, so by the time it
 * returns the fight runs and the slots follow UserModel.lstUnit. Drop selects a slot and taps a
 * world point, which Screen turns into pixels through the main camera. Several facts go around the
 * UI with initPlayer, hit, addEffect and direct writes to freeze and run, so that one rule acts
 * alone. They then advance EngineLoop and assert on health, positions and flags.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

// The siege battle's units: the jobs through the TestScene the player builds, then the
// rules they rest on. Levels 6 to 10 have no tutorials in the way.
public class SiegeUnitsTests : System.IDisposable
{
    // No script may throw on the way.
    public void Dispose()
    {
        // Runs after each fact, so an exception in any unit script during it fails that fact.
        Assert.Empty(EngineLoop.Errors.Select(e => e.Message));
    }

    /// <summary>Loads the level, picks these units (diamond ones unlocked) and starts the battle.</summary>
    static BattleGame Load(int level, params int[] ids)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        // Map progress 30 is above every level played here.
        PlayerPrefs.SetInt("LevelMap", 30);
        // Unlocked before the scene loads, since the picker's items are tapped right after.
        foreach (int id in ids) UserModel.unlockUnit(id);
        UserModel.currentLevel = level;
        UserModel.lstUnit.Clear();
        SceneBuilders.RegisterAll();
        Application.LoadLevel("TestScene");
        EngineLoop.Run(0.5f);
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        EngineLoop.Click("btnTroop");
        foreach (UnitSelect item in game.contentUnit.GetComponentsInChildren<UnitSelect>())
            if (ids.Contains(item.unit.id)) item.unitSelect();
        // Attack plus one step: the fight has begun by the time Load returns.
        EngineLoop.Click("btnAttack");
        EngineLoop.Step();
        return game;
    }

    static Vector3 Screen(float x, float y)
    {
        // The result depends on where the camera is now: after a pan the same world point maps to
        // other pixels.
        return Camera.main.WorldToScreenPoint(new Vector3(x, y));
    }

    static void Pointer(string kind, float x, float y)
    {
        Vector3 s = Screen(x, y);
        EngineLoop.Pointer(kind, s.x, s.y);
    }

    /// <summary>Selects the card of that unit and taps the field at the world point.</summary>
    static void Drop(int id, float x, float y)
    {
        // The slot name comes from the id's index in UserModel.lstUnit, so the id must have been
        // picked. The step lets the selection settle before the tap.
        EngineLoop.Click("Slot" + UserModel.lstUnit.IndexOf(id));
        EngineLoop.Step();
        Pointer("tap", x, y);
    }

    static T Find<T>(int id) where T : Unit
    {
        return Object.FindObjectsOfType<T>().First(u => u.id == id);
    }

    static bool Near(Vector3 a, float x, float y)
    {
        // 0.02 units allows for small drift over the world-to-pixel-to-world round trip.
        return Vector3.Distance(a, new Vector3(x, y)) < 0.02f;
    }

    [Fact]
    public void TapsDropHeldSpellsAimAndDragsPanTheCamera()
    {
        BattleGame game = Load(6, 2, 6);
        Drop(2, -3, -2.3f);
        Assert.True(Near(Assert.Single(game.lstUnit1).transform.position, -3, -2.3f));
        EngineLoop.Step();
        // One soldier takes the 70 points down to 68.
        Assert.Equal("68", game.txtPoint.text);
        // A tap at the centre, in the enemy area, adds no unit.
        Pointer("tap", 0, 0);
        Assert.Single(game.lstUnit1);

        // A spell card held still aims; the release casts it where the pointer is.
        EngineLoop.Click("Slot1");
        EngineLoop.Step();
        Pointer("press", 0, -1);
        // Held for a second, the press becomes an aim: the range shows and then follows the move
        // to (3, 0.8).
        EngineLoop.Run(1f);
        Assert.True(game.rangeObj.activeSelf);
        Pointer("move", 3, 0.8f);
        EngineLoop.Step();
        Assert.True(Near(game.rangeObj.transform.position, 3, 0.8f));
        Pointer("release", 3, 0.8f);
        Assert.False(game.rangeObj.activeSelf);
        // The cast costs 5 points, 68 to 63. The tower at (3, 0.5), within its radius, is at 500
        // health a second later.
        Assert.Equal(63, game.pointMe);
        Assert.Equal(7, UserModel.getUnit(6).pointUnit);
        EngineLoop.Run(1f);
        Assert.Equal(500, game.lstUnit2.First(u => u.transform.position == new Vector3(3, 0.5f)).health);

        // Dragged into the bottom 50 pixels, the aim is cancelled and costs nothing.
        Pointer("press", 0, -1);
        EngineLoop.Run(1f);
        // Pixel y 40 lies inside that bottom band.
        EngineLoop.Pointer("move", 568, 40);
        EngineLoop.Step();
        Assert.False(game.rangeObj.activeSelf);
        EngineLoop.Pointer("release", 568, 40);
        Assert.Equal(63, game.pointMe);

        // A drag pans the camera and drops nothing.
        Pointer("press", 0, -2);
        // The press moves at once rather than resting, so it is taken as a drag. By 0.5 s the
        // camera has gone below y −0.5.
        EngineLoop.Pointer("move", 568, 400);
        EngineLoop.Pointer("release", 568, 400);
        EngineLoop.Run(0.5f);
        Assert.True(Camera.main.transform.position.y < -0.5f);
        Assert.Equal(63, game.pointMe);

        // A release on the drop area, shown while a card is selected, places the unit there.
        AreaDrag area = game.areaDrag.GetComponent<AreaDrag>();
        EngineLoop.Click("Slot0");
        EngineLoop.Pointer("move", Screen(2, -2.3f).x, Screen(2, -2.3f).y);
        // The events carry no position: the unit lands where the pointer was moved just before, at
        // (2, −2.3).
        area.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
        area.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
        Assert.Equal(2, game.lstUnit1.Count(u => u.gameObject.activeSelf));
        Assert.True(Near(game.lstUnit1.Last().transform.position, 2, -2.3f));

        // With 1 point, a soldier costing 2 is refused: no unit, the points kept and the gold
        // toast shown.
        game.pointMe = 1;
        Drop(2, 0, -2.3f);
        Assert.Equal(2, game.lstUnit1.Count);
        Assert.Equal(1, game.pointMe);
        Assert.Equal("ToastGold", game.toastGold.state);
    }

    [Fact]
    public void ADestroyedPrisonFreesTwoSoldiersThatFightForThePlayer()
    {
        BattleGame game = Load(3, 2);
        // Prison 105 destroyed in one hit frees two player soldiers within half a unit of it.
        // Within 10 s they damage tower 101.
        Unit prison = game.lstUnit2.First(u => u.id == 105);
        Unit tower = Find<Tower>(101);
        prison.hit(prison.health);
        Assert.Equal(2, game.lstUnit1.Count(u => u.id == 2 && u.team1 && Vector3.Distance(u.transform.position, prison.transform.position) < 0.5f));
        EngineLoop.Run(10f);
        Assert.True(tower.health < tower.maxHp);
    }

    [Fact]
    public void TroopsAndBuildingsFightOnLevel9()
    {
        BattleGame game = Load(9, 2, 11, 33);
        // the healers come first: they heal the troops dropped after them
        for (int k = 0; k < 2; k++) Drop(33, -0.2f + k * 0.4f, -2.4f);
        for (int k = 0; k < 3; k++) Drop(11, -0.3f + k * 0.3f, -2.3f);
        for (int k = 0; k < 10; k++) Drop(2, 2.5f + k * 0.1f, -2.3f);
        for (int k = 0; k < 5; k++) Drop(2, -3.2f + k * 0.1f, -2.3f);
        // Takes the first of each tower kind level 9 has; the flags below record whether each
        // behaviour showed in any of the 900 steps.
        TowerFire fire = Object.FindObjectsOfType<TowerFire>()[0];
        TowerLaser laser = Object.FindObjectsOfType<TowerLaser>()[0];
        TowerLighting lighting = Object.FindObjectsOfType<TowerLighting>()[0];
        bool arrow = false, flame = false, ramp = false, chain = false, barracks = false, poison = false, heal = false, gold = false;
        System.Collections.Generic.Dictionary<Unit, float> last = new System.Collections.Generic.Dictionary<Unit, float>();
        int points = game.pointMe;
        for (int i = 0; i < 900; i++)
        {
            EngineLoop.Step();
            arrow |= GameObject.Find("Range_Arrow(Clone)") != null;
            flame |= fire.fire.activeSelf;
            // The laser ramps up while firing, and this flag catches it reaching its third damage
            // step.
            ramp |= laser.damage == laser.damages[2];
            chain |= lighting.laser[1].gameObject.activeSelf;
            barracks |= game.lstUnit2.Any(u => u is Soldier && ((Soldier)u).defensePos);
            gold |= GameObject.Find("TipGold(Clone)") != null;
            foreach (Unit u in game.lstUnit1)
            {
                // Poison tints the unit's skeleton, with its red channel set to 0.6.
                poison |= u.GetComponentInChildren<SkeletonAnimation>().skeleton.R == 0.6f;
                // Counts healing only for units other than the healers whose health rose since the
                // last step; last holds each unit's health from the previous step.
                heal |= u.id != 33 && last.TryGetValue(u, out float health) && u.health > health;
                last[u] = u.health;
            }
        }
        Assert.True(arrow && flame && ramp && chain && barracks && poison && heal && gold);
        // however often a beam is reused, it is as long as its last shot
        foreach (GameObject[] beam in new[] { new[] { laser.laser.mid, laser.laser.end }, new[] { lighting.laser[0].mid, lighting.laser[0].end } })
            Assert.Equal(Vector3.Distance(Vector3.zero, beam[1].transform.localPosition), beam[0].transform.localScale.x, 3);
        // By the end the lightning tower is destroyed: health 0, its destroyed model shown and its
        // animation hidden.
        Assert.True(lighting.health == 0 && lighting.transform.FindChild("Building_destroyed").gameObject.activeSelf);
        Assert.False(lighting.ani.gameObject.activeSelf);
        // Points rose during the fight, in step with the gold tips seen.
        Assert.True(game.pointMe > points);
    }

    [Fact]
    public void SpellsHitHealAndChangeTheUnitsInTheirRadius()
    {
        BattleGame game = Load(6, 2, 6, 20);
        Unit tower = game.lstUnit2.First(u => u.transform.position == new Vector3(3, 0.5f));
        // Spell 6 aimed just above the tower at (3, 0.5) leaves it at 500 health a second later.
        Drop(6, 3, 0.8f);
        EngineLoop.Run(1f);
        Assert.Equal(500, tower.health);
        for (int k = 0; k < 3; k++) Drop(2, 2.8f + k * 0.2f, -2.3f);
        EngineLoop.Run(2.5f);
        // Spell 20 on the same spot freezes the tower within 0.2 s.
        Drop(20, 3, 0.8f);
        EngineLoop.Run(0.2f);
        Assert.True(tower.freeze);

        game = Load(6, 2, 12, 22, 32, 36);
        for (int k = 0; k < 3; k++) Drop(2, 2.8f + k * 0.2f, -2.3f);
        Unit soldier = game.lstUnit1[0];
        Vector3 at = soldier.transform.position;
        Drop(22, at.x, at.y);
        EngineLoop.Run(0.2f);
        // Spell 22 raises the soldier's speed from its base 1.2 to 1.5.
        Assert.Equal(1.5f, soldier.speed, 3);
        at = soldier.transform.position;
        Drop(36, at.x, at.y);
        EngineLoop.Run(0.2f);
        // Spell 36 makes it invisible, and canAtk then refuses it as a target.
        Assert.True(soldier.invisible);
        Assert.False(game.canAtk(soldier));
        Drop(32, -2, -2.3f);
        EngineLoop.Run(0.2f);
        // Spell 32 summons five unit-31 troops for the player.
        Assert.Equal(5, game.lstUnit1.Count(u => u.id == 31 && u.team1));
        // Attacking gives the troops away, and the tower hurts them.
        for (int i = 0; i < 450 && soldier.health == soldier.maxHp; i++) EngineLoop.Step();
        // The first damage taken ends the invisibility; the loop above stops at it or after 450
        // steps.
        Assert.False(soldier.invisible);
        float hurt = soldier.health;
        at = soldier.transform.position;
        // Spell 12 on the hurt soldier heals it within half a second.
        Drop(12, at.x, at.y);
        EngineLoop.Run(0.5f);
        Assert.True(soldier.health > hurt);
    }

    [Fact]
    public void TheBattleEndsByItself()
    {
        BattleGame game = Load(7, 2, 11, 9);
        for (int k = 0; k < 6; k++) Drop(2, -4 + k * 0.2f, -2.3f);
        for (int k = 0; k < 5; k++) Drop(11, -3 + k * 0.2f, -2.3f);
        for (int k = 0; k < 5; k++) Drop(9, 3 + k * 0.2f, -2.3f);
        // Sixteen troops of three kinds win level 7 within 60 s, and every resource building is
        // down by then.
        EngineLoop.Run(60f);
        Assert.NotNull(GameObject.Find("WinText"));
        Assert.DoesNotContain(game.lstUnit2, u => u.unitType == Unit.TypeUnit.Resource && u.health > 0);

        game = Load(8, 14);
        // Unit 14 is dropped until fewer than 3 points remain or 40 drops are made. With no points
        // and no troops left, the battle is lost within 20 s.
        for (int k = 0; k < 40 && game.pointMe >= 3; k++) Drop(14, -4.5f, -2.3f);
        EngineLoop.Run(20f);
        Assert.NotNull(GameObject.Find("LoseText"));
        Assert.Empty(game.lstUnit1);
    }

    [Fact]
    public void AChainStrikesEachEnemyOnceAndAReusedTrapWaitsForEnemies()
    {
        BattleGame game = Load(9, 2);
        TowerLighting lighting = Find<TowerLighting>(104);
        Trap trap = Find<Trap>(108);
        // Freezing every other enemy leaves only the lightning tower and the trap acting.
        foreach (Unit u in game.lstUnit2) u.freeze = u != lighting && u != trap;
        // the tower keeps its first target when a nearer enemy comes within a jump of it
        Unit first = game.initPlayer(true, 2, new Vector3(3, -1.4f), 1);
        first.run = false;
        while (first.health == first.maxHp) EngineLoop.Step();
        float health = first.health;
        // The second soldier stands 0.8 above the first. Two seconds later each has lost the same
        // health since it came, so every strike hit each of them once.
        Unit second = game.initPlayer(true, 2, new Vector3(3, -0.6f), 1);
        second.run = false;
        EngineLoop.Run(2);
        Assert.True(second.health < second.maxHp);
        Assert.Equal(second.maxHp - second.health, health - first.health);

        // a trap killed after its first strike starts its strikes afresh when it is readied again
        Unit soldier = game.initPlayer(true, 2, new Vector3(0, -0.9f), 1);
        soldier.run = false;
        while (soldier.health == soldier.maxHp) EngineLoop.Step();
        // The trap is killed after its first strike and so is the soldier; initPlayerEnemy then
        // readies the trap again. With no enemy near, it is still standing 8 s later.
        trap.hit(trap.health);
        soldier.hit(soldier.health);
        game.initPlayerEnemy(trap, 2);
        EngineLoop.Run(8);
        Assert.True(trap.health > 0);
    }

    [Fact]
    public void ADestroyedGolemLeavesTwoTinyGolemsThatFightOn()
    {
        BattleGame game = Load(6, 37);
        Drop(37, -3, -2.3f);
        Unit golem = Assert.Single(game.lstUnit1);
        Unit tower = game.lstUnit2.First(u => u.transform.position == new Vector3(-3, 0.5f));
        // Waits up to 900 steps for the golem to reach the tower at (−3, 0.5) and hurt it.
        for (int i = 0; i < 900 && tower.health == tower.maxHp; i++) EngineLoop.Step();
        golem.hit(golem.maxHp);
        golem.hit(golem.maxHp);
        // The destroyed golem leaves two tiny golems, id 38 with 400 health each, and they go on
        // hurting the tower.
        Assert.Equal(2, game.lstUnit1.Count(u => u.id == 38 && u.team1 && u.maxHp == 400));
        float health = tower.health;
        EngineLoop.Run(5f);
        Assert.True(tower.health < health);
    }

    [Fact]
    public void TroopsWalkRoundSceneryAndFliersFlyOver()
    {
        BattleGame game = Load(6, 2);
        GameObject wall = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Object/Object3"));
        wall.transform.position = new Vector3(-3, -0.6f);
        wall.transform.localScale = new Vector3(4, 1, 1);
        // The collider is built after the scaling, and its bounds, read once, are the box checked
        // every step.
        wall.GetComponent<ObjectBlock>().createColider();
        Bounds box = wall.GetComponent<BoxCollider2D>().bounds;
        // The soldier (2) and the dragon (10) start below the wall and head for the tower at (−3,
        // 0.5).
        Unit soldier = game.initPlayer(true, 2, new Vector3(-3, -2), 1);
        Unit dragon = game.initPlayer(true, 10, new Vector3(-2.8f, -2), 1);
        Unit tower = game.lstUnit2.First(u => u.transform.position == new Vector3(-3, 0.5f));
        bool soldierIn = false, dragonIn = false;
        for (int i = 0; i < 150; i++)
        {
            EngineLoop.Step();
            soldierIn |= box.Contains(soldier.transform.position);
            dragonIn |= box.Contains(dragon.transform.position);
        }
        Assert.False(soldierIn);
        Assert.True(dragonIn);
        // The soldier ended up past the wall, above its top edge.
        Assert.True(soldier.transform.position.y > box.max.y);
        Assert.True(tower.health < tower.maxHp);
        // a search round the wall takes more steps than a path is long, and still finds its way
        Assert.NotEmpty(game.GetComponent<GGPathfinding>().FindPath(game.gridMap, new Vector3(-3, -1.5f), new Vector3(-3, 0.3f)));
    }

    [Fact]
    public void EachUnitPicksOnlyTheTargetsItMayAttack()
    {
        BattleGame game = Load(9, 2);
        // A catapult (Building) goes past a nearer enemy soldier; a knight (Ground) does not.
        Unit guard = game.initPlayer(false, 2, new Vector3(0, -1.5f), 1);
        Unit catapult = game.initPlayer(true, 9, new Vector3(0, -2.2f), 1);
        // A catapult (9) skips the nearer guard and picks a Building.
        Assert.Equal(Unit.TypeUnit.Building, game.getUnitNearest(false, catapult).unitType);
        // A knight (11) in the same spot picks the guard.
        Assert.Same(guard, game.getUnitNearest(false, game.initPlayer(true, 11, new Vector3(0, -2.2f), 1)));
    }

    [Fact]
    public void LevelsScaleFromTheBaseValues()
    {
        BattleGame game = Load(6, 2);
        // base + base x (level - 1) x scaleLv, as the unit popup shows it: 480, not 480.00003
        Unit dragon = game.initPlayer(true, 10, new Vector3(0, -2.2f), 3);
        Assert.Equal(480, dragon.maxHp);
        Assert.Equal(480, dragon.health);
        Assert.Equal(33.6f, dragon.damage, 3);
        dragon.hit(1000);
        EngineLoop.Run(1.5f);
        Assert.False(dragon.gameObject.activeSelf);
        // After death the dragon's object is handed out again and reset to level 1: 400 health, 28
        // damage.
        Assert.Same(dragon, game.initPlayer(true, 10, new Vector3(0, -2.2f), 1));
        Assert.Equal(400, dragon.health);
        Assert.Equal(28, dragon.damage);

        TowerLaser laser = Find<TowerLaser>(103);
        Assert.Equal(new[] { 2f, 4f, 8f }, laser.damages);
        // Level 3 scales the laser's third step from 8 to 9.6; once the laser is destroyed, its
        // damages return to the base values.
        laser.setLevel(3);
        Assert.Equal(8 * 1.2f, laser.damages[2], 3);
        laser.hit(laser.maxHp);
        Assert.Equal(new[] { 2f, 4f, 8f }, laser.damages);
    }

    [Fact]
    public void EffectsWearOffAndRestoreTheUnit()
    {
        BattleGame game = Load(6, 2);
        Tower tower = Find<Tower>(101);
        // Freezing sets the animation's timeScale to 0, and after a second both come back.
        tower.addEffect(new EffectFreeze { timeFreeze = 1 });
        Assert.True(tower.freeze);
        Assert.Equal(0, tower.ani.timeScale);
        EngineLoop.Run(1.1f);
        Assert.False(tower.freeze);
        Assert.Equal(1, tower.ani.timeScale);

        Unit soldier = game.initPlayer(true, 2, new Vector3(-5, -2.2f), 1);
        soldier.run = false;
        EffectRage rage = new EffectRage { timeRage = 1, percentDamage = 50, percentSpeedAtk = 100, percentSpeedMove = 25 };
        // Rage added twice does not stack. Damage goes from 14 to 21 (+50%), and the attack
        // interval halves from 1 to 0.5 (+100% speed). Move speed goes from 1.2 to 1.5 (+25%). All
        // return once it ends.
        soldier.addEffect(rage);
        soldier.addEffect(rage);
        Assert.Equal(21, soldier.damage, 3);
        Assert.Equal(0.5f, soldier.time, 3);
        Assert.Equal(1.5f, soldier.speed, 3);
        EngineLoop.Run(1.1f);
        Assert.Equal(14, soldier.damage, 3);
        Assert.Equal(1, soldier.time, 3);
        Assert.Equal(1.2f, soldier.speed, 3);

        soldier.addEffect(new EffectImmortal { timeImmortal = 1 });
        // While immortal, a 50 hit leaves the soldier at 80. After the effect ends, the same hit
        // takes it to 30.
        soldier.hit(50);
        Assert.Equal(80, soldier.health);
        EngineLoop.Run(1.1f);
        soldier.hit(50);
        Assert.Equal(30, soldier.health);

        soldier.addEffect(new EffectPoison { damage = 5, timePer = 0.5f });
        // Poison deals 5 every 0.5 s, so 1.05 s gives two ticks, 30 to 20. RemovePoison stops
        // further ticks.
        EngineLoop.Run(1.05f);
        Assert.Equal(20, soldier.health);
        soldier.addEffect(new Effect { effectId = Effect.EffectType.RemovePoison });
        EngineLoop.Run(1f);
        Assert.Equal(20, soldier.health);
    }
}
