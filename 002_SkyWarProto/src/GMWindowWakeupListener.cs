/*
 * Opens the GM window after ten quick clicks or taps near the bottom center of the screen, and
 * toggles it with the backquote key using HandleGMWindow.IS_SHOWING. Setup creates a hidden
 * GameObject carrying this listener that survives scene loads, so one call is enough.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;


public class GMWindowWakeupListener : MonoBehaviour
{
    const float TIME_LIMIT = 0.3f;
    const int NEED_COUNT = 10;
    const float AREA_LIMIT = 100;

    int count;
    float previousTouchTime;

    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;
            Debug.Log("x:" + x + ", y:" + y);
            // The hit area is within 50 pixels either side of the horizontal center and below
            // AREA_LIMIT pixels; Unity's mouse y counts up from the bottom edge.
            if (Mathf.Abs(x - Screen.width * 0.5f) < 50 && y < AREA_LIMIT)
            {
                Debug.Log("activate touch");
                // A gap over TIME_LIMIT restarts the run at 1, so ten clicks each within 0.3
                // seconds of the previous one are needed.
                if (Time.realtimeSinceStartup - previousTouchTime > TIME_LIMIT)
                {
                    count = 1;
                }
                else
                {
                    count++;
                }
                previousTouchTime = Time.realtimeSinceStartup;
                if (count >= NEED_COUNT)
                {
                    WakeupGMWindow();
                    // Resetting to 0 means another full run of ten clicks is needed to open it
                    // again.
                    count = 0;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            if (HandleGMWindow.IS_SHOWING)
            {
                CloseGMWindow();
            }
            else
            {
                WakeupGMWindow();
            }
        }
    }

    private void WakeupGMWindow()
    {
        TCoreSystem<UISys>.Instance.OpenWindow("gm_ui_window", UILayer.Forground);
    }

    private void CloseGMWindow()
    {
        TCoreSystem<UISys>.Instance.CloseWindow("gm_ui_window", WindowFlag.None);
    }

    public static void Setup()
    {
        GameObject go = new GameObject("GMWindowWakeup");
        go.hideFlags = HideFlags.HideInHierarchy;
        var comp = go.AddComponent<GMWindowWakeupListener>();
        GameObject.DontDestroyOnLoad(go);
    }
}
