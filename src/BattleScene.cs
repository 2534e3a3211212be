/*
 * Runs a local battle: a DefaultMode built from a fixed deck is stepped once per frame, and the
 * actions it returns drive pooled unit objects and the hand of card buttons. Unit prefabs are
 * preloaded into per-key pools by coroutines while a loading panel counts finished instances. The
 * selected hand slot is kept in currentUnit, which getCurrentUnit, requestUnit and resetUnit use
 * as an index into lstCard. Summoned units are kept in dictHero under their summon id, where later
 * actions for that id find them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using weldarel.api.pojo;
using weldarel.database;
using ggbattle.common;
using ggbattle.common.objects;
using ggbattle.dependence;
using weldarel.domain;
using weldarel.util;
using UnityEngine.UI;

public class BattleScene : ADownload
{
    private DefaultMode mode;

    public GameObject[] btnUnit;
    public GameObject areaDrag;
    /// <summary>
    /// Controllers of summoned units, keyed by summon id and filled by addHero.
    /// </summary>
    public Dictionary<int, UnitController> dictHero = new Dictionary<int, UnitController>();
    /// <summary>
    /// Pooled objects per prefab key. getObjPool reuses inactive entries and addObjPool adds hidden
    /// ones.
    /// </summary>
    public Dictionary<int, List<GameObject>> lstPool = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Index into lstCard of the selected hand slot, or -1 when none is selected.
    /// </summary>
    public int currentUnit=-1;

    public Text txtPoint;
    private string logBattle;

    private int pointMe;

    public LoadingBattle loadingBattle;

    private float timeGame = 180;
    
    /// <summary>
    /// Cards in hand order. The first btnUnit.Length entries are shown on the buttons.
    /// </summary>
    private List<int?> lstCard = new List<int?>();
    public bool endGame;

    void Start()
    {
        // Resources and the database are loaded first, because showCardBattle reads hero entities.
        Resource.loadResource();
        Database.loadDB();
        // Both sides play the same deck; the hand shows its first cards.
        List<int?> deck = new List<int?> { 2, 3, 4, 5, 2 };
        mode = new DefaultMode(deck, deck);
        lstCard.AddRange(deck);
        showCardBattle();
        preLoadResources();
    }

    public void preLoadResources()
    {
        // Key 1 adds 2 instances and keys 2 to 5 add 3 each, so totalRes ends at 2 + 4 × 3 = 14.
        // Each coroutine yields before instantiating anything, so totalRes is set before the first
        // instance is counted.
        int totalRes = 2;
        StartCoroutine(addObjPool(1, 2));
        for (int i = 2; i < 6; i++)
        {
            HeroEntity hero = Resource.getHeroEntity(i);
            StartCoroutine(addObjPool(i,3));
            totalRes += 3;
        }
        loadingBattle.totalRes = totalRes;
    }

    public GameObject getCurrentUnit()
    {
        // Needs a selection: currentUnit must be a valid lstCard index, not -1.
        return getObjPool( lstCard[currentUnit].Value);
    }

    public override void loadAssetComplete(string assetName, object mParam, Object asset)
    {
        base.loadAssetComplete(assetName, mParam, asset);
        // Each loaded loadingUnit asset is instantiated hidden and counted as one loaded resource.
        if (assetName.Equals("loadingUnit"))
        {
            GameObject go = Instantiate(asset) as GameObject;
            go.SetActive(false);
            loadingBattle.cntResLoaded++;
        }
        if (loadingBattle.cntResLoaded == loadingBattle.totalRes)
        {
            loadingBattle.gameObject.SetActive(false);
        }
    }

    public void addHero(bool team1, HeroSummonAction summon)
    {
        // Removals are handled in processBattle, which calls die on the registered controller
        // instead.
        if(!summon.add)
        {
            return;
        }
        GameObject go = getObjPool(summon.heroId);
        go.transform.position = new Vector3(summon.pos.x, summon.pos.y);
        go.SetActive(true);
        UnitController controller = go.GetComponentInChildren<UnitController>();
        // The controller is detached from the pooled object and lives at the scene root from here
        // on.
        controller.transform.SetParent(null);
        controller.initData(summon);
        // Dictionary.Add throws if a controller is already registered under this summon id.
        dictHero.Add(summon.id, controller);
    }

    public void requestUnit(float x, float y)
    {
        mode.requestGenUnit(true, lstCard[currentUnit].Value, x, y);
    }

    /// <summary>
    /// A release on areaDrag (shown only while a card is selected) plays the card there.
    /// </summary>
    public void dropUnit(UnityEngine.EventSystems.BaseEventData data)
    {
        Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        requestUnit(p.x, p.y);
        resetUnit();
    }

    
    public void processBattle()
    {
        // This runs once per frame while the battle lasts, so timeGame drops by one block length
        // per frame.
        timeGame -= BattleConfig.blockInSecond;
        // The text shows the mana from the previous step, because this step's mana update is
        // applied below.
        txtPoint.text = "" + pointMe;
        
        List<HeroAction> lstActions = (List<HeroAction>)mode.nextBattleState();
        List<int> lstHeroDie = new List<int>();
        lstHeroDie.Add(2);
        
        
        for(int i = 0; i< lstActions.Count; i++)
        {
            HeroAction ha = lstActions[i];
            int heroId = ha.id;
            bool ownSide = true;
            // Only the id -2 marks an action list as the other side. Every other id counts as own
            // side.
            if (heroId == -2)
            {
                ownSide = false;
            }
            for (int j = 0; j < ha.aAction.Count; j++)
            {                
                AAction action = ha.aAction[j];                
                switch(action.actionId)
                {
                    case AAction.DEPLOY_CARD:
                    {
                        if(!ownSide) break; // the other side's cards are not in this hand
                        DeployCardAction deployCardAction = (DeployCardAction)action;
                        // List.Remove takes the first matching card and the next card goes to the
                        // end. For example, hand 2, 3, 4, 5, 2 with 2 played and 3 next becomes 3,
                        // 4, 5, 2, 3.
                        lstCard.Remove(deployCardAction.unitId);
                        lstCard.Add(deployCardAction.nextUnitId);
                        showCardBattle();
                    }
                    break;
                    
                    case AAction.UPDATE_TEAM_MANA:
                    {   
                        if(ownSide)
                        {
                            pointMe = ((UpdateTeamMana)action).mana;
                            
                        }
                    }
                    break;
                    
                    case AAction.SUMMON:
                    {                        
                        
                        HeroSummonAction hsa = (HeroSummonAction)action;
                        if(hsa.add)
                        {
                            addHero(ownSide, hsa);
                        } else
                        {                            
                            // The summon id must already be registered by an earlier add, or the
                            // dictionary indexer throws.
                            dictHero[hsa.id].die();
                        }
                        break;
                    }
                    case AAction.MOVE:
                    {                        
                        MoveAction ma = (MoveAction)action;
                        // Here and in the cases below, the list id must be a key of dictHero, or
                        // the indexer throws.
                        dictHero[heroId].moveTo(ma);
                        break;
                    }
                    case AAction.BE_ATTACK:
                    {                        
                        BeAttackAction baa = (BeAttackAction)action;
                        dictHero[heroId].hit(baa);
                        break;
                    }
                    case AAction.SKILL:
                    {                        
                        SkillAction sa = (SkillAction)action;
                        dictHero[heroId].doAction(sa);
                        break;
                    }
                    case AAction.BE_BUFF_POINT:
                    {                        
                        BuffPointAction bp = (BuffPointAction)action;
                        dictHero[heroId].buffPoint(bp);
                        break;
                    }
                    case AAction.ADD_SKILL_EFFECT:
                    {                        
                        AddSkillPrefabAction asia = (AddSkillPrefabAction)action;
                        dictHero[heroId].addSkill(asia);
                        break;
                    }
                    
                    case AAction.UPDATE_SKILL:
                    {                        
                        UpdateSkillAction usa = (UpdateSkillAction)action;
                        break;
                    }                    
                    case AAction.BE_EFFECT:
                    {                        
                        BeSpecialEffect sp = (BeSpecialEffect)action;
                        break;
                    }   
                }
                
            }
            
        }
        logBattle+="\n";
        
        
    }


    public void showCardBattle()
    {
        // Needs lstCard to hold at least btnUnit.Length cards. Each button shows the first entry
        // of its hero's point array and the hero icon.
        for (int i = 0; i < btnUnit.Length; i++)
        {
            HeroEntity hero = Resource.getHeroEntity(lstCard[i].Value);
            btnUnit[i].GetComponentInChildren<Text>().text = "" + hero.point[0];
            btnUnit[i].GetComponent<Image>().sprite = Util.createSpriteIconHero(lstCard[i].Value);
        }
    }
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
    }

    public bool canDropUnit()
    {
         
        return true;
    }

    public void selectUnit(int slotId)
    {
        // The previous selection is cleared first, so only one button is raised at a time.
        resetUnit();
        areaDrag.SetActive(true);
        currentUnit = slotId;
        RectTransform trans = btnUnit[currentUnit].GetComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x, 30);
    }

    public void resetUnit()
    {
        
        // The guard keeps -1 from being used as a button index.
        if(currentUnit != -1)
        {
            
            RectTransform trans = btnUnit[currentUnit].GetComponent<RectTransform>();
            trans.anchoredPosition = new Vector2(trans.anchoredPosition.x, 0);
        }

        currentUnit = -1;
        areaDrag.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (!endGame && mode!=null)
        {
            // Steps the battle each frame until the mode reports the end. endGame then stops all
            // further steps.
            if (!mode.endbattle())
            {
                processBattle();
            }
            else
            {
                Debug.Log("mode.blockEnd=" + mode.blockEnd);
                endGame = true;

            }
        }
    }
    
    public GameObject getObjPool(int key)
    {
        GameObject go = null;
        string prefabPath = getPrefabName(key);
        List<GameObject> lstPoolTmp = null;
        if (!lstPool.ContainsKey(key))
        {
            lstPoolTmp = new List<GameObject>();
            lstPool.Add(key, lstPoolTmp);
        }
        else
        {
            lstPoolTmp = lstPool[key];
        }        
        
        for(int i = 0; i< lstPoolTmp.Count; i++)
        {
            // The first inactive pooled object is reactivated and returned.
            if(!lstPoolTmp[i].activeSelf)
            {
                lstPoolTmp[i].SetActive(true);
                return lstPoolTmp[i];
            }
        }
        // With none free, the prefab is loaded and a new object is added to the pool, left active.
        // For example, three pooled objects all in use give a fourth.
        if (go == null)
        {
            Object asset = Resources.Load(prefabPath);
            go = Instantiate(asset) as GameObject;
            go.transform.localScale = Vector3.one;
            lstPoolTmp.Add(go);
        }

        return go;
    }

    public string getPrefabName(int key)
    {
        string prefabPath = string.Empty;
        // Keys below 1000 name unit prefabs, so 3 gives Prefabs/Unit/Unit3. Larger keys minus 1000
        // are looked up in Database.dictPrefabID, so 1005 uses entry 5. A missing entry leaves the
        // path empty.
        if (key < 1000)
        {
            prefabPath = "Prefabs/Unit/Unit" + key;

        }
        else
        {
            key -= 1000;
            if (Database.dictPrefabID.ContainsKey(key))
            {
                prefabPath = "Prefabs/BattleScene/Skill/" + Database.dictPrefabID[key];
            }
        }
        return prefabPath;
    }

    public IEnumerator addObjPool(int key, int count)
    {
        yield return new WaitForSeconds(Time.deltaTime);
        List<GameObject> lstPoolTmp = null;
        string prefabPath = getPrefabName(key);

        if (!lstPool.ContainsKey(key))
        {
            lstPoolTmp = new List<GameObject>();
            lstPool.Add(key, lstPoolTmp);
        }
        else
        {
            lstPoolTmp = lstPool[key];
        }

        // The prefab is loaded once, then count hidden copies are added, and each is counted on
        // the loading panel.
        Object asset = Resources.Load(prefabPath);
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(asset) as GameObject;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            lstPoolTmp.Add(go);
            loadingBattle.cntResLoaded++;
        }
        if (loadingBattle.cntResLoaded == loadingBattle.totalRes)
        {
            loadingBattle.gameObject.SetActive(false);
        }
    }
}
