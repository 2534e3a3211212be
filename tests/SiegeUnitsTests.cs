using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class SiegeUnitsTests
{
    readonly ITestOutputHelper o;
    public SiegeUnitsTests(ITestOutputHelper o) { this.o = o; }

    static BattleGame Load(int level, params int[] ids)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelMap", 30);
        UserModel.currentLevel = level;
        UserModel.lstUnit.Clear();
        SceneBuilders.RegisterAll();
        Application.LoadLevel("TestScene");
        EngineLoop.Run(0.5f);
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        EngineLoop.Click("btnTroop");
        foreach (UnitSelect item in game.contentUnit.GetComponentsInChildren<UnitSelect>())
            if (ids.Contains(item.unit.id)) item.unitSelect();
        EngineLoop.Click("btnAttack");
        return game;
    }

    void Dump(BattleGame game)
    {
        foreach (Unit u in game.lstUnit1.Concat(game.lstUnit2))
            o.WriteLine($"{u.id} {u.UnitName} t1={u.team1} hp={u.health}/{u.maxHp} pos={u.transform.position} fr={u.freeze} inv={u.invisible}");
        o.WriteLine($"points {game.pointMe} actions {game.lstAction.Count} errs {EngineLoop.Errors.Count}");
    }

    [Fact]
    public void Scratch()
    {
        BattleGame game = Load(10, 2, 11, 10, 33, 13);
        game.pointMe = 200;
        EngineLoop.Step();
        o.WriteLine(string.Join(",", UserModel.lstUnit));
        Dump(game);
        for (int k = 0; k < UserModel.lstUnit.Count; k++) { EngineLoop.Click("Slot" + k); EngineLoop.Step(); EngineLoop.Pointer("tap", 300 + 100 * k, 130); EngineLoop.Pointer("tap", 350 + 100 * k, 130); }
        for (int i = 0; i < 20; i++) { EngineLoop.Run(3f); o.WriteLine("t=" + (i * 3 + 3)); Dump(game); }
        foreach (var e in EngineLoop.Errors.Take(3)) o.WriteLine(e.ToString());
    }
}
