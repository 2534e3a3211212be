/*
 * One row of the free-gift panel for a single mission id. fillData sets the icon, title and click
 * callback. Update redraws the row every frame through showTime, which also advances the mission
 * cooldown held in MiniModel. While a cooldown remains, the action button is hidden and a "come
 * back after" countdown is shown. Once the cooldown reaches zero, the button returns together with
 * the reward text.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
using weldarel.model;
using System;

public class CellFreeGift : MonoBehaviour
{

    public delegate void CallBack(System.Object data);

    public int id;
    public Sprite[] sprIcon;
    public Text txtName, txtTime, txtBtn;
    public Image imgIcon;
    private CallBack mClickCB;
    // Use this for initialization
    public void fillData(int id,CallBack clickCB)
    {
        this.id = id;
        // The mission id indexes sprIcon directly, so the array needs at least id + 1 entries,
        // which is 3 for the video mission.
        imgIcon.sprite = sprIcon[id];
        switch (id)
        {
            case PanelFreeGift.MISSION_INVITE:
                txtName.text = "Invite " + MissionInvite.MIN_INVITE + " friends";// invitefriends
                break;
            case PanelFreeGift.MISSION_VIDEO:
                txtName.text = "Watch video";
                break;
        }
        this.mClickCB = clickCB;
        showTime(id);

    }
    public void onClick()
    {
        if (mClickCB != null)
        {
            // The id is boxed into the callback argument, and the receiver unboxes it as an int.
            mClickCB(this.id);
        }
    }

    private void showTime(int id)
    {
        switch (id)
        {
            case PanelFreeGift.MISSION_INVITE:
                if (MiniModel.Instance.missionInvite.getTime() > 0)
                {
                    txtBtn.transform.parent.gameObject.SetActive(false);
                    // Time elapsed since lastTicks is subtracted from the cooldown and lastTicks
                    // moves to now, so each elapsed span is counted once even though this runs
                    // every frame.
                    long timePass = Util.calculatingTimePass(new DateTime(MiniModel.Instance.missionInvite.lastTicks));
                    if (timePass > 0)
                    {
                        MiniModel.Instance.missionInvite.minusTime(timePass);
                        MiniModel.Instance.missionInvite.lastTicks = UnbiasedTime.Instance.Now().Ticks;
                    }
                    txtTime.text = Util.StringColor("Come back after ", "#4f3d2a") + Util.StringColor(Util.calculatingTimeDisplay(MiniModel.Instance.missionInvite.getTime(), "hh/mm", "h", "m", "s"), "#a3262e") + Util.StringColor(" to do this task again", "#4f3d2a");
                }
                else
                {
                    // With the cooldown over, the button shows invite progress as the invited
                    // count over the required minimum.
                    txtBtn.text = MiniModel.Instance.missionInvite.countInvited + "/" + MissionInvite.MIN_INVITE;
                    txtBtn.transform.parent.gameObject.SetActive(true);
                    txtTime.text = Util.StringColor("You will get ", "#4f3d2a") + Util.StringColor(MissionInvite.GOLD.ToString() + " gold ", "yellow") + Util.StringColor("as a gift", "#4f3d2a");
                }
                break;
            case PanelFreeGift.MISSION_VIDEO:
                if (MiniModel.Instance.missionVideo.getTime() > 0)
                {
                    txtBtn.transform.parent.gameObject.SetActive(false);
                    long timePass = Util.calculatingTimePass(new DateTime(MiniModel.Instance.missionVideo.lastTicks));
                    if (timePass > 0)
                    {
                        MiniModel.Instance.missionVideo.minusTime(timePass);
                        MiniModel.Instance.missionVideo.lastTicks = UnbiasedTime.Instance.Now().Ticks;
                    }
                    txtTime.text = Util.StringColor("Come back after ", "#4f3d2a") + Util.StringColor( Util.calculatingTimeDisplay(MiniModel.Instance.missionVideo.getTime(), "hh/mm", "h", "m", "s"), "#a3262e") + Util.StringColor(" to do this task again", "#4f3d2a");
                }
                else {
                    // The video button text is fixed here, and its parent is shown again whenever
                    // the cooldown has reached zero.
                    txtBtn.text = "Watch";
                    txtBtn.transform.parent.gameObject.SetActive(true);
                    txtTime.text = Util.StringColor("You will get ", "#4f3d2a") + Util.StringColor(MissionVideo.GOLD.ToString() + " gold ", "yellow") + Util.StringColor("as a gift", "#4f3d2a");
                }
                break;
        }

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Calling showTime every frame keeps the countdown text and the cooldown bookkeeping
        // current while the row is visible.
        showTime(this.id);
    }
}
