using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Labels for the title, price and amount of one store entry, plus its index.
/// </summary>
public class DiamonProduct : MonoBehaviour {

	public Text labelTitle;
	public Text labelPrice;
	public Text labelDiamon;
	public int index;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
