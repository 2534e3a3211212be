/*
 * Builds the level-select screen. Awake loads the saved UserModel data before Start reads it.
 * Start may show the rate panel, the tutorial and an unlock notice. It then fills the unit strip,
 * showing unlocked units first and locked ones after them. Next it reveals the level nodes up to
 * the current band and scrolls the map so the first uncleared level sits near the middle of the
 * canvas. Finally it starts the social login. reset wipes all saved progress and reloads the
 * scene, and Escape quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
using System.Security.Cryptography;
using System.Collections.Generic;

public class LevelScene : ADownload
{

    public GameObject[] lstLevel;
    public RectTransform content;
    public RectTransform contentUnit;
    public GameObject contentUpgrade;
    public GameObject popupSetting;

    public GameObject btnUpgrade;
    public GameObject btnMoregame;
    public GameObject btnFreeGift;

    void Awake()
    {
        // Must run before Start, because Start reads levelMap, the unit list and the level states
        // from UserModel.
        UserModel.loadData();
        btnUpgrade.SetActive(true);
        btnMoregame.SetActive(true);
        
    }

    public void moreGame()
    {
    
       
        // Both this button and showFreeGift make the same call.
        UnbiasedTime.Instance.StartAndroid();
    }
    public void showSetting()
    {
        popupSetting.SetActive(true);
    }
    public void showUpgrade()
    {
        contentUpgrade.SetActive(true);
    }

    public void showFreeGift() {
        
        UnbiasedTime.Instance.StartAndroid();
    }

    void Start()
    {
        // The rate panel is stretched to fill CanvasPopupPanel by setting both offsets to zero.
        if (UserModel.getCountToRate() >= 25) {
       
            
            var prefab = Util.createPrefab("Prefabs/Panel/PanelRate");
            
            GameObject tmp = (GameObject)Instantiate(prefab);
            
            tmp.transform.SetParent(Util.CanvasPopupPanel);
            tmp.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            tmp.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            tmp.transform.localPosition = Vector3.zero;
            tmp.transform.localScale = Vector3.one;
        }

        TutorialManager.showTutorialUI(this);

        // A value of -1 means no newly unlocked unit is waiting to be announced.
        if (UserModel.newUnit != -1) {
           
            addPrefabToCanvasPopup("Images/Icon/Unlock");

        }

        // Holds the indices of locked units so they can be added after all unlocked ones, which
        // keeps locked units at the end of the strip.
        List<int> lockedUnits = new List<int>();
        for (int i = 0; i < UserModel.lstUnitData.Count; i++)
        {
            UnlockType unlock = UserModel.lstUnitData[i].unlock;
            if (unlock.mType == UnlockType.TYPE.LEVEL)
            {
                int levelUnlock = unlock.data;
                // A unit is locked when the level it needs is above levelMap. Otherwise it is
                // created at once.
                if (levelUnlock > UserModel.levelMap)
                {
                    lockedUnits.Add(i);

                    
                }
                else
                {
                    var prefab = Resources.Load("Prefabs/LevelScene/UnitItem");
                    GameObject tmp = (GameObject)Instantiate(prefab);
                    tmp.transform.parent = contentUnit.transform;
                    tmp.transform.localScale = Vector3.one;
                    tmp.GetComponent<UnitSelect>().init(UserModel.lstUnitData[i]);
                    tmp.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

                }

                //INIT UNLOCK BY LEVEL

            }
            else if (unlock.mType == UnlockType.TYPE.DIAMON)
            {
                //INIT UNLOCK BY DIAMOM
                if (!UserModel.isUnlock(UserModel.lstUnitData[i].id))
                {
                    lockedUnits.Add(i);
                    
                }
                else
                {

                    var prefab = Resources.Load("Prefabs/LevelScene/UnitItem");
                    GameObject tmp = (GameObject)Instantiate(prefab);
                    tmp.transform.parent = contentUnit.transform;
                    tmp.transform.localScale = Vector3.one;
                    tmp.GetComponent<UnitSelect>().init(UserModel.lstUnitData[i]);
                    tmp.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

                }
            }
        }
       
        for (int i = 0; i < lockedUnits.Count; i++)
        {
            
            var prefab = Resources.Load("Prefabs/LevelScene/UnitItem");
            GameObject tmp = (GameObject)Instantiate(prefab);
            tmp.transform.parent = contentUnit.transform;
            tmp.transform.localScale = Vector3.one;
            tmp.GetComponent<UnitSelect>().init(UserModel.lstUnitData[lockedUnits[i]]);
            tmp.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        }
        float x = 0;
        float y = 0;
        // Caps how many level nodes are touched at 61, whatever count works out to.
        int stop = 61;
        // Rounds levelMap down to a multiple of ten and adds one more band of ten. For example,
        // levelMap 23 reveals 10 + 20 = 30 levels, and levelMap 0 reveals 10.
        int count = 10 + (UserModel.levelMap / 10) * 10;
        bool currentAssign = false;
        int currentPage =count / 10;
        Rect rectCanvas = GameObject.Find("Canvas").GetComponent<RectTransform>().rect;
        // The fixed size of the scrollable map, used to keep the scroll offset within the map's
        // edges.
        Rect rectContent = new Rect(0,0, 2272, 1280);
        for (int i = 0; i < count; i++)
        {
            if (i >= stop)
            {
                break;
            }
            int stateLevel = UserModel.getLevel(i + 1);
            // content must have children named Level1, Level2 and so on up to count. If one is
            // missing, FindChild returns null and .gameObject throws.
            GameObject item = content.FindChild("Level" + (i + 1)).gameObject;
            if (stateLevel == 1)
            {
                
                item.SetActive(true);
                item.GetComponentInChildren<LevelItem>().level = i + 1;
                item.GetComponentInChildren<LevelItem>().icon.sprite = Util.createSprite("Images/LevelScene/clear");
            }
            else
            {


                item.SetActive(true);
                item.GetComponentInChildren<LevelItem>().level = i + 1;
                // Only the first uncleared level becomes the current one, gets centred, and is
                // scaled to 1.2. Later uncleared levels have their arrow hidden.
                if (!currentAssign)
                {
                    currentAssign = true;
                    // Centres the node by moving the content by half the canvas, less the node's
                    // position. For example, on a canvas 1136 wide, a node at x 1500 gives -1500 +
                    // 568 = -932.
                    x = -Mathf.Abs( item.GetComponent<RectTransform>().anchoredPosition.x) + rectCanvas.width / 2;
                    y = -Mathf.Abs(item.GetComponent<RectTransform>().anchoredPosition.y) + rectCanvas.height / 2;
                   
                    
                    // Clamps the offset so the map never scrolls past its edges. With a canvas
                    // width of 1136, x stays between -1136 and 0.
                    x = Mathf.Clamp(x, -(rectContent.width - rectCanvas.width), 0);
                    y = Mathf.Clamp(y, -(rectContent.height - rectCanvas.height), 0);
                    

                    item.GetComponentInChildren<LevelItem>().icon.sprite = Util.createSprite("Images/LevelScene/current");
                    // The guide arrow appears only when the current level is 1 or 2.
                    if (item.GetComponentInChildren<LevelItem>().level == 1 || item.GetComponentInChildren<LevelItem>().level == 2)
                    {
                        item.GetComponentInChildren<LevelItem>().arrow.SetActive(true);
                    }
                    item.transform.localScale = new Vector3(1.2f, 1.2f,1.2f);
                }
                else
                {
                    item.GetComponentInChildren<LevelItem>().arrow.SetActive(false);
                }

            }
            //init level select
            
        }
        // If every revealed level is cleared, no node is current and the map stays at 0,0.
        content.anchoredPosition = new Vector2(x,y);
        List<int> countUnit = new List<int>();
        countUnit.Add(2);
        if (PlayerPrefs.GetInt("Level1", 0) == 1)
        {
            countUnit.Add(3);
        }
        if (PlayerPrefs.GetInt("Level4", 0) == 1)
        {
            countUnit.Add(11);
        }
        if (PlayerPrefs.GetInt("Level6", 0) == 1)
        {
            countUnit.Add(9);
        }
        if (PlayerPrefs.GetInt("Level8", 0) == 1)
        {
            countUnit.Add(6);
        }
        if (PlayerPrefs.GetInt("Level10", 0) == 1)
        {
            countUnit.Add(12);
        }
        if (PlayerPrefs.GetInt("Level11", 0) == 1)
        {
            countUnit.Add(10);
        }
        if (PlayerPrefs.GetInt("Level13", 0) == 1)
        {
            countUnit.Add(13);
        }
        if (PlayerPrefs.GetInt("Level14", 0) == 1)
        {
            countUnit.Add(14);
        }
        if (PlayerPrefs.GetInt("Level15", 0) == 1)
        {
            countUnit.Add(24);
        }
        if (PlayerPrefs.GetInt("Level16", 0) == 1)
        {
            countUnit.Add(20);
        }
        if (PlayerPrefs.GetInt("Level17", 0) == 1)
        {
            countUnit.Add(21);
        }
        if (PlayerPrefs.GetInt("Level18", 0) == 1)
        {
            countUnit.Add(22);
        }
        
        GGSocial.loginUser(this);
        
    }


    public void buyItem() { 
    
    }

    public void reset()
    {
        // The in-memory unit list is cleared too, because deleting PlayerPrefs does not touch data
        // that is already loaded.
        UserModel.lstUnit.Clear();
        PlayerPrefs.DeleteAll();
        // Stamina is written back at its maximum right after the wipe, so the reloaded scene does
        // not start with none.
        PlayerPrefs.SetInt("Stamina", UserModel.MAX_STAMINA);
        Application.LoadLevel("LevelScene");
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
