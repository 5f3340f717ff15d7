/*
 * Takes the player through moving their city to a chosen coordinate. Opening shows the target
 * coordinates and a map cursor, and computes the item cost and the amount held. The migrate button
 * switches to the confirm state, which also shows the city's move countdown if one is running. OK
 * sends the move request only when no countdown panel is showing and enough items are held.
 * Closing removes the event listener and hides the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleMoveCityWindow : BaseWindow, IUniqueWindow {


    /// <summary>
    /// Read as the first open parameter: the target coordinates and the player's city, whose move
    /// countdown gates confirmation.
    /// </summary>
    public class OpenParams
    {
        public IntVector2 Coordinates;
        public CityInfo myCityInfo;
    }

    private Text m_waitingCountDown;
    private Transform normalState;
    private Transform cdState;
    private Transform migrateState;
    private Transform confirmState;


	OpenParams m_params;

    private Text m_coorXTxt;
    private Text m_coorYTxt;
    private Text m_resourceTxt;
    private Image resourceImage;
    /// <summary>
    /// The amount held and the cost, both set on open and compared in OnClickOKBtn.
    /// </summary>
    private int existResourceNum;
    private int consumeResourceNum;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        Transform myTr = this.transform;
        m_coorXTxt = UIUtility.GetComponentFromChild<Text>(myTr, "panel/normal state/X/num");
        m_coorYTxt = UIUtility.GetComponentFromChild<Text>(myTr, "panel/normal state/y/num");
        m_waitingCountDown = UIUtility.GetComponentFromChild<Text>(myTr, "panel/CD state/CdText");
        m_resourceTxt      = UIUtility.GetComponentFromChild<Text>(myTr, "panel/confirm/ziyuan/num");

        normalState = Find("panel/normal state");
        cdState = Find("panel/CD state");
        migrateState = Find("panel/migrate");
        confirmState = Find("panel/confirm");
        resourceImage = UIUtility.GetComponentFromChild<Image>(myTr, "panel/confirm/ziyuan/Image");

        RegistBtnAction("panel/migrate", OnConfirmMigrate);
        RegistBtnAction("panel/close_btn", OnClickCloseBtn);
        RegistBtnAction("panel/confirm/ok", OnClickOKBtn);
        RegistBtnAction("panel/confirm/cancel", OnClickCancelBtn);
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    private void OnConfirmMigrate()
    {
        SetActive(normalState, false);
        SetActive(migrateState, false);
        SetActive(confirmState, true);

        CountDown cd = m_params.myCityInfo.MoveCityCountDown;
        // A null countdown means no move cooldown is running, so confirmation is not blocked by
        // time.
        bool hasCD = (cd != null);
        if (!hasCD)
        {
            SetActive(cdState, false);
        }else
        {
            SetActive(cdState, true);
            // These handlers attach to the city's countdown object rather than one created by this
            // window.
            cd.onCountDown += OnCountDown;
            cd.onComplete += OnCDCompleted;
            cd.RefreshNow();
        }
    }
    private void OnClickOKBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // The visibility of the countdown panel is the time gate; OnCDCompleted hides it, so
        // confirmation is allowed as soon as the countdown ends.
        if (cdState.gameObject.activeSelf)
        {
            TCoreSystem<UISys>.Instance.ShowTip("Time hasn't arrived yet");
            return;
        }
        if (existResourceNum < consumeResourceNum)
        {
            TCoreSystem<UISys>.Instance.ShowTip("insufficient resource");
            return;
        }
        // Closed right after the request, without waiting for a reply.
        TCoreSystem<WorldSys>.Instance.NotifyMoveCity(m_params.Coordinates);
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
    }
	private void OnClickCancelBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // Paired with RemoveListener in OnCloseWindow.
        TCoreSystem<EventSys>.Instance.AddListener<MyCityMovedEvent>(OnMyCityMovedEvent);
        OpenParams p = GetParams<OpenParams>(theParams, 0);
        m_params = p;

        IntVector2 coor = p.Coordinates;
        TCoreSystem<WorldSys>.Instance.ShowCursor(coor);
        zenrelin.ResItem consumeResource = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResItemList>(ConstantData.GetValue(10705)) as zenrelin.ResItem;
        resourceImage.sprite = consumeResource.GetIconSprite();
        existResourceNum = TCoreSystem<BagSys>.Instance.GetItemNumByID(consumeResource.ID);
        // The cost grows linearly with the number of earlier moves and is clamped between 0 and a
        // cap. For example, base 100, step 50 and 2 earlier moves give 200, unless the cap is
        // lower.
        consumeResourceNum = Mathf.Clamp(ConstantData.GetValue(10706) + ConstantData.GetValue(10707)*TCoreSystem<WorldSys>.Instance.CityMoveCount,0, 
            ConstantData.GetValue(10720));
        m_resourceTxt.text = EZFunTools.LinkStr(existResourceNum, "/", consumeResourceNum);
        // Green when affordable and red otherwise, matching the check in OnClickOKBtn.
        m_resourceTxt.color = existResourceNum >= consumeResourceNum ? Color.green : Color.red;


        Debug.Log("Start Move City...");
        // Every open resets to the normal and migrate panels, hiding any confirm or countdown
        // panel left from an earlier use.
        SetActive(normalState, true);
        SetActive(migrateState, true);
        SetActive(cdState, false);
        SetActive(confirmState, false);
        ShowCoords(coor);


    }
    void OnMyCityMovedEvent(MyCityMovedEvent evt)
    {
	}

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<MyCityMovedEvent>(OnMyCityMovedEvent);
        TCoreSystem<WorldSys>.Instance.HideCursor();
         
    }

    void OnCountDown(float leftTime, float total, object context)
    {
        // Left time is rounded to whole seconds before formatting.
        m_waitingCountDown.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), 2);
    }

    void OnCDCompleted(object context)
    {
        SetActive(cdState, false);
    }




    void ShowCoords(IntVector2 coor)
    {
        m_coorXTxt.text = coor.x.ToString();
        m_coorYTxt.text = coor.y.ToString();
    }
    /// <summary>
    /// Uses the same key as the two mine windows.
    /// </summary>
    public string GetUniqueWindowKey()
    {
        return "WorldPopUp";
    }


}
