/*
 * Pans and clamps an orthographic camera over a 2D battle background and detects taps on
 * buildings. The pointer handlers are event-trigger callbacks that take BaseEventData, and they
 * feed every touch into a PinchZoom instance that owns zoom state and the orthographic size.
 * Dragging moves the target transform. LateUpdate recomputes the pan limits whenever the
 * orthographic size changes, then places moveCamera on the clamped target. Start must run before
 * any pointer event, because it creates mPinchZoom.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
public class CameraMove : MonoBehaviour
{

   

    public Transform target;
    public Transform moveCamera;
    public Collider2D colliderBgr;
    public Transform content;

    /// <summary>
    /// Pan limits for the camera centre in target's local space, filled by CheckBorderZoom.
    /// </summary>
    private Vector2 mMinPointCamera = Vector2.zero;
    private Vector2 mMaxPointCamera = Vector2.zero;

    private PinchZoom mPinchZoom;

    /// <summary>
    /// Visible world width and height of the main camera, used to turn screen-pixel drag deltas
    /// into world units.
    /// </summary>
    private Vector2 vpInWorldSpace = Vector2.zero;
    public float smoothTime = 0.15f;

    private Vector2 mLastScreenPointDrag;
    private Vector2 mLastScreenPointDown;

	private float mLastOrthoSize;
	private Vector3 velocity = new Vector3(10, 10, 10);

    public void OnPointerDown(BaseEventData baseE)
    {
        PointerEventData tempEvent = (PointerEventData)baseE;
        mLastScreenPointDrag = tempEvent.position;
        mLastScreenPointDown = tempEvent.position;
        mPinchZoom.AddTouchDownEvent(tempEvent.pointerId, tempEvent.position);
		// Any press clears BattleGame's range and description display before a tap can show a new
		// one.
		GameObject.Find("Game").GetComponent<BattleGame>().hideRange();
		GameObject.Find("Game").GetComponent<BattleGame>().hideDesc(null);
    }

    public void OnPointerUp(BaseEventData baseE)
    {
        PointerEventData tempEvent = (PointerEventData)baseE;

        // A tap is recognised only when the release lands on exactly the pixel where the press
        // began; any movement counts as a drag.
        if (tempEvent.position == mLastScreenPointDown)
        {
			Vector2 mp = (Vector2)Camera.main.ScreenToWorldPoint (tempEvent.position);
			// Going through Vector2 drops the camera's z, so the point sits at z = 0 for the
			// bounds check.
			Vector3 newPos = new Vector3(mp.x,mp.y);
			GameObject[] goBuilding = GameObject.FindGameObjectsWithTag("Building");
			bool isTap = false;
			// Buildings are hit-tested only while BattleGame has no current unit (currentUnit is
			// -1). The first Building whose BoxCollider2D contains the point and whose Unit has
			// health above zero gets its range, offset by offsetBody, and its description shown,
			// and the loop then stops.
			if(GameObject.Find("Game").GetComponent<BattleGame>().currentUnit == -1)
			foreach(GameObject go in goBuilding)
			{
				BoxCollider2D box =  go.GetComponent<BoxCollider2D>();
				if(box != null)
				{
					if(box.bounds.Contains(newPos))
					{
						Vector3 offset = Vector3.zero;
						Unit unit = go.GetComponent<Unit>();
						if(unit != null)
						{
							offset = unit.offsetBody;
						}
						if(unit != null && unit.health > 0)
						{
							GameObject.Find("Game").GetComponent<BattleGame>().showRange(go.transform.position+offset,go.GetComponent<Unit>());
							GameObject.Find("Game").GetComponent<BattleGame>().showDesc(go.transform.position,go.GetComponent<Unit>());
							
							isTap = true;
							break;
						}
					}
				}
			}
			
        }
        mPinchZoom.AddTouchUpEvent(tempEvent.pointerId, tempEvent.position);

    }

    public void OnDrag(BaseEventData baseE)
    {
        PointerEventData tempEvent = (PointerEventData)baseE;

        if (!enabled)
        {
            return;
        }
        // Panning happens only while a single pointer drags; during a pinch the movement is left
        // to PinchZoom.
        if (!mPinchZoom.mZoomOn && mPinchZoom.mDragOn)
        {
            //new drag point
            Vector2 mDragPoint = tempEvent.position;
            Vector2 mDragPointDelta = mDragPoint - mLastScreenPointDrag;
            mLastScreenPointDrag = mDragPoint;

            //convert to ratio
            float mRatioX = mDragPointDelta.x / Screen.width;
            float mRatioY = mDragPointDelta.y / Screen.height;

            //convert to world point
            Vector3 newDelta = new Vector3(mRatioX * vpInWorldSpace.x, mRatioY * vpInWorldSpace.y, 0);

            //new target camera is run to
            float mMoveValue = -2.0f;

            // The -2 factor moves the target against the finger at twice the world distance, so
            // the 1-unit delta above shifts the target by -2 units before clamping.
            Vector3 mPosPre = target.localPosition + mMoveValue * newDelta;
           
			target.localPosition = CheckPoint(mPosPre);

           
        }
        mPinchZoom.AddTouchDragEvent(tempEvent.pointerId, tempEvent.position);

    }


    //for set position object dragging

    private void CheckBorderZoom()
    {
        // The background is treated as centred on the origin, so its corners are plus or minus
        // half its bounds size wherever the collider sits.
        float mWidthBgr = colliderBgr.bounds.size.x / 2;
        float mHigthBgr = colliderBgr.bounds.size.y / 2;
        Vector2 a1 = new Vector2(-mWidthBgr, mHigthBgr);
        Vector2 a2 = new Vector2(-mWidthBgr, -mHigthBgr);
        Vector2 b1 = new Vector2(mWidthBgr, mHigthBgr);
        Vector2 b2 = new Vector2(mWidthBgr, - mHigthBgr);

        //distance bgr
        Vector2 mLeftUpperCorner = new Vector2(0, Screen.height);
        Vector2 mRightLowCorner = new Vector2(Screen.width, Screen.height);
        Vector2 mLeftLowCorner = Vector2.zero;

        Vector2 mLeftUpperCornerInWorldSpace = Camera.main.ScreenToWorldPoint(mLeftUpperCorner);
        Vector2 mRightLowCornerInWorldSpace = Camera.main.ScreenToWorldPoint(mRightLowCorner);
        Vector2 mLeftLowCornerInWorldSpace = Camera.main.ScreenToWorldPoint(mLeftLowCorner);

        //vp = vew port
        vpInWorldSpace.x = Vector2.Distance(mLeftUpperCornerInWorldSpace, mRightLowCornerInWorldSpace);
        vpInWorldSpace.y = Vector2.Distance(mLeftUpperCornerInWorldSpace, mLeftLowCornerInWorldSpace);
        // The limits keep the viewport inside the background: a 20-unit wide background seen
        // through a 10-unit viewport allows a centre x between -5 and 5.
        mMaxPointCamera.y = b1.y - vpInWorldSpace.y / 2;
        mMinPointCamera.y = b2.y + vpInWorldSpace.y / 2;
        mMaxPointCamera.x = b1.x - vpInWorldSpace.x / 2;
        mMinPointCamera.x = a1.x + vpInWorldSpace.x / 2;
    }
    /// <summary>
    /// Clamps each axis into the pan limits. If the viewport is larger than the background, the max
    /// lies below the min, and because the min test runs second the result is the min.
    /// </summary>
    private Vector3 CheckPoint(Vector3 ret)
    {
        if (ret.x > mMaxPointCamera.x)
        {
            ret.x = mMaxPointCamera.x;
        }
        if (ret.x < mMinPointCamera.x)
        {
            ret.x = mMinPointCamera.x;
        }
        if (ret.y > mMaxPointCamera.y)
        {
            ret.y = mMaxPointCamera.y;
        }
        if (ret.y < mMinPointCamera.y)
        {
            ret.y = mMinPointCamera.y;
        }
        return ret;
    }
    // Use this for initialization
    void Start()
    {
        
        // The PinchZoom constructor sets the camera's orthographic size, so it must be created
        // before CheckBorderZoom measures the viewport.
        mPinchZoom = new PinchZoom();
        CheckBorderZoom();
    }
	public void zoomin()
	{
	}

    // Update is called once per frame
    void Update()
    {
        mPinchZoom.Update(Time.deltaTime);
    }
    void LateUpdate()
    {
		
		// mLastOrthoSize starts at zero, so the limits are computed on the first frame and again
		// whenever zooming changes the size. The target is re-clamped so a zoom-out cannot leave
		// it outside the new limits.
		float currentOrtoSize = Camera.main.orthographicSize;
        if (mLastOrthoSize != currentOrtoSize)
        {
			
            CheckBorderZoom();
            target.localPosition = CheckPoint(target.localPosition);
			
            mLastOrthoSize = currentOrtoSize;

        }
		if(target != null)
		{
        Vector3 mPosSet = new Vector3(target.localPosition.x, target.localPosition.y, moveCamera.localPosition.z);
        Vector3 result = Vector3.SmoothDamp(moveCamera.position, mPosSet, ref velocity, smoothTime);
        // The camera keeps its own z and is placed directly on the clamped target position every
        // frame.
        moveCamera.position = CheckPoint(mPosSet);
		}
    }
}
