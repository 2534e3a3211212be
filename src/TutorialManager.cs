/*
 * Static helpers that place tutorial prefabs on a scene's popup canvas or in the scene itself,
 * based on UserModel's current level or map level. Most of them mark a PlayerPrefs key before
 * showing, so each prompt appears only once per installation. deployError avoids duplicates by
 * looking for an existing object by name, and attack has no guard, so it shows its prefabs on
 * every call at levels 1 to 5.
 */
using UnityEngine;

public class TutorialManager
{

    public static void showTutorialUI(ADownload aScene)
    {
        // Scans from index 1, so entry 0 is never checked. For example, with arrLevelRequire {0,
        // 3, 6} and levelMap 6, the key "NotiUpgrade6" is checked.
        for (int i = 1; i < UserModel.arrLevelRequire.Length; i++)
        {
            if (UserModel.arrLevelRequire[i] == UserModel.levelMap)
            {
                if (PlayerPrefs.GetInt("NotiUpgrade" + UserModel.arrLevelRequire[i], 0) == 0)
                {
                    // The flag is saved before the popup is added, so the prompt counts as seen
                    // even if the player closes it at once.
                    PlayerPrefs.SetInt("NotiUpgrade" + UserModel.arrLevelRequire[i], 1);
                    aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/TutUpgrade");
                    // Stops after the first popup shown. A matching entry whose flag is already
                    // set lets the scan go on.
                    break;
                }
            }
        }
    }

    public static void showTutorialFirst(ADownload aScene)
    {
        if (UserModel.currentLevel == 1)
        {
            if (PlayerPrefs.GetInt("Tut1", 0) == 0)
            {
                PlayerPrefs.SetInt("Tut1", 1);
                aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1");
            }
        }
        else if (UserModel.currentLevel == 5)
        {
            if (PlayerPrefs.GetInt("Tut5", 0) == 0)
            {
                PlayerPrefs.SetInt("Tut5", 1);
                aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut5");
            }
        }
    }

    public static void showTroop(ADownload aScene)
    {
        if (UserModel.currentLevel == 1)
        {
            if (PlayerPrefs.GetInt("Tut1_1", 0) == 0)
            {
                PlayerPrefs.SetInt("Tut1_1", 1);
                aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_1");
            }
        }
    }

    public static void viewEnemy(ADownload aScene)
    {
        if (UserModel.currentLevel == 5)
        {
            if (PlayerPrefs.GetInt("Tut5_1", 0) == 0)
            {
                PlayerPrefs.SetInt("Tut5_1", 1);
                aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut5_1");
            }
        }
    }

    public static void choseTroop(ADownload aScene)
    {
        if (UserModel.currentLevel == 1)
        {
            if (PlayerPrefs.GetInt("Tut1_2", 0) == 0)
            {
                PlayerPrefs.SetInt("Tut1_2", 1);
                aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_2");
            }
        }
    }

    public static void deployError(ADownload aScene)
    {
        // Adds the popup only if no object named "Tut1_3(Clone)" is already in the scene, so
        // repeated errors do not stack copies. At level 1 the hand pointer is guarded the same
        // way.
        if (GameObject.Find("Tut1_3(Clone)") == null)
        {
            aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_3");
        }
        if (UserModel.currentLevel == 1)
        {
            if (GameObject.Find("TutorialHand(Clone)") == null)
            {
                aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand", null);
            }
        }
    }

    public static void attack(ADownload aScene)
    {
        if (UserModel.currentLevel == 1)
        {
            aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_3");
            aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand", null);
        }
        else if (UserModel.currentLevel == 2)
        {
            aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut2");
            aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand1", null);
        }
        else if (UserModel.currentLevel == 3)
        {
            aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut3");
        }
        else if (UserModel.currentLevel == 4)
        {
            aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut4");
        }
        else if (UserModel.currentLevel == 5)
        {
            // At level 5 only the hand pointer is shown, with no popup.
            aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand2", null);
        }
    }

}
