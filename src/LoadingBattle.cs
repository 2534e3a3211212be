using UnityEngine;
using UnityEngine.UI;
public class LoadingBattle : MonoBehaviour {
    
    public int cntResLoaded;
    public int totalRes;

    public Text txtPercent;
    public Image imgPercent;
    // Use this for initialization
    void Start ()
    {		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (totalRes != 0)
        {
            // Shows the raw percentage. For example, 7 of 14 shows "50%".
            txtPercent.text = ((float)cntResLoaded / (float)totalRes) * 100f + "%";
        }
    }
}
