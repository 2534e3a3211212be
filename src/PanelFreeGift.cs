/*
 * Free-gift panel that lists one CellFreeGift row per mission and pays diamonds for completing
 * them. init builds the rows and the Facebook helper, and it must run before any row is clicked.
 * Row clicks come back through IClickCB, which starts either a Facebook app request or a Unity
 * rewarded video. The result callbacks add the reward to UserModel.diamon, save, and start the
 * mission cooldown in MiniModel.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;
using UnityEngine.UI;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class PanelFreeGift : ADownload
{

    public const int MISSION_INVITE = 1;
    public const int MISSION_VIDEO = 2;
    /// <summary>
    /// Rows are created in this order inside lGoup.
    /// </summary>
    private static readonly int[] MISSIONS = { MISSION_INVITE , MISSION_VIDEO };
    public GameObject lGoup; 
    private FBUtilities fbUtilities;
    public void init()
    {
        Object prefab = Util.createPrefab("Prefabs/Panel/CellFreeGift");
        foreach (int m in MISSIONS)
        {
            GameObject g = Instantiate(prefab) as GameObject;
            g.transform.SetParent(lGoup.transform);
            g.transform.localScale = Vector3.one;
            g.GetComponent<CellFreeGift>().fillData(m, IClickCB);
        }

        fbUtilities = new FBUtilities();
    }

    /// <summary>
    /// Each action starts only when its mission cooldown has run out; otherwise the click is
    /// ignored.
    /// </summary>
    private void IClickCB(System.Object data)
    {
        int id = (int)data;
        switch (id)
        {
            case MISSION_INVITE:
                if (MiniModel.Instance.missionInvite.getTime() <= 0)
                fbUtilities.DoAppRequestFB
                  (
                      "Come play this great game!",
                       null,
                       null,        // filters
                       null,      // excluded user ids (list of string)
                     50,           // max users
                       null,                     // data
                      "Kingdom Reborn",    // title
                      IInviteCB);

                break;
            case MISSION_VIDEO:
                if (MiniModel.Instance.missionVideo.getTime() <= 0)
                {
                    // A missing connection shows a long toast and stops before ad readiness is
                    // checked.
                    if (!Util.CheckForInternetConnection())
                    {
                        toastMsg("Your device is not connected! Connect to a network and try again!",ToastMsg.LONG_TIME);
                        break;
                    }
                    if (Advertisement.IsReady("rewardedVideo"))
                    {
                        var options = new ShowOptions { resultCallback = HandleShowResult };
                        Advertisement.Show("rewardedVideo", options);
                    }
                    else
                        toastMsg("Advertisement is not ready to be shown!",ToastMsg.LONG_TIME);
                }
                break;
        }
    }

    private void IInviteCB(IAppRequestResult result)
    {
        if (result.Cancelled)
        {
            toastMsg("Invite Cancelled", ToastMsg.NORMAL_TIME);
            return;
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            toastMsg("Invite Error " + result.Error, ToastMsg.NORMAL_TIME);
            return;
        }
        else
        {
            Debug.Log("IAppRequestResult: " + result.RawResult);
            // The raw JSON result of the request carries the chosen recipient ids as a
            // comma-separated "to" value.
            var dict = JSON.Parse(result.RawResult);
            string[] Ids = new string[] { };
            Ids = dict["to"].Value.Split(',');
            Debug.Log("string Ids: " + Ids.Length);

            // Stored invites are merged with the new ids without duplicates: stored "a,b" plus
            // sent "b,c" gives "a,b,c", so inviting someone again does not raise the count.
            string mInvited = MiniModel.Instance.missionInvite.Invited;
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(mInvited)) {
                list.AddRange(mInvited.Split(','));
            }
            for (int i = 0; i < Ids.Length; i++)
            {
                if (!list.Contains(Ids[i]))
                {
                    list.Add(Ids[i]);
                }
            }
            if (list.Count > 0)
            {
                MiniModel.Instance.missionInvite.Invited = string.Join(",", list.ToArray());
            }

            Debug.Log("Invited: "+ MiniModel.Instance.missionInvite.Invited);
            Debug.Log("Count Invited: " + MiniModel.Instance.missionInvite.countInvited);
            // Reaching the minimum pays the reward once, empties the invited list so progress
            // starts over, and starts the cooldown from now.
            if (MiniModel.Instance.missionInvite.countInvited >= MissionInvite.MIN_INVITE)
            {
                UserModel.diamon += MissionInvite.GOLD;
                UserModel.saveData();
                MiniModel.Instance.missionInvite.Invited = string.Empty;
                MiniModel.Instance.missionInvite.setTime(MissionInvite.COUNT_DOWN);
                MiniModel.Instance.missionInvite.lastTicks = UnbiasedTime.Instance.Now().Ticks;
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video pays out and starts the cooldown; a skipped or failed ad just
            // shows a toast.
            case ShowResult.Finished:
                UserModel.diamon += MissionVideo.GOLD;
                UserModel.saveData();
                MiniModel.Instance.missionVideo.setTime(MissionVideo.COUNT_DOWN);
                MiniModel.Instance.missionVideo.lastTicks = UnbiasedTime.Instance.Now().Ticks;
                break;
            case ShowResult.Skipped:
                toastMsg("The ad was skipped before reaching the end.",ToastMsg.NORMAL_TIME);
                break;
            case ShowResult.Failed:
                toastMsg("The ad failed to be shown.", ToastMsg.NORMAL_TIME);
                break;
        }
    }

    public void onClose()
    {
        Destroy(this.gameObject);
    }

    public void OnBeginDrag()
    {
        this.CancelDragIfFits();
    }
    /// <summary>
    /// Vertical scrolling is enabled only when the content is taller than the viewport, so a short
    /// list cannot be dragged.
    /// </summary>
    private void CancelDragIfFits()
    {
        var sr = this.lGoup.GetComponentInParent<ScrollRect>();

        if (sr.content.rect.height > sr.viewport.rect.height)
            sr.vertical = true;
        else
            sr.vertical = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
