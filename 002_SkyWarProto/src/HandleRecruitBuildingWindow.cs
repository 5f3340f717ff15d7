/*
 * Drives the recruit building window, which has a gold recruit panel and a diamond recruit panel.
 * On open it reads the recruit table row for the building's level and fills both panels' text and
 * cost buttons. It also starts a countdown while the diamond free-recruit timer still has time
 * left. Clicks are routed by the sender's name. A recruit click checks the bag count of the
 * required item, sends the request and redraws the affected panel in the callback. Countdown ticks
 * rewrite the remaining-time label, and completion unregisters the countdown and redraws the
 * diamond panel and its button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zenrelin;
using SGame;

public class HandleRecruitBuildingWindow : BuildingWindowBase
{
	private ResBuildingRecruit m_upgrade_info;
	/// <summary>
	/// Enabled on open and disabled on close; each element is used without a null check, so every
	/// slot must be assigned.
	/// </summary>
	public GameObject[] particlesEffects;
	/// <summary>
	/// Handle of the registered diamond free-time countdown, or null before the first registration.
	/// </summary>
	private CountDown m_countDown;

	#region OVERRIDE
	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		InitWindowdetail();
		if (particlesEffects != null) {
			for (int i = 0; i < particlesEffects.Length; i++) {
				GameObject item = particlesEffects [i];
				item.SetActive (true);
			}
		}
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		if (particlesEffects != null) {
			for (int i = 0; i < particlesEffects.Length; i++) {
				GameObject item = particlesEffects [i];
				item.SetActive (false);
			}
		}
	}

	public override void RefreshWindow(params object[] theParams)
	{
		base.RefreshWindow(theParams);
	}

	protected override void InitWindowdetail()
	{
		base.InitWindowdetail();
		// InitData comes first because both button setups read material ids and counts from
		// m_upgrade_info.
		InitData();
		InitGoldRecruitInfo();
		InitDiamondRecruitInfo();
		InitGoldRecruitBtn();
		InitDiamondRecruitBtn();
		InitCountDown();
	}
	#endregion

	#region INIT
	private void InitData()
	{
		m_upgrade_info = (ResBuildingRecruit)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingRecruitList>(m_data.Level);
	}
	#endregion

	#region INTERACTIVE
	/// <summary>
	/// Maps sender GameObject names to switch cases; other names only trigger the click sound
	/// below.
	/// </summary>
	private static Dictionary<string,int> s_pointerClickEvents = new Dictionary<string,int> (3){
		{"close_btn",0},
		{"btn_list",1},
		{"btn_recruit",2}
	};
	public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
	{
		string name = sender.name;
		int point;
		if (name != null && s_pointerClickEvents.TryGetValue (name, out point)) {
			switch (point) {
			case 0:
				TCoreSystem<UISys>.Instance.CloseWindow(this);
				break;
			case 1:
				OnClickListBtn(data.ToString());
				break;
			case 2:
				OnClickRecruit(data.ToString());
				break;
			}
		}

		//播音效
		if (sender.name == "close_btn")
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		else
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
	}

	private void InitGoldRecruitInfo()
	{
		Transform goldBG = Find ("panelRight/right/gold_recruit");
		SetLabel (goldBG.Find ("btn_list/Text"), TextData.GetText (201602));
		SetLabel (goldBG.Find ("describe/label"), TextData.GetText (201603));
		// The gold panel always shows its remaining-time label, while the diamond panel hides its
		// label when no free time is left.
		SetLabel (goldBG.Find ("remain_times/label"), HeroRecruitSys.Instance.GetGoldCountDownStr());
	}

	private void InitDiamondRecruitInfo()
	{
		Transform diamondBG = Find ("panelRight/right/diamond_recruit");
		SetLabel (diamondBG.Find ("btn_list/Text"), TextData.GetText (201602));
		SetLabel (diamondBG.Find ("describe/label"), TextData.GetText (201604));

		// The remaining-times row is visible only while the diamond free time is above zero.
		if (HeroRecruitSys.Instance.GetDiamondFreeLeftTime () > 0) {
			SetActive (diamondBG.Find ("remain_times"), true);
			SetLabel (diamondBG.Find ("remain_times/label"), HeroRecruitSys.Instance.GetDiamondCountDownStr ());
		}
		else {
			SetActive (diamondBG.Find ("remain_times"), false);
		}
	}

	private void InitGoldRecruitBtn()
	{
		Transform goldRecruitBtn = Find ("panelRight/right/gold_recruit/btn_recruit");
		ResItem needItem = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList> (m_upgrade_info.GoldMaterialId) as ResItem;
		LoadIcon (goldRecruitBtn.Find ("Image"), "Item/", needItem.icon);
		SetLabel (goldRecruitBtn.Find ("Text"), "x" + m_upgrade_info.GoldMaterialNum);
	}

	private void InitDiamondRecruitBtn()
	{
		Transform diamondRecruitBtn = Find ("panelRight/right/diamond_recruit/btn_recruit");
		ResItem needItem = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList> (m_upgrade_info.DiamondMaterialId) as ResItem;
		string btnText = string.Empty;
		HeroRecruitSys.RecruitType type = HeroRecruitSys.Instance.GetCurDiamondRecruitType();
		LoadIcon (diamondRecruitBtn.Find ("Image"), "Item/", needItem.icon);
		// There are three diamond states. DiamondHalf shows the discount block with the full price
		// and an integer-halved price, for example 25 gives "x25" and "x12". DiamondFree shows
		// text 201608. Any other type shows the full price.
		if (type == HeroRecruitSys.RecruitType.DiamondHalf) {
			SetActive (diamondRecruitBtn.Find ("price"), false);
			SetActive (diamondRecruitBtn.Find ("discount"), true);
			SetLabel (diamondRecruitBtn.Find ("discount/full_price"), "x" + m_upgrade_info.DiamondMaterialNum);
			SetLabel (diamondRecruitBtn.Find ("discount/discount_price"), "x" + (m_upgrade_info.DiamondMaterialNum / 2));
		}
		else {
			SetActive (diamondRecruitBtn.Find ("price"), true);
			SetActive (diamondRecruitBtn.Find ("discount"), false);
			if (type == HeroRecruitSys.RecruitType.DiamondFree) {
				btnText = TextData.GetText (201608);
			}
			else {
				btnText = "x" + m_upgrade_info.DiamondMaterialNum;
			}
			SetLabel (diamondRecruitBtn.Find ("price"), btnText);
		}
	}
	#endregion

	#region EVENTS
	protected override void OnClickUpgrade(Transform trans)
	{
		base.OnClickUpgrade(trans);
		TCoreSystem<UISys>.Instance.OpenWindow("hero/building_recruit_upgrade_window", true, UILayer.Dynamic, m_currentBuilding);
	}

	private void OnClickRecruit(string type)
	{
		if (type == "diamond") {
			HeroRecruitSys.RecruitType curType = HeroRecruitSys.Instance.GetCurDiamondRecruitType ();
			// DiamondRecruit needs the full count, and DiamondHalf needs half of it as a float.
			// With 25 required, a bag holding 12 fails the 12.5 check and 13 passes. Other types,
			// such as DiamondFree, skip the check.
			if (
				(BagSys.Instance.GetItemNumByID (m_upgrade_info.DiamondMaterialId) < m_upgrade_info.DiamondMaterialNum && curType == HeroRecruitSys.RecruitType.DiamondRecruit) ||
				(BagSys.Instance.GetItemNumByID (m_upgrade_info.DiamondMaterialId) < m_upgrade_info.DiamondMaterialNum * 0.5f && curType == HeroRecruitSys.RecruitType.DiamondHalf)) {
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100040, BagSys.Instance.GetItemName(m_upgrade_info.DiamondMaterialId)));
				return;
			}
			// The callback redraws the diamond panel, its button and the countdown, because a
			// recruit can change the current diamond recruit type and the free timer.
			HeroRecruitSys.Instance.SendRecruit (curType, delegate() {
				InitDiamondRecruitInfo ();
				InitDiamondRecruitBtn ();
				InitCountDown ();
				AppsFlyerMgr.AFEvent(AppsFlyerEvent.gacha_gold);
			});
		} else if (type == "gold") {
			if (BagSys.Instance.GetItemNumByID (m_upgrade_info.GoldMaterialId) < m_upgrade_info.GoldMaterialNum) {
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100040, BagSys.Instance.GetItemName(m_upgrade_info.GoldMaterialId)));
				return;
			}
			// The gold callback refreshes only the gold info panel.
			HeroRecruitSys.Instance.SendRecruit (HeroRecruitSys.RecruitType.GoldRecruit, delegate() {
				InitGoldRecruitInfo ();
				AppsFlyerMgr.AFEvent(AppsFlyerEvent.gacha_gem);
			});
		}
    }

    private void OnClickListBtn(string str)
	{
		HeroRecruitSys.RecruitType type;
		// Any string other than "diamond" is treated as the gold list.
		if (str == "diamond") {
			type = HeroRecruitSys.Instance.GetCurDiamondRecruitType ();
		} else {
			type = HeroRecruitSys.RecruitType.GoldRecruit;
		}
		// The preview window is opened with the hero id list from the server response.
		HeroRecruitSys.Instance.SafeOpenRecruitListWindow(type, delegate(SkyWarProto.CSHeroRecruitListRsp list) {
			TCoreSystem<UISys>.Instance.OpenWindow("hero/recruit_preview_window", true, UILayer.Dynamic, list.aiHeroRecuritList);
		});
	}
    #endregion

	private void InitCountDown()
	{
		float leftFreeTime = HeroRecruitSys.Instance.GetDiamondFreeLeftTime ();
		if (leftFreeTime > 0f) {
			RegistCountDown ();
		} else {
			UnRegistCountDown ();
		}
	}

	private void RegistCountDown()
	{
		float leftFreeTime = HeroRecruitSys.Instance.GetDiamondFreeLeftTime ();
		// Any existing countdown is unregistered first, so two countdowns never drive the same
		// label.
		if (m_countDown != null) {
			UnRegistCountDown ();
		}

		// Registers a countdown for the remaining free seconds, with a second argument of 1, and
		// hooks the tick and completion handlers.
		m_countDown = TCoreSystem<CountdownSys>.Instance.Register (leftFreeTime, 1f);
		m_countDown.onComplete += OnComplete;
		m_countDown.onCountDown += OnCountDown;
	}

	private void UnRegistCountDown()
	{
		// Hides the remaining-time row whether or not a countdown was registered.
		SetActive (Find ("panelRight/right/diamond_recruit/remain_times"), false);
		if (m_countDown != null) {
			TCoreSystem<CountdownSys>.Instance.UnRegister (m_countDown);
		}
	}

	/// <summary>
	/// On each tick, the row is shown again if hidden, and the label text comes from HeroRecruitSys
	/// rather than from left_time.
	/// </summary>
	private void OnCountDown (float left_time, float delta_time, object context)
	{
		Transform countDownTrans = Find ("panelRight/right/diamond_recruit/remain_times");
		if (!countDownTrans.gameObject.activeSelf) {
			SetActive (countDownTrans, true);
		}
		SetLabel (countDownTrans.Find ("label"), HeroRecruitSys.Instance.GetDiamondCountDownStr ());
	}

	/// <summary>
	/// When the free time ends, the row is hidden and the diamond panel and button are redrawn so
	/// they show the new recruit type.
	/// </summary>
	private void OnComplete (object context)
	{
		UnRegistCountDown ();
		InitDiamondRecruitInfo ();
		InitDiamondRecruitBtn ();
	}
}
