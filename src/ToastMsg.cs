/*
 * Toast whose display time is set through its Animator speed. initData sets the text and limits
 * wide messages to 550 units with wrapping and a 2-second minimum. The object survives scene loads
 * until eventDestroy removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMsg : ADownload {
	private const float MAX_WIDTH = 550;
	public const float SHORT_TIME = 0.5f;
    public const float NORMAL_TIME = 1f;
	public const float LONG_TIME = 2f;
	public const float VERY_LONG_TIME = 4f;
	public const float VERY_VERY_LONG_TIME = 8f;
	public Animator animmator;
	public Canvas canvas;
	public LayoutElement layoutElement; 
	public Text  textUI;
    private float speed;
	public void initData(string msg, float timeInSecond) {
		canvas.worldCamera = Camera.main;
		textUI.text = msg;
		if(textUI.preferredWidth > MAX_WIDTH){
			layoutElement.preferredWidth = MAX_WIDTH;
			textUI.horizontalOverflow = HorizontalWrapMode.Wrap;
			textUI.verticalOverflow = VerticalWrapMode.Overflow;
			if(timeInSecond < LONG_TIME){
				timeInSecond = LONG_TIME;
			}
		}
        // Four seconds gives speed 0.25, so an animation one second long at speed 1 takes four.
        // Zero falls back to speed 1.
        speed = timeInSecond == 0 ? 1 : 1 / timeInSecond;
        Speed = speed;
	}

    /// <summary>
    /// The getter returns the cached field, but the setter writes only to the animator.
    /// </summary>
    public float Speed {
        get {
            return speed;
        }
        set {
            animmator.speed = value;
        }
    }

    public void eventDestroy() {
		Destroy(gameObject);
	}
	
	void Awake() {
		DontDestroyOnLoad(this.transform.gameObject);
	}
}
