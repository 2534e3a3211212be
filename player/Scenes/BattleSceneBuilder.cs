// Builds the BattleScene scene and registers the prefabs it loads.
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using weldarel.database;
using static UiParts;

public static class BattleSceneBuilder
{
    public static void Register()
    {
        Application.RegisterScene("BattleScene", Build);
    }

    static void Build()
    {
        // The lane battle loads prefabs under the siege battle's paths, so it registers its own here.
        for (int heroId = 1; heroId <= 5; heroId++)
        {
            string name = "Unit" + heroId;
            Resources.RegisterPrefab("Prefabs/Unit/" + name, () => Unit(name));
        }
        Resources.RegisterPrefab("Prefabs/BattleScene/HealthBar", () => UnitPrefabs.healthBar("HealthBar"));
        Database.loadDB();
        foreach (string skill in Database.dictPrefabID.Values)
        {
            string name = skill;
            Resources.RegisterPrefab("Prefabs/BattleScene/Skill/" + name, () =>
            {
                // A standing effect's clip (its default state, played as hash 0) ends by hiding it for the
                // pool; a Range shot is hidden by GGMoving when it lands.
                GameObject go = new GameObject(name);
                if (name.StartsWith("Range")) return go;
                go.AddComponent<Animator>().AddClip("#0", 0.5f, "done");
                go.AddComponent<GGAnimation>();
                return go;
            });
        }

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 3.2f;
        cam.transform.position = new Vector3(0, 0, -10);

        Transform canvas = NewCanvas("Canvas", 0);
        Ui("Panel", NewCanvas("CanvasPopup", 0), 0, 0, 0, 0, true);

        BattleScene scene = new GameObject("Script").AddComponent<BattleScene>();
        scene.btnUnit = new GameObject[4];
        for (int i = 0; i < scene.btnUnit.Length; i++)
        {
            int slot = i;
            // A chosen card is raised from the bottom edge (BattleScene sets its y).
            GameObject card = Button("Card" + i, canvas, null, -240 + 160 * i, 0, 140, 90, () => scene.selectUnit(slot));
            RectTransform rt = (RectTransform)card.transform;
            rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0);
            Label("Cost", card.transform, "", 0, 0, 140, 90);
            scene.btnUnit[i] = card;
        }
        scene.txtPoint = Label("TxtPoint", canvas, "", -488, 280, 120, 50);
        // The field above the cards: a release there plays the selected card.
        scene.areaDrag = Ui("AreaDrag", canvas, 0, 50, 0, -100, true);
        EventTrigger.Entry drop = new EventTrigger.Entry();
        drop.eventID = EventTriggerType.PointerUp;
        drop.callback.AddListener(scene.dropUnit);
        scene.areaDrag.AddComponent<EventTrigger>().triggers.Add(drop);
        scene.areaDrag.SetActive(false);

        GameObject loading = Ui("LoadingBattle", canvas, 0, 0, 0, 0, true);
        scene.loadingBattle = loading.AddComponent<LoadingBattle>();
        scene.loadingBattle.txtPercent = Label("TxtPercent", loading.transform, "", 0, 0, 200, 50);
        scene.loadingBattle.imgPercent = Ui("ImgPercent", loading.transform, 0, -50, 400, 20).AddComponent<Image>();
        scene.loadingBattle.imgPercent.raycastTarget = false;
    }

    // A pooled root holding the hero, which BattleScene detaches when it is summoned.
    static GameObject Unit(string name)
    {
        GameObject root = new GameObject(name);
        GameObject hero = UnitPrefabs.part(root.transform, "Hero", Vector3.zero);
        UnitPrefabs.part(hero.transform, "Body", Vector3.zero).AddComponent<PolygonCollider2D>();
        UnitPrefabs.part(hero.transform, "RangeAtk", Vector3.zero).AddComponent<PolygonCollider2D>();
        UnitPrefabs.part(hero.transform, "PosHPBar", new Vector3(0, 0.9f, 0));
        UnitPrefabs.part(hero.transform, "Range", new Vector3(0.3f, 0.5f, 0));
        GameObject anim = UnitPrefabs.part(hero.transform, "Anim", Vector3.zero);
        HeroAnimController controller = anim.AddComponent<HeroAnimController>();
        controller.skeletonAnim = anim.AddComponent<SkeletonAnimation>();
        controller.meshRender = anim.AddComponent<MeshRenderer>();
        hero.AddComponent<UnitController>();
        return root;
    }
}
