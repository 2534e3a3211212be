/*
 * Positions a tooltip panel beside an anchor inside a scaled canvas. initPos takes a world point
 * converted to canvas units, or the object's own position. checkPos then places the content above
 * or below the anchor and shifts it sideways to stay within the reference width. initPosNew sets
 * the content position directly. destroy runs the optional destroyCB.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel;
using weldarel.util;

public class ToolTipChild : ADownload {
	public Vector2 padding = Vector2.zero;
	public Vector2 pivot = Vector2.one / 2;

	public RectTransform rectContent;
	private CanvasScaler canvasScaler;
	public CallFunc destroyCB;
	public bool isTurnToBelow = false;
	public void initPos(Vector3 worldPoint)
	{
		canvasScaler = GetComponentInParent<CanvasScaler> ();
		Vector3 canvasPoint = Util.WorldToCanvasPoint (canvasScaler, worldPoint);
		checkPos (worldPoint, canvasPoint);
	}
	public void initPosNew(Vector3 worldPoint){
		canvasScaler = GetComponentInParent<CanvasScaler> ();
		this.rectContent.anchoredPosition = worldPoint;
	}
	public void initPos()
	{
		canvasScaler = GetComponentInParent<CanvasScaler> ();
		checkPos (transform.position, GetComponent<RectTransform>().anchoredPosition);
	}
	/// <summary>
	/// canvasPoint is the anchor in canvas units. worldPoint is used only to decide whether there is
	/// room above.
	/// </summary>
	private void checkPos(Vector3 worldPoint, Vector2 canvasPoint) {
		float toolTipX = canvasPoint.x;
		float toolTipY = canvasPoint.y;
		float wContent = rectContent.sizeDelta.x;
		float hConten = rectContent.sizeDelta.y;
		// Canvas sizes are divided by 100 to compare with world units. Height 200, padding 20 and
		// world y 3.5 give 2 + 3.5 + 0.2 = 5.7. With orthographicSize 5 the content is placed
		// below.
		float yContent = hConten/100 + worldPoint.y + padding.y/100;
		if(yContent > Camera.main.orthographicSize || isTurnToBelow) {
			this.rectContent.pivot = new Vector2(0.5f,1);
			if(this.pivot.x > 0) {
				toolTipX -= this.padding.x;
			}
			if(this.pivot.y > 0) {
				toolTipY -= this.padding.y;
			}
		} else {
			this.rectContent.pivot = new Vector2(0.5f,0);
			if(this.pivot.x < 1) {
				toolTipX += this.padding.x;
			}
			if(this.pivot.y < 1) {
				toolTipY += this.padding.y;
			} else {
				toolTipY += 10f;
			}

		}
		Vector2 anchor_diff_orig_drop = Vector2.zero;
		// Right overflow: x 1000, width 200, reference 1080 gives 1000 + 100 − 1080 = 20, so the
		// content shifts −20. An overflow past half the width is capped at −100.
		float x_remaining = toolTipX + wContent/2 - canvasScaler.referenceResolution.x;
		float x_remaining_neg = toolTipX - wContent/2;
		if (x_remaining > 0.0f) {
			if (x_remaining > (wContent)/2 ) 
				x_remaining = -wContent/2;
			else
				x_remaining = -x_remaining;
			anchor_diff_orig_drop = new Vector2(x_remaining, anchor_diff_orig_drop.y);	
		}
		
		// This left check runs second, so it replaces any right shift when content overflows both
		// sides.
		if (x_remaining_neg < 0.0f) {
			x_remaining_neg = -x_remaining_neg;
			if (x_remaining_neg > (wContent)/2 )
				x_remaining_neg = wContent/2;
			anchor_diff_orig_drop = new Vector2(x_remaining_neg, anchor_diff_orig_drop.y);	
		}
		// The panel moves to the anchor, and the content gets only the overflow offset relative to
		// it.
		this.GetComponent<RectTransform>().anchoredPosition = new Vector2(toolTipX, toolTipY);
		this.rectContent.anchoredPosition = anchor_diff_orig_drop;
	}
	
	public void destroy() {
		if (destroyCB != null) {
			destroyCB.execute();
		}
	}
	// Use this for initialization
	void Start () {
	
	}	
	// Update is called once per frame
	void Update () {
	}
}
