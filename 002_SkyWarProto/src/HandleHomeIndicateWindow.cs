/*
 * Shows an on-screen arrow and distance that point from the indicator icon toward the player's
 * home city, along with the map coordinate under the screen centre. Update polls the main camera
 * each frame. It calls UpdateIndicator and UpdateCoordinate only after the camera has moved. The
 * indicator hides itself whenever home lies within distanceToAppearIndicator map units of the
 * ground point under the icon.
 */
using UnityEngine;
using UnityEngine.UI;


public class HandleHomeIndicateWindow : BaseWindow {

	public Text distanceTxt;
    public Transform arrowTr;
    public GameObject indicatorObj;
    public Text coordTxt;
    /// <summary>
    /// Measured in map (iso) units against the distance between home and the ground point under the
    /// indicator icon.
    /// </summary>
    public float distanceToAppearIndicator = 10.0f;

    /// <summary>
    /// Starts as the zero vector, so the first frame with the camera away from the origin triggers
    /// a refresh.
    /// </summary>
    private Vector3 m_cameraPreviousPos;

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
	}
    void Update()
    {
        Vector3 cameraWorldPos = Camera.main.transform.position;
        // A squared magnitude of 0.01 means a move of more than 0.1 world units; smaller jitter
        // causes no refresh.
        if ((m_cameraPreviousPos - cameraWorldPos).sqrMagnitude > 0.01f)
        {
            UpdateIndicator(cameraWorldPos);
            m_cameraPreviousPos = cameraWorldPos;
            UpdateCoordinate();
        }

    }
    private void UpdateCoordinate()
    {
        int w = Screen.width, h = Screen.height;
        // Projects the screen centre onto height 0, so the text shows the ground point the camera
        // is looking at.
        Vector3 isoPos = GameUtils.ScreenPositionToIsoPosition(new Vector2(w / 2, h / 2), 0);
        coordTxt.text = GameUtils.FormatCoordinate(new Vector2(isoPos.x, isoPos.z));
    }
    private void UpdateIndicator(Vector3 cameraWorldPos)
    {
        IntVector2 homePos = TCoreSystem<WorldSys>.Instance.MyCityInfo.WorldPosition;
        Vector3 homeIsoPos = new Vector3(homePos.x, 0, homePos.y);
        Vector2 homeScreenPos = GameUtils.IsoPositionToScreenPosition(homeIsoPos);

        // The icon is drawn by the UI camera, so its screen position comes from that camera. That
        // position is then projected onto the ground to measure distance in map units.
        Vector2 iconScreenPos = TCoreSystem<UISys>.Instance.UICamera.WorldToScreenPoint(indicatorObj.transform.position);
        Vector3 selfIsoPos = GetIndicatorIsoPosiiton(iconScreenPos);
        float distance = Vector3.Distance(homeIsoPos, selfIsoPos);
        if (distance < distanceToAppearIndicator)
        {
            indicatorObj.SetActive(false);
            return;
        }
        else
        {
            indicatorObj.SetActive(true);
            distanceTxt.text = GameUtils.FormatMapDistance(distance);
            Vector2 deltaPos = homeScreenPos - iconScreenPos;
            // Rotating Vector3.up onto the screen-space offset turns the arrow's up axis toward
            // home. For example, home straight to the right gives a -90 degree turn around z.
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, deltaPos);
            arrowTr.localRotation = rot;


        }
    }
    private Vector3 GetIndicatorIsoPosiiton(Vector2 indicatorScreenPos)
    {
        Vector2 p = indicatorScreenPos;
        return GameUtils.ScreenPositionToIsoPosition(p, 0);
    }
    public void OnClickGoHome()
    {
        TCoreSystem<WorldSys>.Instance.CameraMoveToHome();
        // Hidden at once; the next camera movement shows it again if home is still far enough
        // away.
        indicatorObj.SetActive(false);
    }
    public void OnClickLocateCoordinate()
    {
        TCoreSystem<UISys>.Instance.OpenWindow("world/find_ui_window");
    }
	

}
