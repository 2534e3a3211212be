/*
 * Sets the CanvasScaler match mode on Awake: screens wider than the 1136×640 reference (ratio
 * 1.775) match height, others match width; for example 1920×1080 (1.778) gets 1 and 4:3 gets 0.
 */
using UnityEngine;

public class CanvasAdjust : MonoBehaviour
{

    private const float STANDARD_WIDTH = 1136;
    private const float STANDARD_HEIGHT = 640;
    public UnityEngine.UI.CanvasScaler canvasScaler;

    void Awake()
    {
        float ratioTatget = STANDARD_WIDTH / STANDARD_HEIGHT;
        float ratioCurrent = (float)Screen.width / (float)Screen.height;

        if (ratioCurrent > ratioTatget)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
    }
    // Use this for initialization
    void Start()
    {

    }
}
