/*
 * Base window for a building's detail panel: shows its name, level and model icon and switches the
 * action buttons between an idle layout and an upgrading layout with a live countdown.
 * OnCreateWindow finds or instantiates the shared building_window_base panel into m_root.
 * OnOpenWindow takes the Building from the first parameter, wires the buttons and subscribes to
 * upgrade events, and OnCloseWindow undoes both. Each refresh runs InitData before InitBtns, which
 * picks the layout through SetUpgradeStatus. Subclasses can drop the panel via
 * NeedShowUpgradePanel and add content via InitWindowdetail and OnClickUpgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;
using zenrelin;
using SGame;

/// <summary>
/// 建筑界面
/// </summary>
public class BuildingWindowBase : BaseWindow, IExecuteLastWindowFunc
{
	/// <summary>
	/// Root of the shared panel; all button, label and progress lookups are relative to it. It
	/// stays null when NeedShowUpgradePanel is false.
	/// </summary>
	protected Transform m_root;
	protected Building m_currentBuilding;

	private ProgressBar m_upgradeProgresBar;
	protected BuildingInfo m_data;
	protected ResBuildingShop m_build_info;
	protected ResBuildingUpgrade m_upgrade_cfg;

	/// <summary>
	/// Never reset, so button actions are registered once per window instance however often it is
	/// opened.
	/// </summary>
	private bool m_addedUITrigger;
	/// <summary>
	/// Held so UnRegistUpgradeCountDown can detach the same three handlers it attached.
	/// </summary>
	private CountDown m_upgradeCountDown;

	/// <summary>
	/// 打开页面后显示面板
	/// </summary>
	/// <param name="theParams"></param>
	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		// The as-cast gives null for anything that is not a Building.
		this.m_currentBuilding = theParams [0] as Building;

		SetActive ("panelLeft/left/building_window_base/model", true);
		AddUITrigger ();

        // For buildings that cannot move, the move button is hidden and the upgrade button takes
        // FIXED_UPGRADE_BTN_POS. Its animator's from and to positions take that x but keep their
        // own y and drop z, e.g. a fromPosition of (200, 50, 5) becomes (-10, 50, 0).
        if (this.m_root != null)
        {
            bool isMovable = this.m_currentBuilding.Config.isMovable;
            SetActive(this.m_root.Find("move_btn"), isMovable);
            if (!isMovable)
            {
                Transform upgradeTrans = this.m_root.Find("upgrade_btn");
                upgradeTrans.localPosition = FIXED_UPGRADE_BTN_POS;
                GeneralUIAnimator animator = upgradeTrans.GetComponent<GeneralUIAnimator>();
                animator.fromPosition = new Vector3(FIXED_UPGRADE_BTN_POS.x, animator.fromPosition.y, 0f);
                animator.toPosition = new Vector3(FIXED_UPGRADE_BTN_POS.x, animator.toPosition.y, 0f);
            }
        }

		//监听
		TCoreSystem<EventSys>.Instance.AddListener<BuildingUpgradeStartedEvent> (OnBuildingUpgradeStartedEvent);
		TCoreSystem<EventSys>.Instance.AddListener<BuildingUpgradeCompletedEvent> (OnBuildingUpgradeCompletedEvent);
		TCoreSystem<EventSys>.Instance.AddListener<TapSceneEvent> (OnTapSceneEvent);

		this.ShowBuildingIconIfNeeds ();
	}

    protected readonly Vector3 FIXED_UPGRADE_BTN_POS = new Vector3(-10f, -170f, 0f);
    /// <summary>
    /// Shows the building's initModel icon on the model child, only when NeedShowUpgradePanel is
    /// true, since m_root exists only then.
    /// </summary>
    protected void ShowBuildingIconIfNeeds()
    {
        if(NeedShowUpgradePanel)
        {
            string modelIcon = this.m_currentBuilding.Config.initModel;
            UIUtility.SetBuildingModelIcon(this.m_root.FindChild("model"), modelIcon);
        }
    }

    protected virtual bool IsNeedMoveCamera
    {
        get { return true; }
    }

    /// <summary>
    /// Calls BaseWindow.OnOpenWindow directly, letting a subclass that overrides OnOpenWindow skip
    /// this class's model, button and listener setup.
    /// </summary>
    protected void BaseOnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
    }

    /// <summary>
    /// Reuses an existing building_window_base child or instantiates the prefab under
    /// panelLeft/left with unit scale and zero position. The rename is needed because Instantiate
    /// appends "(Clone)", while the model is addressed by the path
    /// panelLeft/left/building_window_base/model.
    /// </summary>
    private void InitBuildingBase()
    {
        this.m_root = this.Find("panelLeft/left/building_window_base");
        if(this.m_root == null)
        {
            GameObject resource = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/building_window_base.prefab", typeof(GameObject)) as GameObject;
            GameObject go = GameObject.Instantiate(resource) as GameObject;
            go.transform.SetParent(this.Find("panelLeft/left"));
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            this.m_root = go.transform;
            this.m_root.name = "building_window_base";
        }

        Transform closeTrans = this.Find("panelRight/right/close_btn");
        if (closeTrans != null)
        {
            RegistBtnAction(closeTrans, OnClickCloseBtn);
        }

        this.m_upgradeProgresBar = UIUtility.GetComponentFromChild<ProgressBar>(this.m_root, "upgrade_progress/time/process");
    }

    /// <summary>
    /// Matches by Info.Id and only redraws data, buttons and name, switching to the upgrading
    /// layout once the building reports IsUpgrading.
    /// </summary>
    private void OnBuildingUpgradeStartedEvent(BuildingUpgradeStartedEvent evt) 
	{
		if (evt.TheBuilding.Info.Id == m_currentBuilding.Info.Id) 
		{
			RefreshUpgradeInfo ();
		}
	}

	/// <summary>
	/// Matches by m_SerialID and runs the full RefreshWindow, including the virtual
	/// InitWindowdetail.
	/// </summary>
	private void OnBuildingUpgradeCompletedEvent(BuildingUpgradeCompletedEvent evt) 
	{
		if (evt.Building.m_SerialID == m_currentBuilding.m_SerialID)
		{
            // refresh panel
			RefreshWindow ();
        }
	}

    private void OnTapSceneEvent(TapSceneEvent evt)
    {
    }

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		this.SetActive ("panelLeft/left/building_window_base/model", false);
		m_currentBuilding = null;
		TCoreSystem<EventSys>.Instance.RemoveListener<BuildingUpgradeStartedEvent> (OnBuildingUpgradeStartedEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<BuildingUpgradeCompletedEvent> (OnBuildingUpgradeCompletedEvent);
		TCoreSystem<EventSys>.Instance.RemoveListener<TapSceneEvent>(OnTapSceneEvent);
		// Detaching the countdown stops its ticks from writing into this window after close.
		UnRegistUpgradeCountDown ();
	}

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
        // Only then is m_root set; otherwise it remains null and no panel code may touch it.
        if (this.NeedShowUpgradePanel)
        {
            this.InitBuildingBase();
        }

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(this.transform.Find("panelLeft"), UIAniType.BuildingLeft);
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(this.transform.Find("panelRight"), UIAniType.BuildingRight);
    }

    /// <summary>
    /// Gates InitBuildingBase, the button wiring in AddUITrigger and ShowBuildingIconIfNeeds.
    /// </summary>
    protected virtual bool NeedShowUpgradePanel
    {
        get { return true; }
    }

    public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();
	}

	public override void RefreshWindow (params object[] theParams)
	{
		base.RefreshWindow (theParams);
        RefreshUpgradeInfo();
        this.InitWindowdetail();
    }

    /// <summary>
    /// Lighter refresh used by upgrade events, the cancel callback and countdown completion; unlike
    /// InitWindowdetail it does not check m_currentBuilding for null.
    /// </summary>
    private void RefreshUpgradeInfo()
	{
		InitData ();
		InitBtns ();
		InitName ();
	}


    protected virtual void InitWindowdetail()
    {
        if (this.m_currentBuilding != null)
        {
            this.InitData();
            this.InitStaticText();
            this.InitName();
            this.InitBtns();
        }
    }

    /// <summary>
    /// Must run before InitBtns, InitName or SetUpgradeStatus, which read these fields. The upgrade
    /// entry is found by the id BuildingSys derives from the config ID and current level, so it
    /// changes with each level.
    /// </summary>
    protected virtual void InitData()
    {
        this.m_data = this.m_currentBuilding.Info;
        this.m_build_info = this.m_data.Config;
        this.m_upgrade_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(this.m_currentBuilding.Config.ID, this.m_data.Level)) as ResBuildingUpgrade;
    }

	private void AddUITrigger ()
	{
		if (m_addedUITrigger)
		{
			return;
		}

		m_addedUITrigger = true;

        if (this.NeedShowUpgradePanel)
        {
            this.RegistBtnAction(m_root.Find("upgrade_btn"), ClickUpgrade);
            this.RegistBtnAction(m_root.Find("cancle_btn"), ClickCancleUpgrade);
            this.RegistBtnAction(m_root.Find("finish_btn"), ClickFinishImmediately);
            this.RegistBtnAction(m_root.Find("free_btn"), ClickFreeUpgrade);
            this.RegistBtnAction(m_root.Find("restore_btn"), ClickRestore);
            this.RegistBtnAction(m_root.Find("move_btn"), ClickMove);
        }
    }

	private void ClickClose (Transform trans)
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
	}

	private void ClickUpgrade (Transform trans)
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        OnClickUpgrade(trans);
	}

    protected virtual void OnClickUpgrade(Transform trans)
    {
    }

	/// <summary>
	/// Cancelling waits for confirmation. The action goes into the static
	/// HandleConfirmWindow.m_confirm_callback, shared by all callers, before the dialog opens with
	/// text 202904. When BuildingSys answers, RefreshUpgradeInfo redraws the buttons.
	/// </summary>
	private void ClickCancleUpgrade (Transform trans)
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        HandleConfirmWindow.m_confirm_callback = () =>
		{
			TCoreSystem<BuildingSys>.Instance.CancleUpgrade (this.gameObject, m_data.Id, delegate {
				RefreshUpgradeInfo ();
			});
		};
		TCoreSystem<UISys>.Instance.OpenWindow ("Common/confirm_ui_window", true, UILayer.Forground, TextData.GetText (202904));
	}

	private void ClickFinishImmediately (Transform trans)
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // An equal count suffices: cost 50 with 50 of item 10020 proceeds, while 49 shows tip
        // 100010.
        if (TCoreSystem<BuildingSys>.Instance.GetFinishUpgradeCost(m_currentBuilding) > TCoreSystem<BagSys>.Instance.GetItemNumByID (10020))
		{
			TCoreSystem<UISys>.Instance.ShowTip (TextData.GetText (100010));
			return;
		}
		// On completion the window refreshes, plays the spend sound, sends the CD_build event and
		// closes.
		HandleConfirmWindow.m_confirm_callback = () =>
		{
			TCoreSystem<BuildingSys>.Instance.FinishUpgrade (this.gameObject, m_data.Id, delegate {
				RefreshWindow ();
                TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.SPEND_DIAMOND, 1f);
                AppsFlyerMgr.AFEvent(AppsFlyerEvent.CD_build);
                TCoreSystem<UISys>.Instance.CloseWindow(this);
			});
		};
		TCoreSystem<UISys>.Instance.OpenWindow ("Common/confirm_ui_window", true, UILayer.Forground, TextData.GetText (202903));
	}

	private void ClickFreeUpgrade ()
	{
        // Only failure is handled here, by showing the returned message as a tip.
        TCoreSystem<BuildingSys>.Instance.FreeFinishUpgrade(m_data.Id, (succ, errmsg) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }
        });
    }

	private void ClickRestore (Transform trans)
	{

	}

	private void ClickMove (Transform trans)
	{
        // Set before closing so WindowCloseFunc publishes no LastWindowCloseEvent for this close.
        TCoreSystem<UISys>.Instance.SetClickBldMoveBtnState(true);

        EditBuildingEvent evt = GameEvents.Get<EditBuildingEvent>();
		evt.Building = m_currentBuilding;
		TCoreSystem<EventSys>.Instance.Publish (evt);
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    private void InitStaticText()
    {
        this.SetLabel(m_root.Find("upgrade_btn/Text"), TextData.GetText(100001));
        this.SetLabel(m_root.Find("cancle_btn/Text"), TextData.GetText(100002));
        this.SetLabel(m_root.Find("finish_btn/Text"), TextData.GetText(100003));
        this.SetLabel(m_root.Find("move_btn/Text"), TextData.GetText(100004));
        this.SetLabel(m_root.Find("restore_btn/Text"), TextData.GetText(100005));
    }

	private void InitName ()
	{
		this.SetLabel (m_root.Find ("building_name/name"), m_build_info.name);
		// e.g. level 3 gives "Lv3".
		this.SetLabel (m_root.Find ("building_name/level"), "Lv" + m_data.Level);
	}

    protected void InitBtns()
    {
        // Reads m_data, so InitData must have run.
        if (this.m_data.IsUpgrading)
        {
            this.SetUpgradeStatus(BtnStatus.Upgrading);
        }
        else
        {
            this.SetUpgradeStatus(BtnStatus.Normal);
        }
    }

    private void RegistUpgradeCountDown ()
	{
		// Detaching first keeps the three handlers from being attached twice or left on an older
		// countdown.
		UnRegistUpgradeCountDown ();
		BuildingFsmComponent comp = m_currentBuilding.GetActorComponent<BuildingFsmComponent>();
		m_upgradeCountDown = comp.GetUpgradeCountDown ();
		if (m_upgradeCountDown != null)
		{
			m_upgradeCountDown.onComplete += OnUpgradeComplete;
			m_upgradeCountDown.onCountDown += OnUpgradeCountDown;
			m_upgradeCountDown.onProgress += OnUpgradeProgress;
			m_upgradeCountDown.RefreshNow ();
		}
		else
		{
			// A missing countdown is only logged; the bar and time label keep their old values.
			Debug.LogError ("upgrade countdown is null");
		}
	}

	private void UnRegistUpgradeCountDown ()
	{
		if (m_upgradeCountDown != null)
		{
			m_upgradeCountDown.onComplete -= OnUpgradeComplete;
			m_upgradeCountDown.onCountDown -= OnUpgradeCountDown;
			m_upgradeCountDown.onProgress -= OnUpgradeProgress;
		}

		m_upgradeCountDown = null;
	}

	private float GetLeftTime ()
	{
		if (!m_data.IsUpgrading)
		{
			return 0;
		}
		float timeLeft = m_data.UpgradeStartTime + m_upgrade_cfg.upgrade_time - TCoreSystem<TimerSys>.Instance.GetCurrentDateTime ();
		return timeLeft;
	}


	private void OnUpgradeProgress(float progress, float leftTime, float totalTime, object context)
	{
		// The bar shows the complement: progress 0.25 gives 0.75.
		m_upgradeProgresBar.Value = 1f - progress;
	}

	private void OnUpgradeCountDown (float left_time, float totalTime, object context)
	{
		// Rounded to a whole second first, e.g. 12.6 becomes 13.
		SetLabel (m_root.Find ("upgrade_progress/time/bg/label"), GameUtils.FormatLeftTimeStr (Mathf.RoundToInt(left_time)));
	}

	private void OnUpgradeComplete (object context)
	{
		// If the building no longer reports IsUpgrading, InitBtns picks Normal and these handlers
		// are detached.
		RefreshUpgradeInfo ();
	}


	//显示不同按钮状态
	protected virtual void SetUpgradeStatus(BtnStatus status)
	{
		// Only Normal gets the idle layout; every other BtnStatus value takes the upgrading layout
		// in default.
		switch (status)
		{
			case BtnStatus.Normal:
				{
					UnRegistUpgradeCountDown ();
					SetActive (m_root.Find ("upgrade_progress"), false);
					SetActive (m_root.Find ("upgrade_btn"), true);
					SetActive (m_root.Find ("cancle_btn"), false);
					SetActive (m_root.Find ("finish_btn"), false);
					SetActive (m_root.Find ("free_btn"), false);
					SetActive (m_root.Find ("restore_btn"), false);

                    // Non-movable buildings had move hidden in OnOpenWindow, so it is left off
                    // here.
                    if (this.m_currentBuilding.Config.isMovable)
                    {
                        SetActive(m_root.Find("move_btn"), true);
                    }
                    break;
				}
			default:
				{
					SetActive (m_root.Find ("upgrade_progress"), true);
					SetActive (m_root.Find ("upgrade_btn"), false);
					SetActive (m_root.Find ("cancle_btn"), true);
					SetActive (m_root.Find ("restore_btn"), false);

                    if (this.m_currentBuilding.Config.isMovable)
                    {
                        SetActive(m_root.Find("move_btn"), false);
                    }


                    // The finish price is written even when the free button replaces the finish
                    // button.
                    this.SetLabel(m_root.Find("finish_btn/num"), TCoreSystem<BuildingSys>.Instance.GetFinishUpgradeCost(this.m_currentBuilding).ToString());
					// Exactly one of finish and free is shown, chosen by CanFreeUpgrade.
					if (m_data.CanFreeUpgrade)
					{
						SetActive (m_root.Find ("finish_btn"), false);
						SetActive (m_root.Find ("free_btn"), true);
					}
					else
					{
						SetActive (m_root.Find ("finish_btn"), true);
						SetActive (m_root.Find ("free_btn"), false);
					}

					RegistUpgradeCountDown ();
					break;
				}
		}

	}

	#region Interface
	//界面关闭后回调处理。BaseWindow才派发事件，解决未打开界面调用closeWindow引起的事件问题
	public void WindowOpenFunc()
	{
        LastWindowOpenEvent evt = GameEvents.Get<LastWindowOpenEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public void WindowCloseFunc()
	{
        // ClickMove sets this flag before closing, which suppresses the close event.
        if(!TCoreSystem<UISys>.Instance.m_isClickBldMoveBtn)
        {
            LastWindowCloseEvent evt = GameEvents.Get<LastWindowCloseEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        }
    }

	#endregion
	public enum BtnStatus
	{
		Normal,
		Upgrading,
		Cancled,
		Finished,
		CountDowned
	}
}
