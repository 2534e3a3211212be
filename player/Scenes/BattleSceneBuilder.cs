// Builds the BattleScene scene and registers the prefabs it loads.
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using weldarel.database;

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
        Resources.RegisterPrefab("Prefabs/BattleScene/HealthBar", HealthBar);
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

        Transform canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
        Transform popup = new GameObject("CanvasPopup", typeof(RectTransform), typeof(Canvas)).transform;
        Ui("Panel", popup, new Vector2(0, 0), new Vector2(1, 1), Vector2.zero, Vector2.zero);

        BattleScene scene = new GameObject("Script").AddComponent<BattleScene>();
        scene.btnUnit = new GameObject[4];
        for (int i = 0; i < scene.btnUnit.Length; i++)
        {
            int slot = i;
            GameObject card = Ui("Card" + i, canvas, new Vector2(0.5f, 0), new Vector2(0.5f, 0), new Vector2(-240 + 160 * i, 0), new Vector2(140, 90));
            ((RectTransform)card.transform).pivot = new Vector2(0.5f, 0);
            card.AddComponent<Image>();
            card.AddComponent<Button>().onClick.AddListener(() => scene.selectUnit(slot));
            Ui("Cost", card.transform, Vector2.zero, Vector2.one, Vector2.zero, Vector2.zero).AddComponent<Text>();
            scene.btnUnit[i] = card;
        }
        scene.txtPoint = Ui("TxtPoint", canvas, new Vector2(0, 1), new Vector2(0, 1), new Vector2(80, -40), new Vector2(120, 50)).AddComponent<Text>();
        // The field above the cards: a release there plays the selected card.
        scene.areaDrag = Ui("AreaDrag", canvas, Vector2.zero, Vector2.one, new Vector2(0, 50), new Vector2(0, -100));
        EventTrigger.Entry drop = new EventTrigger.Entry();
        drop.eventID = EventTriggerType.PointerUp;
        drop.callback.AddListener(scene.dropUnit);
        scene.areaDrag.AddComponent<EventTrigger>().triggers.Add(drop);
        scene.areaDrag.SetActive(false);

        GameObject loading = Ui("LoadingBattle", canvas, Vector2.zero, Vector2.one, Vector2.zero, Vector2.zero);
        scene.loadingBattle = loading.AddComponent<LoadingBattle>();
        scene.loadingBattle.txtPercent = Ui("TxtPercent", loading.transform, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(200, 50)).AddComponent<Text>();
        scene.loadingBattle.imgPercent = Ui("ImgPercent", loading.transform, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0, -50), new Vector2(400, 20)).AddComponent<Image>();
        scene.loadingBattle.txtPercent.raycastTarget = scene.loadingBattle.imgPercent.raycastTarget = false;
    }

    static GameObject Ui(string name, Transform parent, Vector2 anchorMin, Vector2 anchorMax, Vector2 pos, Vector2 size)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        RectTransform rt = (RectTransform)go.transform;
        rt.SetParent(parent, false);
        rt.anchorMin = anchorMin;
        rt.anchorMax = anchorMax;
        rt.anchoredPosition = pos;
        rt.sizeDelta = size;
        return go;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    // A pooled root holding the hero, which BattleScene detaches when it is summoned.
    static GameObject Unit(string name)
    {
        GameObject root = new GameObject(name);
        GameObject hero = Child(root, "Hero", Vector3.zero);
        Child(hero, "Body", Vector3.zero).AddComponent<PolygonCollider2D>();
        Child(hero, "RangeAtk", Vector3.zero).AddComponent<PolygonCollider2D>();
        Child(hero, "PosHPBar", new Vector3(0, 0.9f, 0));
        Child(hero, "Range", new Vector3(0.3f, 0.5f, 0));
        GameObject anim = Child(hero, "Anim", Vector3.zero);
        HeroAnimController controller = anim.AddComponent<HeroAnimController>();
        controller.skeletonAnim = anim.AddComponent<SkeletonAnimation>();
        controller.meshRender = anim.AddComponent<MeshRenderer>();
        hero.AddComponent<UnitController>();
        return root;
    }

    static GameObject HealthBar()
    {
        GameObject bar = new GameObject("HealthBar", typeof(RectTransform));
        bar.AddComponent<HealthBar>().processHpUI = Child(bar, "Process", Vector3.zero).AddComponent<SpriteRenderer>();
        return bar;
    }
}
