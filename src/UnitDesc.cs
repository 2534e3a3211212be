using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The labels of a unit's description tip; BattleGame fills them in.
/// </summary>
public class UnitDesc : MonoBehaviour
{
	public Text labelName;
	public Text labelLevel;
	public Text labelHealth;
	public Text labelDamage;
}
