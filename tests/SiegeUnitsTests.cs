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
        BattleGame game = Load(1, 2);
        EngineLoop.Step();
        GameObject wall = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Object/Object3"));
        wall.transform.position = new Vector3(-2.5f, -0.6f);
        wall.transform.localScale = new Vector3(4, 1, 1);
        wall.GetComponent<ObjectBlock>().createColider();
        Unit u = game.initPlayer(true, 2, new Vector3(-2.5f, -2f), 1);
        int bad = 0;
        for (int i = 0; i < 300; i++) { EngineLoop.Step(); if (!game.gridMap.NodeFromWorldPoint(u.transform.position).walkable) bad++; if (i % 15 == 0) o.WriteLine(u.transform.position + " " + game.lstUnit2[0].health); }
        o.WriteLine("bad " + bad);
    }
}
