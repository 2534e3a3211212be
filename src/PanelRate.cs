/*
 * Rate prompt whose buttons pass 0, 1 or 2 to onClick. OK opens UserModel.RATE_APP_ANDROID and
 * sets the rate counter to -1, NEVER also sets it to -1, and LATER resets it to 0. The panel
 * destroys itself afterwards in every case.
 */
using UnityEngine;

public class PanelRate : MonoBehaviour {
    private const int OK = 0;
    private const int LATER = 1;
    private const int NEVER = 2;
	// Use this for initialization
    public void onClick(int id)
    {
        switch (id)
        {
            case OK:
                Application.OpenURL(UserModel.RATE_APP_ANDROID);
                UserModel.setCountToRate(-1);
                break;

            case LATER:
                UserModel.setCountToRate(0);
                break;
            case NEVER:
                UserModel.setCountToRate(-1);
                break;
        }

        onDestroy();
    }

	void Start () {
	
	}
    public void onDestroy()
    {
        Destroy(this.gameObject);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
