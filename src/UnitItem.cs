using UnityEngine;
using UnityEngine.UI;
using weldarel.util;

/// <summary>
/// A battle card slot: shows the chosen unit's icon and current cost, or stays empty. The last slot
/// starts locked until it is bought. A tap selects the slot in BattleGame.
/// </summary>
public class UnitItem : MonoBehaviour
{
	public Image icon;
	public Text labelPoint;
	public GameObject imgLock;

	public int slot;
	public UnitModel unit;

	public void init(int slot, UnitModel model)
	{
		this.slot = slot;
		this.unit = model;
		if (model == null)
		{
			icon.gameObject.SetActive(false);
			labelPoint.gameObject.SetActive(false);
		}
		else
		{
			icon.sprite = Util.createSpriteIconHero(model.id);
			icon.gameObject.SetActive(true);
			labelPoint.gameObject.SetActive(true);
			labelPoint.text = "" + model.pointUnit;
		}
	}

	public void unlock()
	{
		imgLock.SetActive(false);
	}

	/// <summary>
	/// An empty or locked slot does nothing.
	/// </summary>
	public void select()
	{
		if (unit != null && !imgLock.activeSelf)
		{
			GameObject.Find("Game").GetComponent<BattleGame>().selectUnit(slot);
		}
	}

	// Cost grows with each drop, so the label follows the card's current cost.
	void Update()
	{
		if (unit != null)
		{
			labelPoint.text = "" + unit.pointUnit;
		}
	}
}
