/*
 * Shows a mini-map where the player can pick a point and jump the camera there. On open, it marks
 * both the ground point under the screen centre and the player's city. It does this by scaling map
 * coordinates linearly into the coordinate panel's size. Clicking the panel moves the marker and
 * stores the matching map position, and the jump button moves the camera there and closes the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HandleMiniMapWindow : BaseWindow {

    private RectTransform myCityTr;
    private RectTransform currPosTr;
    private RectTransform mapCoordTr;
    private Text coodXTxt;
    private Text coodYTxt;

    private Vector2 m_currentPos;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        currPosTr = this.GetComponentFromChild<RectTransform>("panel/map/coord/location");
        myCityTr = this.GetComponentFromChild<RectTransform>("panel/map/coord/oneself");
        mapCoordTr = this.GetComponentFromChild<RectTransform>("panel/map/coord");

        coodXTxt = this.GetComponentFromChild<Text>("panel/text_x/x");
        coodYTxt = this.GetComponentFromChild<Text>("panel/text_y/y");

        RegistBtnAction("panel/close_btn", OnClickClose);
        RegistBtnAction("panel/jump_btn", OnClickJump);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        LocateToCurrentPosition();
        SetMyCityPos();
    }
    void SetMyCityPos()
    {
        IntVector2 myPos = TCoreSystem<WorldSys>.Instance.MyCityInfo.WorldPosition;
        Vector3 pos = GetUIPosFromIsoPosition(new Vector3(myPos.x, 0, myPos.y));
        myCityTr.anchoredPosition = pos;
    }
    void LocateToCurrentPosition()
    {
        int w = Screen.width, h = Screen.height;
        Vector3 isoPos = GameUtils.ScreenPositionToIsoPosition(new Vector2(w / 2, h / 2), 0);
        Vector3 pos = GetUIPosFromIsoPosition(isoPos);
        currPosTr.anchoredPosition = pos;
        // Stores x and z as a 2D map position, the same form OnClickPosition produces, so
        // OnClickJump works after either one.
        m_currentPos = new Vector2(isoPos.x, isoPos.z);
        UpdateCoordTxt(m_currentPos);
    }



    private Vector3 GetUIPosFromIsoPosition(Vector3 isoPos)
    {
        // The map is treated as mapSize units per side. For example, with mapSize 1000 and a
        // 500-wide panel, iso x 200 lands at UI x 100.
        int mapSize = ConstantData.GetValue(10701);
        float xx = isoPos.x / mapSize * mapCoordTr.sizeDelta.x;
        float yy = isoPos.z / mapSize * mapCoordTr.sizeDelta.y;
        return new Vector3(xx, yy, 0);
    }

    private Vector3 GetGamePositionFromUIPos(Vector3 uiPos)
    {
        int mapSize = ConstantData.GetValue(10701);
        // Inverse of GetUIPosFromIsoPosition; UI y maps back to the second map coordinate, which
        // the jump and the text treat as y.
        float x = uiPos.x / mapCoordTr.sizeDelta.x * mapSize;
        float y = uiPos.y / mapCoordTr.sizeDelta.y * mapSize;
        return new Vector3(x, y);
    }

    public void OnClickPosition(BaseEventData d)
    {
        PointerEventData e = d as PointerEventData;
        Vector2 cursor = e.position;
        Vector2 localCursor;
        // If the click can't be projected onto the panel's plane, the marker and stored position
        // stay unchanged.
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(mapCoordTr, cursor, e.pressEventCamera, out localCursor))
            return;
        Debug.Log("LocalCursor:" + localCursor);
        currPosTr.anchoredPosition = localCursor;

        m_currentPos = GetGamePositionFromUIPos(localCursor);
        UpdateCoordTxt(m_currentPos);
    }
    void OnClickJump()
    {
        // Moves to the last position set by open or by a click.
        TCoreSystem<WorldSys>.Instance.CameraMoveTo(m_currentPos);
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    void UpdateCoordTxt(Vector2 pos)
    {
        coodXTxt.text = Mathf.RoundToInt(pos.x).ToString();
        coodYTxt.text = Mathf.RoundToInt(pos.y).ToString();
    }

}
