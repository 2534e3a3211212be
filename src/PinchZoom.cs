/*
 * Plain class, owned and updated by CameraMove, that turns pointer events into drag and pinch-zoom
 * state and eases Camera.main's orthographic size toward a target. The touch callbacks set
 * mDragOn, mZoomOn and orthoSizeRunTo. Update smooths the real size toward that target and also
 * applies mouse-wheel steps.
 */
using UnityEngine;

/// <summary>
/// Pinch zoom.
/// </summary>
public class PinchZoom {

    public bool mZoomOn;
    public bool mDragOn;

    private float minOrthoSizeForce = 1;
    public float minOrthoSize = 3.2f;
    private float maxOrthoSize = 4.8f;

    private float orthoSizeBeforeZoom = 2.4f;
    public float orthoSizeRunTo = 4.8f;

    /// <summary>
    /// -99 marks that no touch has been seen yet; the first touch id is kept from then on.
    /// </summary>
    private int mFirstTouchId = -99;

    private Vector2 mPointDrag1 = Vector2.zero;
    private Vector2 mPointDrag2 = Vector2.zero;
    private float mDistBeginZoom = 1;


    //smooth
    private float velocity = 0.02f;
    private float smoothTime = 0.2f;


    public PinchZoom()
    {
		// minOrthoSize is scaled by 1.775 divided by the screen aspect and capped at 3.2. A 4:3
		// screen would give 4.26 and is capped, while a 2:1 screen gives 2.84. The camera then
		// starts 0.4 above that size.
		float ratioTatget = 1.775f;
		float ratioCurrent = (float)Screen.width / (float)Screen.height;
		
		float coefficent = ratioTatget / ratioCurrent;
		 minOrthoSize = 3.2f * coefficent;
		if(minOrthoSize > 3.2f)
		{
			minOrthoSize = 3.2f;
		}

		Camera.main.orthographicSize = minOrthoSize+0.4f;
		orthoSizeRunTo = minOrthoSize+0.4f;
    }

    public void AddTouchDownEvent(int touchId, Vector2 point)
    {

        if (!mDragOn)
        {
            mDragOn = true;
        }

        if (mFirstTouchId == -99)
        {
            mFirstTouchId = touchId;
        }


        if (touchId == mFirstTouchId)
        {
            mPointDrag1 = point;
        }
        else
        {
            mPointDrag2 = point;
        }

        // A second, different pointer starts a pinch, recording the finger distance and the
        // current size as the baseline.
        if (touchId != mFirstTouchId && !mZoomOn)
        {
            mZoomOn = true;
            mDistBeginZoom = Vector2.Distance(mPointDrag1, mPointDrag2);
            orthoSizeBeforeZoom = Camera.main.orthographicSize;


        }
    }
    public void AddTouchDragEvent(int touchId, Vector2 point)
    {
        if (touchId == mFirstTouchId)
        {
            mPointDrag1 = point;
        }
        else
        {
            mPointDrag2 = point;
        }


        if (mZoomOn)
        {
            float mDistAfterZoom = Vector2.Distance(mPointDrag1, mPointDrag2);

            // Size scales inversely with finger spread: spreading from 200 to 400 px at size 4
            // targets 2. A pinch may go down to 1, below minOrthoSize, until release.
            float scale = mDistBeginZoom / mDistAfterZoom;
            float goal = scale * orthoSizeBeforeZoom;

            if (goal > maxOrthoSize)
            {
                goal = maxOrthoSize;
            }
            if (goal < minOrthoSizeForce)
            {
                goal = minOrthoSizeForce;
            }
            orthoSizeRunTo = goal;
        }
    }

    public void AddTouchUpEvent(int touchId, Vector2 point)
    {
        // Any pointer release ends both drag and pinch, and a target below minOrthoSize is raised
        // back to it, so the camera eases out after an over-zoom.
        mZoomOn = false;
        mDragOn = false;
		if(orthoSizeRunTo < minOrthoSize)
		{

			orthoSizeRunTo = minOrthoSize;
		}
    }
    public void Update(float deltaTime)
    {
        if (Camera.main.orthographicSize != orthoSizeRunTo)
        {
            float currentOrtoSize = Camera.main.orthographicSize;

            Camera.main.orthographicSize = Mathf.SmoothDamp(currentOrtoSize, orthoSizeRunTo, ref velocity, smoothTime);

        }
		// The scroll wheel changes the size one unit per notch, clamped to the same limits, and the
		// smoothing target follows it.
		if (Input.GetAxis ("Mouse ScrollWheel") > 0f ) {
			Camera.main.orthographicSize++;
			if(Camera.main.orthographicSize > maxOrthoSize)
			{
				Camera.main.orthographicSize = maxOrthoSize;
			}
			orthoSizeRunTo = Camera.main.orthographicSize;
		}
		if (Input.GetAxis ("Mouse ScrollWheel") < 0f ) {
			Camera.main.orthographicSize--;
			if(Camera.main.orthographicSize < minOrthoSize)
			{
				Camera.main.orthographicSize = minOrthoSize;
			}
			orthoSizeRunTo = Camera.main.orthographicSize;
		}
    }
}
