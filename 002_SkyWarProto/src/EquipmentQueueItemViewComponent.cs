/*
 * Shows one slot of the equipment build queue in one of four states: empty, queued, being built or
 * finished. RenderEmpty, RenderBuildInfo and RenderProducedEquip each activate one state frame and
 * hide the others. FactoryInfo must be assigned before RenderBuildInfo, which checks whether this
 * slot's build is the one being made. If it is, RenderBuildInfo subscribes to the factory's shared
 * BuildCountDown for the time text, the progress mask and completion, and Clean removes those
 * subscriptions. Cancel, completion and pick are reported through events carrying the view itself,
 * and tapping a queued or building icon opens a tip window for this build.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class EquipmentQueueItemViewComponent : BaseUI {
	private static string QUALITY_PREFAB_PATH_REF = "UI/FX/pfb/";

	/// <summary>
	/// Each of the three events passes this view, so a listener can tell which slot raised it.
	/// </summary>
	public delegate void OnCancel(EquipmentQueueItemViewComponent vc);
	public event OnCancel onCancel;

	public delegate void OnBuildComplete(EquipmentQueueItemViewComponent vc);
	public event OnBuildComplete onComplete;

	public delegate void OnPick(EquipmentQueueItemViewComponent vc);
	public event OnPick onPick;

	private GameObject emptyStateObj;

	private GameObject enqueueStateObj;

	private GameObject buildingStateObj;

	private GameObject completedStateObj;

	/// <summary>
	/// Index 0 is the queued icon, 1 the building icon and 2 the completed model; SetIcon writes
	/// the same sprite to all three.
	/// </summary>
	private Image[] icons;

	/// <summary>
	/// Public fields set by RenderBuildInfo and RenderProducedEquip, read by listeners that receive
	/// this view.
	/// </summary>
	public BuildInfo buildInfo;

	public UserEquipment userEquip;

	private Text leftTimeLabel;

	private Text needTimeLabel;

	private Transform qualityParentTr;

	private Transform completdFxParentTr;

	private GameObject m_clickFx;

	private static Dictionary<int, string> QUALITY_PREFAB_PATH_DICT;

	private static Dictionary<int, string> COMPLETE_PREFAB_PATH_DICT;

	private Image progressMask;

	/// <summary>
	/// 品质最闪亮的背景
	/// </summary>
	private Image qualityBg;

	/// <summary>
	/// Lets OnCountDown switch the free-make effect on only once per building render;
	/// RenderBuildInfo resets it.
	/// </summary>
	private bool m_hasShownCanFreeMakeEffect;

	void Awake() {
		Transform tr = transform;
		emptyStateObj = tr.Find ("box/empty_frame").gameObject;
		enqueueStateObj = tr.Find ("box/enqueue_frame").gameObject;
		buildingStateObj = tr.Find ("box/build_frame").gameObject;
		completedStateObj = tr.Find ("box/complete_frame").gameObject;

		m_clickFx = tr.Find ("box/complete_frame/fx_dianji").gameObject;

		icons = new Image[] {
			tr.GetComponentFromChild<Image>("box/enqueue_frame/icon"), 
			tr.GetComponentFromChild<Image>("box/build_frame/icon"), 
			tr.GetComponentFromChild<Image>("box/complete_frame/model")
		};

		leftTimeLabel = tr.GetComponentFromChild<Text>("box/build_frame/time");
		needTimeLabel = tr.GetComponentFromChild<Text>("box/enqueue_frame/time");
		qualityParentTr = tr.Find("box/quality");
		completdFxParentTr = tr.Find("box/complete_frame");

		// The queued and building icons open the info tip, while the completed model triggers a
		// pick instead.
		Button btn = tr.GetComponentFromChild<Button>("box/enqueue_frame/icon");
		btn.onClick.AddListener (OnClickShowInfo);

		btn = tr.GetComponentFromChild<Button>("box/build_frame/icon");
		btn.onClick.AddListener (OnClickShowInfo);

		btn = tr.GetComponentFromChild<Button>("box/complete_frame/model");
		btn.onClick.AddListener (OnClickPick);

		progressMask = tr.GetComponentFromChild<Image>("box/build_frame/mask");
		qualityBg = tr.GetComponentFromChild<Image>("box/quality");
	}

	public EquipmentFactoryInfo FactoryInfo {
		get;
		set;
	}

	/// <summary>
	/// A null sprite returns early and leaves the previous sprites. Otherwise each icon's sibling
	/// ico_glow gets the same sprite, plus the quality colour on both the image and its Outline.
	/// </summary>
	private void SetIcon(ResEquipment equip) {
		var sprite = GameUtils.LoadEquipmentIcon(equip);
		if (sprite == null) {
			return;
		}
		for (int index = 0; index < icons.Length; index++) {
			icons[index].sprite = sprite;

			var iconGlow = icons[index].transform.parent.GetComponentFromChild<Image>("ico_glow");
			iconGlow.sprite = sprite;
			Color col = equip.GetQualityColor();
			iconGlow.color = col;
			var outline = iconGlow.GetComponent<Outline>();
			outline.effectColor = col;
		}
	}

	public void RenderProducedEquip(UserEquipment userEquip) {
		emptyStateObj.SetActive(false);
		enqueueStateObj.SetActive(false);
		buildingStateObj.SetActive(false);
		completedStateObj.SetActive(true);
		qualityBg.gameObject.SetActive(true);
		m_clickFx.SetActive(false);

		this.userEquip = userEquip;
		SetIcon(userEquip.Equip);

		// The quality background is copied from the candidate child for this colour index.
		int colorIndex = userEquip.Equip.GetQualityColorIndex();
		string path = "box/quality_bg_condidates/quality_bg_" + colorIndex;
		var qualitBg = transform.GetComponentFromChild<Image>(path);
		qualityBg.sprite = qualitBg.sprite;
	}

	public void RenderBuildInfo(BuildInfo bi) {
		// Only the build that FactoryInfo reports as being made gets the building frame and
		// countdown; any other build shows as queued.
		bool isMaking = FactoryInfo.IsMaking(bi);
		emptyStateObj.SetActive(false);
		enqueueStateObj.SetActive(!isMaking);
		buildingStateObj.SetActive(isMaking);
		completedStateObj.SetActive(false);
		qualityBg.gameObject.SetActive(true);
		m_clickFx.SetActive(false);

		buildInfo = bi;

		// The free-make effect is cleared first; each branch below turns it back on when the time
		// fits.
		SetActive("box/fx_canFreeMake", false);

		if (isMaking) {
			m_hasShownCanFreeMakeEffect = false;
			// The countdown belongs to FactoryInfo, not to this view, so each subscription here
			// needs the matching removal in Clean. RefreshNow pushes the current values
			// immediately instead of waiting for the next tick.
			var cd = FactoryInfo.BuildCountDown;
			cd.onCountDown += OnCountDown;
			cd.onComplete += OnComplete;
			cd.onProgress += OnProgress;
			cd.RefreshNow();
		} else {
			needTimeLabel.text = TextData.GetText(201126);
			// A queued build whose whole createTime is within the free-make time shows the effect
			// straight away.
			if (bi.Equip.createTime <= GameUtils.GetFreeMakeTime()) {
				SetActive("box/fx_canFreeMake", true);
			}
		}

		SetIcon(bi.Equip);

		int colorIndex = bi.Equip.GetQualityColorIndex();
		string path = "box/quality_bg_condidates/quality_bg_" + colorIndex;
		var qualitBg = transform.GetComponentFromChild<Image>(path);
		qualityBg.sprite = qualitBg.sprite;
	}

	/// <summary>
	/// Same lookup shape as GetQualitPrefabPath but with completion effect names: IDs 2–9, two per
	/// name, and null for anything else.
	/// </summary>
	private string GetCompletedFxPrefabPath(int qualityID) {
		if (COMPLETE_PREFAB_PATH_DICT == null) {
			var dict = new Dictionary<int, string>();
			dict.Add(2, "fx_pingji_wancheng_lv");
			dict.Add(3, "fx_pingji_wancheng_lv");
			dict.Add(4, "fx_pingji_wancheng_lan");
			dict.Add(5, "fx_pingji_wancheng_lan");
			dict.Add(6, "fx_pingji_wancheng_zi");
			dict.Add(7, "fx_pingji_wancheng_zi");
			dict.Add(8, "fx_pingji_wancheng_cheng");
			dict.Add(9, "fx_pingji_wancheng_cheng");
			COMPLETE_PREFAB_PATH_DICT = dict;
		}
		string prefabName = null;
		COMPLETE_PREFAB_PATH_DICT.TryGetValue(qualityID, out prefabName);

		if (prefabName == null) {
			return null;
		}
		return QUALITY_PREFAB_PATH_REF + prefabName + ".prefab";
	}

	private string GetQualitPrefabPath(int qualityID) {
		if (QUALITY_PREFAB_PATH_DICT == null) {
			var dict = new Dictionary<int, string>();
			dict.Add(2, "fx_pingji_xiao_lv");
			dict.Add(3, "fx_pingji_xiao_lv");
			dict.Add(4, "fx_pingji_xiao_lan");
			dict.Add(5, "fx_pingji_xiao_lan");
			dict.Add(6, "fx_pingji_xiao_zi");
			dict.Add(7, "fx_pingji_xiao_zi");
			dict.Add(8, "fx_pingji_xiao_cheng");
			dict.Add(9, "fx_pingji_xiao_cheng");
			QUALITY_PREFAB_PATH_DICT = dict;
		}
		string prefabName = null;
		QUALITY_PREFAB_PATH_DICT.TryGetValue(qualityID, out prefabName);

		if (prefabName == null) {
			return null;
		}
		return QUALITY_PREFAB_PATH_REF + prefabName + ".prefab";
	}

	public void RenderEmpty() {
		emptyStateObj.SetActive(true);
		enqueueStateObj.SetActive(false);
		buildingStateObj.SetActive(false);
		completedStateObj.SetActive(false);
		qualityBg.gameObject.SetActive(false);
		m_clickFx.SetActive(false);
	}

	void OnCountDown (float leftTime, float totalTime, object context) {
		// The remaining time is rounded to whole seconds before formatting, e.g. 59.6 becomes 60.
		leftTimeLabel.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), TimeFormat.HOUR_MIN_SEC);

		// The effect turns on once the remaining time drops below the free-make time; the flag
		// stops later ticks from repeating this.
		if (!m_hasShownCanFreeMakeEffect && leftTime < GameUtils.GetFreeMakeTime()) {
			SetActive("box/fx_canFreeMake", true);
			m_hasShownCanFreeMakeEffect = true;
		}
	}

	void OnProgress (float progress, float leftTime, float totalTime, object context) {
		// The reported progress fraction goes straight into the mask's fill amount.
		progressMask.fillAmount = progress;
	}

	void OnComplete (object context) {
		if (onComplete != null) {
			onComplete(this);
		}
	}

	public void Clean() {
		// Unsubscribes only when a build was rendered and FactoryInfo still reports it as being
		// made, the same condition under which RenderBuildInfo subscribed.
		if (buildInfo != null && FactoryInfo.IsMaking(buildInfo)) {
			var cd = FactoryInfo.BuildCountDown;
			cd.onComplete -= OnComplete;
			cd.onCountDown -= OnCountDown;
			cd.onProgress -= OnProgress;
		}
	}

	public void OnClickCancel() {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		if (onCancel != null) {
			onCancel(this);
		}
	}

	public void OnClickPick() {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		// The click effect is shown before listeners run; every Render method hides it again.
		m_clickFx.SetActive(true);
		if (onPick != null) {
			onPick(this);
		}
	}

	private void OnClickShowInfo() {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		// BuildInfo and FactoryInfo are passed as parameters 0 and 1, the order in which
		// HandleEquipmentFactoryTipWindow.OnOpenWindow reads its BuildInfo and
		// EquipmentFactoryInfo.
		TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_tip_window", true, UILayer.Dynamic, buildInfo, FactoryInfo);
	}
}
