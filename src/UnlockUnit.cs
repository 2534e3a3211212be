using UnityEngine;
using UnityEngine.UI;
using weldarel.util;

public class UnlockUnit : MonoBehaviour {

	public Image iconHero;
	public Text txtLabel;
	// Use this for initialization
	void Start () {
		iconHero.sprite = Util.createSpriteIconHero (UserModel.newUnit);
		txtLabel.text = "You've unlocked " + UserModel.getUnit (UserModel.newUnit).unitName;

		// Set to -1 after reading, so this id is used once.
		UserModel.newUnit = -1;
	}
	public void accept()
	{
		Destroy (this.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
