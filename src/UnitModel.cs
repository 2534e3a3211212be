/// <summary>
/// One entry of the unit list (Database/Unit). pointUnit is the current deploy cost: it starts at
/// defPoint and rises by blinkPoint on each drop during a battle.
/// </summary>
public class UnitModel
{
	public int id;
	public string unitName;
	public UnlockType unlock;
	public bool isUnit;
	public bool fly;
	public int sizeUnit;
	public int pointUnit;
	public int blinkPoint;
	public int defPoint;
	public bool canUpgrade;
	public int[] priceUpgrade;
}
