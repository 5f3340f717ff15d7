/*
 * Shows a mine that the player's troop is collecting from: its location, the resource left,
 * collection progress and time left. Opening the window requests detail info from the world
 * system. The reply stores the base amount and state start time, then calls RefreshUI, which
 * derives progress from elapsed server time and registers a countdown. From then on, OnCountDown
 * updates the bar and counts on each tick, and completion closes the window. Any earlier countdown
 * is unregistered before a new one is registered, and again on close.
 */
using UnityEngine;
using UnityEngine.UI;


public class HandleMineCollectInfoWindow : BaseWindow, IUniqueWindow {

	private Text titleTxt;
    private Text coordXTxt;
    private Text coordYTxt;
    private Image resIcon;
    private Text resCountTxt;
	private Text progressTxt;
    private Text leftTimeTxt;
    private ProgressBar progressBar;

	private WorldMine m_mine;
	private MineDetailInfo m_detailInfo;
	/// <summary>
	/// Amount the server reported at m_currStateStartTime; the resource left is this minus what has
	/// been dug since.
	/// </summary>
	private int m_baseCount;
	private uint m_currStateStartTime;
	/// <summary>
	/// Countdown owned by this window; set to null on completion so OnCloseWindow skips
	/// unregistering it.
	/// </summary>
	private CountDown m_cd;

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		titleTxt = this.GetComponentFromChild<Text> ("panel/title/label");
        coordXTxt = this.GetComponentFromChild<Text>("panel/normal state/x/num");
        coordYTxt = this.GetComponentFromChild<Text>("panel/normal state/y/num");
		resIcon = this.GetComponentFromChild<Image> ("panel/ziyuan/Image");
		resCountTxt = this.GetComponentFromChild<Text> ("panel/ziyuan/num");
	    progressTxt = this.GetComponentFromChild<Text> ("panel/collect/num");
        leftTimeTxt = this.GetComponentFromChild<Text>("panel/time/num");
        progressBar = this.GetComponentFromChild<ProgressBar>("panel/progress");


        SetLabel("panel/time/time", TextData.GetText(203506));
        SetLabel("panel/Stop/Text", TextData.GetText(203502));

		RegistBtnAction ("panel/close_btn", OnClickClose);
        RegistBtnAction("panel/Stop", OnClickStop);
        RegistBtnAction("panel/hint/Image", OnClickHelp);
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
	}
	

	public override void OnOpenWindow(params object[] theParams){
		base.OnOpenWindow (theParams);

		m_mine = theParams [0] as WorldMine;
        titleTxt.text = m_mine.Name;
        Vector2 pos = m_mine.Position;
        coordXTxt.text = Mathf.RoundToInt(pos.x).ToString();
        coordYTxt.text = Mathf.RoundToInt(pos.y).ToString();
        resIcon.sprite = m_mine.GetResIconSprite();

		// Placeholder until the detail reply arrives; if the request fails, the text stays "0" and
		// only a tip appears.
		resCountTxt.text = "0";

        TCoreSystem<WorldSys>.Instance.RequestMineDetailInfo(m_mine.Id, (bool succ, string errmsg, MineDetailInfo info) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }
            m_detailInfo = info;
            m_baseCount = info.Ammount;
            m_currStateStartTime = info.CurrentStateStartTime;
            RefreshUI();
        });
       
	}
    private void OnClickHelp()
    {
        TCoreSystem<UISys>.Instance.ShowMsg(TextData.GetText(203508));
    }

	void RefreshUI(){
		resCountTxt.text = m_mine.GetCurrentAmmount (m_baseCount, m_currStateStartTime).ToString();


        int troopId = m_detailInfo.Data.stArmySnapshoot.iUidTroop;
        Troop troop = TCoreSystem<TroopSys>.Instance.GetTroop(troopId);
        // Progress is measured against the troop's carrying capacity for this resource type,
        // capped at the amount the mine holds.
        int totalLoad = troop.GetLoads(m_mine.IsGoldMine());
        totalLoad = Mathf.Min(totalLoad, m_baseCount);
		uint startTime = m_currStateStartTime;

		uint currServerTs = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();

		int passedTime = 0;
		// If the server clock is still behind the start time, elapsed time stays 0 instead of
		// wrapping through uint subtraction.
		if (currServerTs > startTime) {
			passedTime = (int)(currServerTs - startTime);
		}

        // Dividing by 3600 turns the hourly dig rate into a per-second rate, matching the server
        // timestamps in seconds.
        float speed = (m_mine.GetDiggestSpeed()/3600.0f);
        Debug.Log("speed:" + speed);
        // Example: a speed of 0.5 per second over 100 seconds gives 50. The result is clamped to
        // totalLoad so the count never shows more than the capacity.
        int way =Mathf.FloorToInt(passedTime * speed);
        if (way > totalLoad)
        {
            way = totalLoad;
        }
        progressTxt.text = EZFunTools.LinkStr(way, "/", totalLoad);

        float progress = (float)way / totalLoad;
        progressBar.Value = progress;

        // Time needed to fill the load at this speed. For example, a load of 120 at 0.5 per second
        // takes 240 seconds, and the countdown starts at 240 minus the time already passed.
        int totalTime = Mathf.RoundToInt(totalLoad / speed);
        RegisterCD(totalTime, totalTime - passedTime);

	}

    void RegisterCD(int totalTime, int leftTime)
    {
        if (m_cd != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_cd);
        }
        m_cd = TCoreSystem<CountdownSys>.Instance.Register(leftTime, 1, null);
        // The full duration is stored separately because the leftTime passed to Register is only
        // the remaining part.
        m_cd.TotalTime = totalTime;
        m_cd.onCountDown += OnCountDown;
        m_cd.onComplete += OnCountDownCompleted;
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        if (m_cd != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_cd);

        }
    }

    void OnCountDown(float leftTime, float totalTime, object context)
    {
        // Example: 60 of 240 seconds left gives 0.25, so the bar shows 0.75.
        float percent = leftTime / totalTime;
        progressBar.Value = 1 - percent;
        leftTimeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime),2);


        // Elapsed time is rebuilt from the countdown here rather than from the server clock.
        float passedTime = totalTime - leftTime;
        float speed = (m_mine.GetDiggestSpeed() / 3600.0f);

        int way = Mathf.RoundToInt(passedTime * speed);

        int troopId = m_detailInfo.Data.stArmySnapshoot.iUidTroop;
        Troop troop = TCoreSystem<TroopSys>.Instance.GetTroop(troopId);
        int totalLoad = troop.GetLoads(m_mine.IsGoldMine());
        totalLoad = Mathf.Min(totalLoad, m_baseCount);
        if (way > totalLoad)
        {
            way = totalLoad;
        }


        progressTxt.text = EZFunTools.LinkStr(way, "/", totalLoad);

        // Resource left is the base amount minus what this troop has dug.
        resCountTxt.text = (m_baseCount - way).ToString();
       
    }

    void OnCountDownCompleted(object context)
    {

        // Cleared so OnCloseWindow's null check skips the finished countdown.
        m_cd = null;
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

	private void OnClickStop()
    {

        if (m_detailInfo == null)
        {
            Debug.LogError("m_detailInfo is null");
            return;
        }
        // The recall uses the army id, while progress uses the troop id from the same snapshot.
        int armyId = m_detailInfo.Data.stArmySnapshoot.iUidArmy;
        // The window closes only on success; a failed recall leaves it open with no message.
        TCoreSystem<WorldSys>.Instance.RequestRecallTroop(armyId, (bool succ, string errmsg) => {
            if (succ)
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this);
            }
        });

    }
    /// <summary>
    /// Shares the "WorldPopUp" key with the mine info and move-city windows.
    /// </summary>
    public string GetUniqueWindowKey()
    {
        return "WorldPopUp";
    }
}
