/*
 * A pop-up for one queued or building equipment build that lets the player stop it or finish it at
 * once for a shown cost. OnOpenWindow takes a BuildInfo and an EquipmentFactoryInfo as parameters
 * 0 and 1. If that build is being made, it subscribes to the factory's BuildCountDown, which then
 * drives the title time, the progress bar and the cost, and closes the window on completion; a
 * queued build shows its full create time once. OnCloseWindow detaches the handlers. Cancel and
 * finish go through EquipmentFactorySys with callbacks that close the window on success or show
 * the error tip.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;
using SGame;

public class HandleEquipmentFactoryTipWindow: BaseWindow {
	private Text titleTxt;

	private Text waitTipTxt;

	private ProgressBar progressBar;

	private EquipmentFactoryInfo m_facInfo;

	private BuildInfo m_buildInfo;

	private Text chargeTxt;

	/// <summary>
	/// Makes RefreshCost switch to the free label only once per opening.
	/// </summary>
	private bool m_hasFreeMakeDisplayed;

	private Button m_cancelBtn;

	public override void OnCreateWindow() {
		base.OnCreateWindow();

		titleTxt = GetComponentFromChild<Text>("panel/title/Text");
		waitTipTxt = GetComponentFromChild<Text>("panel/Tip");
		chargeTxt = GetComponentFromChild<Text>("panel/consume/cost/Text");

		SetLabel("panel/consume/free", TextData.GetText(201608));

		waitTipTxt.text = TextData.GetText(201126);
		progressBar = GetComponentFromChild<ProgressBar>("panel/progress");

		SetLabel("panel/cancel/Text", TextData.GetText(201106));
		SetLabel("panel/consume/cost/Text1", TextData.GetText(201107));

		m_cancelBtn = GetComponentFromChild<Button>("panel/cancel");

		RegistBtnAction("panel/cancel", OnClickCancel);
		RegistBtnAction("panel/consume", OnClickFinishImmediately);
		RegistBtnAction("panel/close", OnClickCloseBtn);
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
	}

	private void OnClickCancel(Transform tr) {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		TCoreSystem<EquipmentFactorySys>.Instance.CancelBuild(m_buildInfo, m_facInfo.BuildingID, (succ, errmsg) => {
			if (succ) {
				TCoreSystem<UISys>.Instance.CloseWindow(this);
			} else {
				TCoreSystem<UISys>.Instance.ShowTip(errmsg);
			}
		});
	}

	private void OnClickFinishImmediately(Transform tr) {
		TCoreSystem<EquipmentFactorySys>.Instance.FinishImmediately(m_buildInfo, m_facInfo.BuildingID, (succ, errmsg) => {
			if (succ) {
				TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.SPEND_DIAMOND);
				TCoreSystem<UISys>.Instance.CloseWindow(this);
				AppsFlyerMgr.AFEvent(AppsFlyerEvent.CD_craft);
			} else {
				TCoreSystem<UISys>.Instance.ShowTip(errmsg);
			}
		});
	}

	public override void OnOpenWindow (params object[] theParams) {
		base.OnOpenWindow(theParams);
		// Undoes whatever RefreshCost may have changed on the cancel button during an earlier
		// opening.
		m_hasFreeMakeDisplayed = false;
		m_cancelBtn.interactable = true;
		m_cancelBtn.GetComponent<Image>().color = Color.white;
		m_cancelBtn.transform.Find("Text").GetComponent<Text>().text = "stop";

		m_buildInfo = GetParams<BuildInfo>(theParams, 0);
		m_facInfo = GetParams<EquipmentFactoryInfo>(theParams, 1);

		SetActive("panel/consume/free", false);
		SetActive("panel/consume/cost", true);

		if (m_facInfo.IsMaking(m_buildInfo)) {
			progressBar.gameObject.SetActive(true);
			waitTipTxt.gameObject.SetActive(false);
			m_facInfo.BuildCountDown.onComplete += OnCDCompleted;
			m_facInfo.BuildCountDown.onProgress += OnProgress;
			m_facInfo.BuildCountDown.onCountDown += OnCountDown;
			m_facInfo.BuildCountDown.RefreshNow();
		} else {
			titleTxt.text = GameUtils.FormatLeftTimeStr(m_buildInfo.Equip.createTime, TimeFormat.HOUR_MIN_SEC);
			progressBar.gameObject.SetActive(false);
			waitTipTxt.gameObject.SetActive(true);
			// A queued build has not started, so its cost and cancel state come from the full
			// createTime.
			RefreshCost(m_buildInfo.Equip.createTime);
		}
	}

	private void OnClickOK(Transform tr) {
		TCoreSystem<UISys>.Instance.CloseWindow(this);
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		// Handlers are removed whenever a countdown exists, even if this opening never added them;
		// removing a delegate that was never subscribed does nothing in C#.
		if (m_facInfo.BuildCountDown != null) {
			var cd = m_facInfo.BuildCountDown;
			cd.onComplete -= OnCDCompleted;
			cd.onProgress -= OnProgress;
			cd.onCountDown -= OnCountDown;
		}
	}

	void OnProgress (float progress, float leftTime, float totalTime, object context) {
		// The bar shows the complement of the reported progress, e.g. progress 0.25 gives 0.75.
		progressBar.Value = 1 - progress;
	}

	void OnCountDown (float leftTime, float totalTime, object context) {
		titleTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), TimeFormat.HOUR_MIN_SEC);
		RefreshCost(leftTime);
	}

	private void RefreshCost(float leftTime) {
		// 判断免费。
		if (!m_hasFreeMakeDisplayed) {
			// At or below the free-make time, the cost label gives way to the free label and stays
			// that way for this opening.
			if (leftTime <= GameUtils.GetFreeMakeTime()) {
				m_hasFreeMakeDisplayed = true;
				SetActive("panel/consume/free", true);
				SetActive("panel/consume/cost", false);
			}
		}
		// The cost is recomputed from the rounded remaining seconds on every call.
		chargeTxt.text = GameUtils.CalculateFinishCost(Mathf.RoundToInt(leftTime)).ToString();
		// At or below the no-cancel time, the cancel button is disabled, darkened and relabelled
		// through text 100095.
		if (leftTime <= GameUtils.GetTimeCannotCancel()) {
			m_cancelBtn.interactable = false;
			m_cancelBtn.GetComponent<Image>().color = Color.black;
			m_cancelBtn.transform.Find("Text").GetComponent<Text>().text = TextData.GetText(100095, "stop");
		}
	}

	private void OnCDCompleted(object context) {
		TCoreSystem<UISys>.Instance.CloseWindow(this);
	}
}
