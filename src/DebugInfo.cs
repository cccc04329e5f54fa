/*
 * Counts frames and elapsed time in UpdateTick and, each time more than fpsMeasuringDelta (two)
 * seconds have accumulated, stores the average frames per second, which DrawFps draws as a
 * 30-point yellow label inside rect.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour
{
    GUIStyle style;
    Rect rect;
    int mFrameCount = 0;
    float timePassed = 0f;
    int fps;
    float fpsMeasuringDelta = 2.0f;

    // Use this for initialization
    void Start()
    {
        style = new GUIStyle();
        style.fontSize = 30;
        rect = new Rect(50, 0, 164, 124);
        style.normal.textColor = new Color(1.0f, 1.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
    }

    void DrawFps()
    {
        GUI.Label(rect, fps.ToString(), style);
    }

    void UpdateTick()
    {
        mFrameCount++;
        timePassed += Time.deltaTime;
        if (timePassed > fpsMeasuringDelta)
        {
            // Integer division of the window's frames by its length, truncated: 130 frames over
            // 2.05 s gives (int)63.4 = 63; both counters then reset so every reading covers a
            // fresh window.
            fps = (int)(mFrameCount / timePassed);
            timePassed = 0f;
            mFrameCount = 0;
        }
    }
}
