/*
 * Drives a lane battle in two ways. Scene tests load BattleScene through EngineLoop, click cards
 * and advance simulated seconds, then read the scene's buttons, mana text and dictHero map. Model
 * tests build a DefaultMode directly, place heroes with Put and step the mode block by block,
 * either through nextBattleState or through a hero's own move, doSkill, updateTarget and beAttack
 * calls. Each test starts from its own Load or Mode call, and Dispose then fails the test if the
 * engine logged any script error.
 */
using System.Collections.Generic;
using System.Linq;
using ggbattle.common;
using ggbattle.common.objects;
using ggbattle.common.skills;
using ggbattle.common.units;
using UnityEngine;
using UnityEngine.UI;
using weldarel.database;
using Xunit;

// The lane battle: the jobs through the BattleScene the player builds, then the rules of
// the simulation they rest on.
public class LaneBattleTests : System.IDisposable
{
    // No script may throw on the way.
    public void Dispose()
    {
        // xUnit calls Dispose after every test, so an error logged by any script fails that test
        // even when its own assertions passed; mapping the errors to their messages makes the
        // failure print them.
        Assert.Empty(EngineLoop.Errors.Select(e => e.Message));
    }

    static BattleScene Load()
    {
        // The reset comes before registering and loading so that objects and errors from an
        // earlier test do not carry into this scene.
        EngineLoop.Reset();
        BattleSceneBuilder.Register();
        Application.LoadLevel("BattleScene");
        // A fifth of a second of engine time lets the scene start up before its script component
        // is read.
        EngineLoop.Run(0.2f);
        return GameObject.Find("Script").GetComponent<BattleScene>();
    }

    static void Drop(string card)
    {
        // The card is chosen first, and the press and release at screen point (300, 400) then
        // place it; DroppingACardDeploysItWhenManaAllows converts that same point to world space
        // to check where the unit landed.
        EngineLoop.Click(card);
        EngineLoop.Pointer("press", 300, 400);
        EngineLoop.Pointer("release", 300, 400);
    }

    [Fact]
    public void HandShowsCostsAndLoadingCompletes()
    {
        BattleScene scene = Load();
        Assert.Equal(new[] { "30", "25", "40", "35" }, scene.btnUnit.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.False(scene.loadingBattle.gameObject.activeSelf);
        Assert.Equal(14, scene.loadingBattle.cntResLoaded);
    }

    [Fact]
    public void DroppingACardDeploysItWhenManaAllows()
    {
        BattleScene scene = Load();
        Drop("Card0"); // no mana yet: nothing is deployed
        // Five seconds of regeneration bring mana to 30, the first card's cost, so the second drop
        // can be paid.
        EngineLoop.Run(5);
        Assert.Equal("30", scene.txtPoint.text);
        Drop("Card0");
        EngineLoop.Run(0.1f);
        // After paying, mana shows 0, the played slot shows the next card's cost of 25, and no
        // card is left selected.
        Assert.Equal("0", scene.txtPoint.text);
        Assert.Equal("25", scene.btnUnit[0].GetComponentInChildren<Text>().text);
        Assert.Equal(-1, scene.currentUnit);
        EngineLoop.Run(2);
        // the kings (1, 2), the opposing warrior (3) and then ours (4), where it was dropped
        Assert.Equal(new[] { 1, 2, 3, 4 }, scene.dictHero.Keys.OrderBy(k => k));
        Assert.True(scene.dictHero[4].team1 && !scene.dictHero[3].team1);
        Vector3 at = Camera.main.ScreenToWorldPoint(new Vector3(300, 400, 0));
        Assert.True(Vector2.Distance(at, scene.dictHero[4].transform.position) < 1);
    }

    [Fact]
    public void BlocksAreReplayedUntilAKingFalls()
    {
        BattleScene scene = Load();
        EngineLoop.Run(30);
        UnitController warrior = scene.dictHero[3];
        // After 30 seconds the opposing warrior's x has dropped below 3.
        Assert.True(warrior.transform.position.x < 3);
        // a hurt hero's bar shows over it at its own size
        UnitController hurt = scene.dictHero.Values.First(u => u != null && u.currentHp < 2000 && u.healthBar.gameObject.activeSelf);
        Assert.True(Vector2.Distance(hurt.transform.FindChild("PosHPBar").position, hurt.healthBar.transform.position) < 0.01f);
        Assert.Equal(1, Mathf.Abs(hurt.healthBar.transform.localScale.x));
        Assert.True(scene.lstPool.ContainsKey(1001)); // arrows flew
        EngineLoop.Run(30);
        Assert.True(scene.endGame);
        Assert.True(scene.dictHero[1] == null); // our king died and was cleared
        List<UnitController> left = scene.dictHero.Values.Where(u => u != null).ToList();
        List<Vector3> still = left.Select(u => u.transform.position).ToList();
        // One more second after the game ended must leave every surviving unit where it stood.
        EngineLoop.Run(1);
        Assert.Equal(still, left.Select(u => u.transform.position));
    }

    static DefaultMode Mode()
    {
        // Resources are loaded before the mode is built, and both teams get the same five-card
        // deck.
        Resource.loadResource();
        List<int?> deck = new List<int?> { 2, 3, 4, 5, 2 };
        return new DefaultMode(deck, deck);
    }

    static HeroUnit Put(DefaultMode m, int heroId, bool team1, float x, float y)
    {
        HeroUnit u = m.getTeam(team1).mUnit[heroId].shadowClone(m.ranUtil.nextHeroId(), 0, x, y, team1, m); // as a deploy of its card
        // Adding the clone to its team's unit list and refreshing its battle info lets it take
        // part in later blocks like a deployed unit.
        m.getTeam(team1).getaUnit().Add(u);
        u.updateBattleInfor();
        return u;
    }

    static List<AAction> Team1Actions(DefaultMode m)
    {
        // Advances the mode by one block and keeps only team1's actions, whose entry has id -1;
        // the other team's entry has id -2.
        return m.nextBattleState().First(h => h.id == -1).aAction.ToList();
    }

    [Fact]
    public void ManaRegeneratesTenEveryFiftyBlocksAndPaysOneDeployAtATime()
    {
        DefaultMode m = Mode();
        List<int> mana = new List<int>();
        // Over 150 blocks mana rises three times, at blocks 50, 100 and 150, which gives 10, 20
        // and 30.
        for (int b = 1; b <= 150; b++)
            mana.AddRange(Team1Actions(m).OfType<UpdateTeamMana>().Select(a => a.mana));
        Assert.Equal(new[] { 10, 20, 30 }, mana);
        // two warriors asked for in one block both fit the 30 mana, but only the first is paid and deployed
        m.requestGenUnit(true, 2, -3, 0.69f);
        m.requestGenUnit(true, 2, -3, -1.19f);
        // Only one mana update follows, from 30 to 0, and one request stays queued in genReq.
        Assert.Equal(new[] { 0 }, Team1Actions(m).OfType<UpdateTeamMana>().Select(a => a.mana));
        Assert.Single(m.getTeam(true).genReq);
    }

    [Fact]
    public void TargetIsTheNearestLivingEnemyInSight()
    {
        DefaultMode m = Mode();
        HeroUnit archer = Put(m, 3, true, 0, 0.69f);
        HeroUnit near = Put(m, 2, false, 1.5f, 0.69f);
        HeroUnit far = Put(m, 2, false, 2.5f, 0.69f);
        Put(m, 2, false, 3f, 0.69f); // beyond sight (2.8)
        Put(m, 2, true, 1f, 0.69f); // an ally is never a target
        // updateTarget takes the block number and rescans on each call. After near dies at block
        // 1, the next call picks far. After far dies, no target is left: the enemy at x = 3 is out
        // of sight and the ally at x = 1 never counts.
        archer.updateTarget(1);
        Assert.Same(near, archer.atkUnit);
        // 10000 magic damage kills outright.
        near.beAttack(archer, 0, 10000, HeroUnit.DAMAGE_MAGIC, new float[] { 0 }, 0, 1);
        archer.updateTarget(2);
        Assert.Same(far, archer.atkUnit);
        far.beAttack(archer, 0, 10000, HeroUnit.DAMAGE_MAGIC, new float[] { 0 }, 0, 2);
        archer.updateTarget(3);
        Assert.Null(archer.atkUnit);
    }

    [Fact]
    public void SkillsWaitForTheirCooldown()
    {
        DefaultMode m = Mode();
        HeroUnit archer = Put(m, 3, true, 0, 0.69f);
        Put(m, 2, false, 1.5f, 0.69f);
        archer.updateTarget(1);
        // Over 400 blocks the 300-block cooldown allows the poison arrow, animationIndex 1, only
        // twice, while normal shots, animationIndex 0, fill the gaps.
        for (int b = 1; b <= 400; b++)
        {
            archer.doSkill(10, b); // poison arrow: every 300 blocks
            archer.move(b); // normal arrow: 60 blocks at attack speed 1.2, once no animation runs
        }
        List<SkillAction> casts = archer.HeroAction.aAction.OfType<SkillAction>().ToList();
        Assert.Equal(2, casts.Count(c => c.animationIndex == 1));
        Assert.Equal(8, casts.Count(c => c.animationIndex == 0)); // 31, 81, ..., 281, 336, 386
    }

    [Fact]
    public void ArmorCutsPhysicalDamageAndTheDeadLeaveTheField()
    {
        DefaultMode m = Mode();
        HeroUnit archer = Put(m, 3, true, 0, 0.69f);
        HeroUnit warrior = Put(m, 2, false, 1.5f, 0.69f);
        // From the warrior's 650 HP, 130 physical damage less armor 30 takes 100, and 100 magic
        // damage takes 100 in full, leaving 450.
        warrior.beAttack(archer, 0, 130, HeroUnit.DAMAGE_PHYSIC, new float[] { 0 }, 0, 1); // armor 30
        warrior.beAttack(archer, 0, 100, HeroUnit.DAMAGE_MAGIC, new float[] { 0 }, 0, 1);
        Assert.Equal(450, warrior.getPoint(PointIndex.HP));
        warrior.beAttack(archer, 0, 1000, HeroUnit.DAMAGE_MAGIC, new float[] { 0 }, 0, 1);
        Assert.Equal(0, warrior.getPoint(PointIndex.HP));
        // The dead unit goes on the next block: team2's entry (id -2) carries a removal summon
        // action with moveSpeed 0, and the unit leaves its team's list.
        IList<HeroAction> block = m.nextBattleState();
        Assert.Contains(block.First(h => h.id == -2).aAction.OfType<HeroSummonAction>(), s => !s.add && s.id == warrior.Id && s.ToString().EndsWith("moveSpeed=0"));
        Assert.DoesNotContain(warrior, m.getTeam(false).getaUnit());
    }

    [Fact]
    public void SplashHitsEveryEnemyNearTheTarget()
    {
        DefaultMode m = Mode();
        HeroUnit mage = Put(m, 4, true, 0, 0.69f);
        HeroUnit first = Put(m, 3, false, 2f, 0.69f);
        HeroUnit second = Put(m, 3, false, 2.5f, 0.69f);
        // This one is at the same x as first but at y = -1, outside the splash radius around the
        // target.
        HeroUnit outside = Put(m, 3, false, 2f, -1f);
        mage.updateTarget(1);
        for (int b = 1; b <= 31; b++)
        {
            // at attack speed 0.8 the cast of block 1 waits 15 / 0.8 blocks, then 10 / 0.8: it lands at 31
            Assert.Empty(first.HeroAction.aAction.OfType<BeAttackAction>());
            mage.move(b);
            mage.checkHeroOutputSkill(b);
        }
        // Firebolt hits every enemy within the attacker's radius for 100% of the mage's point 3 (50).
        BeAttackAction hit = first.HeroAction.aAction.OfType<BeAttackAction>().First();
        // The target loses 50 of its 320 HP, and the second archer in range loses the same.
        Assert.Equal(new[] { 50, 270 }, new[] { hit.looseHp, hit.currentHp });
        Assert.Equal(270, second.getPoint(PointIndex.HP));
        Assert.Empty(outside.HeroAction.aAction.OfType<BeAttackAction>());
    }

    [Fact]
    public void APriestRevivesAnAllyThatFellNearItOnce()
    {
        DefaultMode m = Mode();
        Put(m, 5, true, 0, 0.69f);
        Put(m, 5, true, 0.5f, 0.69f); // both priests cast at the same corpse
        HeroUnit warrior = Put(m, 2, true, 1, 0.69f);
        // The warrior kills itself at block 1 at x = 1, within reach of both priests.
        warrior.beAttack(warrior, 0, 10000, HeroUnit.DAMAGE_MAGIC, new float[] { 0 }, 0, 1);
        List<HeroSummonAction> back = new List<HeroSummonAction>();
        // Fifty blocks give both priests time to cast; only summon-type additions are counted.
        for (int b = 0; b < 50; b++) back.AddRange(Team1Actions(m).OfType<HeroSummonAction>().Where(s => s.add && s.addType == HeroSummonAction.SUMMON));
        HeroSummonAction r = Assert.Single(back);
        // Exactly one revival comes: a hero 2 with 650 HP at x = 1, where the corpse lay, so the
        // second priest's cast did not raise it again.
        Assert.Equal(new[] { 2, 650, 1 }, new[] { r.heroId, r.hp, (int)r.pos.x });
        HeroUnit revived = m.getTeam(true).getaUnit().Single(u => u.Id == r.id);
        Assert.Equal(650, revived.getPoint(PointIndex.HP));
        // The revived hero is a new unit with its own id, and the dead one stays out of the list.
        Assert.DoesNotContain(warrior, m.getTeam(true).getaUnit());
    }
}
