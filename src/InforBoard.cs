/*
 * Serves both the shared top bar and the BuyStamina popup, so each label is checked for null
 * before use. Each frame, Update copies UserModel's diamonds, stamina and stars into the labels,
 * adds stamina for cooldown periods that have passed, and runs the free-gold countdown. In the
 * popup, buy trades diamonds for stamina, and ShowAd plays a rewarded video whose callback grants
 * stamina and then closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using weldarel.util;

public class InforBoard : ADownload {

	public Text labelDiamon;
	public Text labelStamina;
	public Text textShow;
	public Text labelFreeGold;
	public Text labelStar;
	public GameObject btnFreeVideo;
	/// <summary>
	/// Holds 1 while free gold is on cooldown and 0 when it can be claimed.
	/// </summary>
	private int bonus;
	void Start () {
		bonus = UserModel.getBonusFree ();
		// The free-video button can only appear on instances that have a textShow label, such as
		// the popup.
		if (textShow != null && UserModel.canShowAd ("TickLastAdVideo", 10)) {
			btnFreeVideo.SetActive(true);
		}
	}
	public void ShowAd() {
		
		if(!Util.CheckForInternetConnection()){
			toastMsg("Your device is not connected! Connect to a network and try again!",ToastMsg.LONG_TIME);
			return;
		}
		
		if (Advertisement.IsReady("rewardedVideo"))
		{
			btnFreeVideo.SetActive(false);
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
			// The tick is saved when the ad starts, so an ad that is skipped or fails still counts
			// toward the wait.
			UserModel.saveShowAd("TickLastAdVideo");
		}
		else {
			toastMsg("Advertisement is not ready to be shown!",ToastMsg.LONG_TIME);
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			
			UserModel.addStaminaTime(1,false);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
		// Runs for every result, so the popup closes even after a skipped or failed ad.
		Destroy (gameObject);
	}

	public void buyStamina(){
		GameObject popup = GameObject.Find ("CanvasPopup");
		UnityEngine.Object prefab = Resources.Load("Prefabs/Scene/BuyStamina", typeof(UnityEngine.Object));
		GameObject tmp= Instantiate(prefab) as GameObject;
		tmp.transform.SetParent (popup.transform,false);	
		tmp.GetComponent<InforBoard> ().textShow.text = "Want to get some food?";
	}

	public void getFreeStamina(){
		ShowAd ();
	}

	public void close(){
		Destroy (gameObject);
	}
	
	public void buy(){
		// Spends 50 diamonds for 10 stamina. With fewer than 50, nothing is spent and the shop
		// opens instead.
		if(UserModel.diamon>=50){
			UserModel.diamon-=50;
			UserModel.addStaminaTime(10,false);
			UserModel.saveData();
		}else {
			showShop();
		}
	}

	public void getBonus() {
		if (bonus == 0) {
			UserModel.setBonusFree ();
			bonus = 1;
			
			GetComponent<Animator> ().Play ("OpenGold");
		}
	}

	void Update () {
		
		if(labelDiamon!=null){
			labelDiamon.text = string.Empty+UserModel.diamon;
		}
		if(labelStamina!=null){
			labelStamina.text = string.Empty+UserModel.stamina;
			if(UserModel.stamina < UserModel.MAX_STAMINA){
				long lastTick = UserModel.getLastTick();
				DateTime lastTime= new System.DateTime(lastTick);
				long timePass =Util.calculatingTimePass(lastTime);
				// Counts the whole cooldown periods since the last tick. If adding them would go
				// past the cap, MAX_STAMINA itself is passed instead. For example, with a cooldown
				// of 300, 650 elapsed gives 650/300 = 2 units.
				int unitTime= ((int)timePass / UserModel.STAMINA_CD + UserModel.stamina > UserModel.MAX_STAMINA)? UserModel.MAX_STAMINA : ((int)timePass / UserModel.STAMINA_CD);
				if(unitTime>0){
					UserModel.addStaminaTime(unitTime,true);
				}
				if(UserModel.stamina == 0){
					// At zero stamina, the label shows the time until the next unit instead of the
					// count.
					labelStamina.text = string.Empty + Util.calculatingTimeDisplay(UserModel.STAMINA_CD - timePass, "mm/ss", "", "", "");
				}
			}
		}

		if(labelFreeGold!=null){
			if(bonus==1){
				long lastTick = UserModel.getLastTickFreeGold();
				DateTime lastTime= new System.DateTime(lastTick);
				long timePass =Util.calculatingTimePass(lastTime);
				int unitTime=((int)timePass / UserModel.FREE_GOLD_CD);
				// Once a full FREE_GOLD_CD has passed, the bonus becomes claimable again.
				if(unitTime>0){
					bonus = 0;
					labelFreeGold.text = "";
					GetComponent<Animator>().Play("BonusGold");
				}else {
					labelFreeGold.text = string.Empty + Util.calculatingTimeDisplay(UserModel.FREE_GOLD_CD - timePass, "hh/mm/ss", "", "", "");
				}
			}else {
				labelFreeGold.text = "";
				GetComponent<Animator>().Play("BonusGold");
			}
		}
		if(labelStar!=null){
			labelStar.text = string.Empty + UserModel.star;
		}

	}
}
