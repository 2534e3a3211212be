/*
 * Represents one level button on the map. It shows the stars earned on a cleared level and lets a
 * level open only if it is level 1 or the level before it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : ADownload {

	public int level;

	public Image icon;

	public Text labelLevel;

	public GameObject[] star ;

	public GameObject arrow;

	void Start () {
		labelLevel.text = string.Empty + level;
		
		int stateLevel = UserModel.getLevel (level);
		if (stateLevel == 1) {
			int countStar=UserModel.getLevelStar(level);
			for(int i=0;i<star.Length;i++){
				star[i].SetActive(true);
				// With 2 stars and 3 slots, all slots are shown and only slots 0 and 1 get their
				// filled child.
				if(i<=countStar-1){
					star[i].transform.GetChild(0).gameObject.SetActive(true);
				}
			}
		}
	}
	
	void Update () {
		
	}
	public void levelClicked(){
		// Sets the chosen level in UserModel before the scene loads, so the gameplay scene knows
		// which level to start.
		if(UserModel.getLevel(level-1)==1 || level==1){
			UserModel.currentLevel = level;
			LoadScene ("TestScene");
		}else {
			toastMsg("Complete your current level first",ToastMsg.NORMAL_TIME);
		}
		
	}
}
