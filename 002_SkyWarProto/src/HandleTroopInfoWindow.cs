/*
 * Popup for one world troop that shows its name, destination and a live arrival countdown, with a
 * recall button for the player's own outbound troops. The troop arrives as the first open
 * parameter and is kept for the countdown, recall and close handlers. Countdown handlers are added
 * on open and removed on close. The window closes itself when the countdown completes or when a
 * recall request answers.
 */
using UnityEngine.UI;
using UnityEngine;
public class HandleTroopInfoWindow : BaseWindow, IUniqueWindow
{
    public Text titleTxt;
    public Text destTitleTxt;
    public Text destCoordTxt;
    public Text timeTitleTxt;
    public Text timeTxt;
    WorldTroop m_currTroop;
    public HandleTroopInfoWindow()
    {

    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        RegistBtnAction("recall", OnClickRecall);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        m_currTroop = theParams[0] as WorldTroop;
        if( m_currTroop == null)
        {
            Debug.LogError("troop is null");
        }


        titleTxt.text = m_currTroop.Name;
        destTitleTxt.text = TextData.GetText(202020);
        destCoordTxt.text = GameUtils.FormatCoordinate(m_currTroop.TargetPoint);
        timeTitleTxt.text = TextData.GetText(202021);

        // Recall is offered only when the troop belongs to the player's city and is not already on
        // a way back. Hiding the button and its separator also shrinks the background from 180 to
        // 130 high.
        bool mine = m_currTroop.RoleId == TCoreSystem<WorldSys>.Instance.MyCityInfo.Id;
        if (m_currTroop.IsInBackWayFromMine || m_currTroop.IsInBackWayFromAttack || !mine)
        { 
            SetActive("recall", false);
            SetActive("line", false);

            RectTransform rt = Find("bg").rectTransform();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 130);
        }
        else
        {
            SetActive("recall", true);
            SetActive("line", true);

            RectTransform rt = Find("bg").rectTransform();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 180);
        }

        CountDown cd = m_currTroop.ArriveCountDown;
        if (cd != null)
        {
            // RefreshNow is called right after the handlers are added, so they can receive the
            // current value at once.
            cd.onCountDown += OnCountDown;
            cd.onComplete += OnCountDownCompleted;
            cd.RefreshNow();
        }
    }

    void OnCountDown(float left, float total, object context)
    {
        // Seconds left are rounded to the nearest whole second, so 12.6 shows as 13.
        timeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(left),2);
    }

    void OnCountDownCompleted(object context)
    {
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        // Removing the same handlers added on open stops a closed window from receiving further
        // ticks or completion callbacks.
        CountDown cd = m_currTroop.ArriveCountDown;
        if(cd != null)
        {
            cd.onCountDown -= OnCountDown;
            cd.onComplete -= OnCountDownCompleted;
        }
    }

    public void OnClickRecall()
    {
        // The window closes whatever the outcome; the success flag and error message are not used.
        TCoreSystem<WorldSys>.Instance.RequestRecallTroop(m_currTroop.Id, (bool succ, string errmsg) =>
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this);
        });
    }

    /// <summary>
    /// The key is a constant, the same for every instance of this window.
    /// </summary>
    public string GetUniqueWindowKey()
    {
        return "WorldPopUp";
    }
}
