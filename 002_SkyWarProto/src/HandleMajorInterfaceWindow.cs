/*
 * Main HUD window for the player's role and city. It shows name, level, experience, the city
 * shield countdown, the last chat message and the red-dot tips. It also swaps the world, main land
 * and map buttons to match the current scene. OnCreateWindow looks up child components and builds
 * a four-state animation state machine. OnOpenWindow registers the window as the role-exp collect
 * target, subscribes to events and refreshes every panel, and OnCloseWindow undoes the
 * registration and listeners. Shop, hero, last-window and normal-state events drive the state
 * machine, whose entry actions play the window's open or close animation.
 */
using SkyWarProto;
using UnityEngine;
using UnityEngine.UI;
using SGame;

public class HandleMajorInterfaceWindow : BaseWindow, IResourceCollectTarget
{
    #region sub classes
    /// <summary>
    /// Close and Lock both play the close animation. The difference is that Lock can only be left
    /// through Unlock, so shop, hero and last-window events cannot reopen the HUD while it is
    /// locked.
    /// </summary>
    private enum AniState
    {
        Open,
        Close,
        Lock,
        Unlock,
    }

    /// <summary>
    /// Each event leads to the state of the same name, but only from states whose transition table
    /// in OnCreateWindow lists it.
    /// </summary>
    private enum AniEvent
    {
        Open,
        Close,
        Lock,
        Unlock,
    }
    #endregion

    private Text m_roleNameTxt;
    private Text m_roleLvText;
    private ProgressBar m_expProgressBar;
    /// <summary>
    /// Built once in OnCreateWindow. Its current state decides whether the HUD is shown or hidden
    /// by animation.
    /// </summary>
    private StateMachine<AniState, AniEvent> m_aniFsm;
    private RankResourceCollectHandle m_rankResHandle;

    public GameObject shieldPanelObj;
    public Text shieldCountDownTxt;
    /// <summary>
    /// The countdown the shield handlers are currently attached to. It is kept so they can be
    /// detached when a new countdown arrives or the window is closed.
    /// </summary>
    private CountDown m_shieldCountDown;
    public GameObject enterWorldBtn;
    public GameObject enterMainLandBtn;
    /// <summary>
    /// Found in OnCreateWindow. It is shown only after an EnterWorldSceneEvent and hidden after an
    /// EnterMainLandSceneEvent.
    /// </summary>
    private GameObject mapBtn;
    /// <summary>
    /// Looked up lazily in GetEndScreenPosition together with m_clickFx. OnResourceCollected uses
    /// m_clickFx, so it needs GetEndScreenPosition to have run first.
    /// </summary>
    private Transform m_collectExpEffectToTr;
    private GameObject m_clickFx;
    /// <summary>
    /// Id of the pending timer that hides m_clickFx, 0 until the first collect.
    /// </summary>
    private int clickFxSeq = 0;
    /// <summary>
    /// for test only
    /// </summary>
    public void OnClickShowGMWindow()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("gm_ui_window", UILayer.Forground);
    }

    public void OnClickShowMap()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("world/map_ui_window", true,UILayer.Dynamic);
    }

    public void OnClickWorld()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        // Entering the world needs the city info and the world map login. Without them (first
        // entry, or after a logout), the info is fetched first, its push logs in to the world map,
        // and the scene loads only if the request succeeds. On failure the server message is
        // shown and the scene stays as it is.
        if (TCoreSystem<WorldSys>.Instance.MyCityInfo == null || !TCoreSystem<WorldSys>.Instance.IsLoginSuccessed)
        {
            TCoreSystem<WorldSys>.Instance.RequestCityInfo((bool succ, string errmsg) =>
            {
                if (!succ)
                {
                    TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                }
                else
                {
                    TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI("World", "loading_ui_window");           
                    AppsFlyerMgr.AFEvent(AppsFlyerEvent.map);
                }
            });
        }
        else
        {
            TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI("World", "loading_ui_window");   
            AppsFlyerMgr.AFEvent(AppsFlyerEvent.map);
        }
    }

    public void OnClickEnterMainLand()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI("MainLand", "loading_ui_window");
    }

    public void OnClickChatTip()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("Chat/chat_ui_window", true, UILayer.Forground);
    }

    #region lifecycle

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        // These child paths must match the window prefab's hierarchy, or the lookups find nothing.
        m_rankResHandle = GetComponentFromChild<RankResourceCollectHandle>("information");
        m_expProgressBar = GetComponentFromChild<ProgressBar>("information/panel/exp");
      
        RegistBtnAction("information/panel/bg/btn", OnClickSetting);
        
        mapBtn = transform.FindChild("panelButtom/map").gameObject;

        // Added at creation rather than in OnOpenWindow, so it is not part of the add/remove pairs
        // that OnOpenWindow and OnCloseWindow keep in step.
        TCoreSystem<EventSys>.Instance.AddListener<RefreshRoleHeadEvent>(OnRefreshRoleHeadEvent);

        // Transitions: Open goes to Close or Lock; Close goes to Open or Lock; Lock goes only to
        // Unlock; Unlock goes to Open, Close or Lock. No other event has a transition from a given
        // state.
        m_aniFsm = new StateMachine<AniState, AniEvent>();
        m_aniFsm.In(AniState.Open)
            .On(AniEvent.Close).GoTo(AniState.Close)
            .On(AniEvent.Lock).GoTo(AniState.Lock)
            .ExecuteOnEnter(OnEnterAniOpenState);

        m_aniFsm.In(AniState.Close)
            .On(AniEvent.Open).GoTo(AniState.Open)
            .On(AniEvent.Lock).GoTo(AniState.Lock)
            .ExecuteOnEnter(OnEnterAniCloseState);

        m_aniFsm.In(AniState.Lock)
            .On(AniEvent.Unlock).GoTo(AniState.Unlock)
            .ExecuteOnEnter(OnEnterAniLockState);

        m_aniFsm.In(AniState.Unlock)
            .On(AniEvent.Open).GoTo(AniState.Open)
            .On(AniEvent.Close).GoTo(AniState.Close)
            .On(AniEvent.Lock).GoTo(AniState.Lock)
            .ExecuteOnEnter(OnEnterAniUnlockState);

        // Starts in Unlock, the only state that accepts Open, Close and Lock.
        m_aniFsm.Initialize(AniState.Unlock);
        m_aniFsm.Start();
    }

    public override void OnRegisterModules()
    {
        base.OnRegisterModules();
        RegisterModuleFromHierarchy("panelButtom/game_sys");
    }

    private void OnClickSetting(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("setting/bind_ui_window", true, UILayer.Dynamic);

        // HandleMoveBuildingWindow listens for this event and cancels any building move or edit in
        // progress before the settings window takes over.
        OpenWindowCancelBuildOrEditStateEvent openWindowClickEvt = GameEvents.Get<OpenWindowCancelBuildOrEditStateEvent>();
        TCoreSystem<EventSys>.Instance.Publish(openWindowClickEvt);
    }

    private void OnRefreshRoleHeadEvent(RefreshRoleHeadEvent e)
    {
        RefreshRoleHead();
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // The resource collect system then uses GetCollectType, GetEndScreenPosition and
        // OnResourceCollected for role-exp collects.
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(this);

        // Every listener added here has a matching RemoveListener in OnCloseWindow. A new one
        // needs both, or it keeps firing after the window closes.
        TCoreSystem<EventSys>.Instance.AddListener<EnterMainLandSceneEvent>(OnEnterMainLandSceneEvent);
        TCoreSystem<EventSys>.Instance.AddListener<EnterWorldSceneEvent>(OnEnterWorldSceneEvent);
        TCoreSystem<EventSys>.Instance.AddListener<RoleInfoModifiedEvent>(OnRoleInfoModifiedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<RoleLevelUpdateEvent>(OnRoleLevelUpdateEvent);
        TCoreSystem<EventSys>.Instance.AddListener<MyCityShieldRefreshedEvent>(OnMyCityShieldRefreshedEvent);

        TCoreSystem<EventSys>.Instance.AddListener<SyncNewMsgEvent>(OnRecvNewChat);

        TCoreSystem<EventSys>.Instance.AddListener<EnterNormalStateEvent>(OnEnterNormalStateEvent);
        TCoreSystem<EventSys>.Instance.AddListener<ExitNormalStateEvent>(OnExitNormalStateEvent);

        TCoreSystem<EventSys>.Instance.AddListener<OpenShopWindowEvent>(OnOpenShopWindowEvent);
        TCoreSystem<EventSys>.Instance.AddListener<CloseShopWindowEvent>(OnCloseShopWindowEvent);

        TCoreSystem<EventSys>.Instance.AddListener<OpenHeroWindowEvent>(OnOpenHeroWindowEvent);
        TCoreSystem<EventSys>.Instance.AddListener<CloseHeroWindowEvent>(OnCloseHeroWindowEvent);

        TCoreSystem<EventSys>.Instance.AddListener<LastWindowOpenEvent>(OnLastWindowOpenEvent);
        TCoreSystem<EventSys>.Instance.AddListener<LastWindowCloseEvent>(OnLastWindowCloseEvent);

        // Run after subscribing, so the panels start from current data and the events keep them up
        // to date from then on.
        RefreshShieldInfo();
        RefreshChatTip();
        RefreshRoleInfo();
        RefreshRankingState();
        RefreshHeroTip();
        RefreshExploreTip();
        RefreshShopTip();
        RefreshEntriesForCurrentScene();

        // The GM button is shown only when Constants.RELEASE is false.
        if (Constants.RELEASE)
        {
            SetActive("gm_btn", false);
        }
        else
        {
            SetActive("gm_btn", true);
        }

    }

    private void RefreshEntriesForCurrentScene()
    {
        // The shop entry is hidden while the world scene controller is active and shown in any
        // other scene.
        if (TCoreSystem<SceneMgr>.Instance.CurrentSceneController is WorldSceneController)
        {
            // hide shop
            SetActive("panelButtom/shopping", false);
        }
        else
        {
            SetActive("panelButtom/shopping", true);
        }
    }

    private void RefreshExploreTip()
    {
        // Each tip dot mirrors its system's HasTip or IsShowTip result at the moment of refresh.
        SetActive(Find("panelButtom/game_sys/container/panel/fuben/tip"), TCoreSystem<PveLevelSys>.Instance.HasTip());
    }

    private void RefreshHeroTip()
    {
        SetActive(Find("panelButtom/game_sys/container/panel/hero/tip"), TCoreSystem<HeroSys>.Instance.HasTip());
    }

    private void RefreshShopTip()
    {
        SetActive(Find("panelButtom/game_sys/container/panel/shop/tip"), TCoreSystem<BuildingSys>.Instance.IsShowTip());
    }

    private void RefreshRankingState()
    {
        int roleLv = TCoreSystem<RoleSys>.Instance.RoleLevel;
        // The leaderboard is shown once the role level reaches this constant. For example, with a
        // value of 10, level 9 hides it and level 10 shows it.
        int needLv = ConstantData.GetValue(11402);

        if (roleLv >= needLv)
        {
            SetActive("information/Leaderboard", true);
        }
        else
        {
            SetActive("information/Leaderboard", false);
        }

        // Refreshed whether or not the leaderboard is visible.
        m_rankResHandle.Refresh();
    }

    private void RefreshRoleInfo()
    {
        int roleLv = TCoreSystem<RoleSys>.Instance.RoleLevel;
        // maxExp is the experience requirement of the current level. The label reads "cur/max" and
        // the bar is cur/max clamped to 0..1, so 150 of 200 fills 0.75 and 250 of 200 stays at 1.
        int maxExp = TCoreSystem<RoleSys>.Instance.GetExpOfLevel(roleLv);
        int curExp = TCoreSystem<RoleSys>.Instance.RoleExp;

        SetLabel("information/name", TCoreSystem<RoleSys>.Instance.RoleName);
        SetLabel("information/grade/Text", roleLv.ToString());
        SetLabel("information/panel/number", curExp + "/" + maxExp);
        m_expProgressBar.Value = Mathf.Clamp01((float)curExp / maxExp);
        RefreshRoleHead();
    }

    private void RefreshRoleHead()
    {
        // The portrait uses the hero chosen by GetMaxCEHero. When there is none, it falls back to
        // the hero id stored in constant 11101.
        var hero = TCoreSystem<TroopSys>.Instance.GetMaxCEHero();
        var headTransform = Find("information/panel/bg/bg/photo");

        if (hero != null)
        {
            LoadHeroIcon(headTransform, hero.m_id);
        }
        else
        {
            LoadHeroIcon(headTransform, ConstantData.GetValue(11101));
        }
    }

    /// <summary>
    /// Open and Unlock play the open animation; Close and Lock play the close animation.
    /// </summary>
    private void OnEnterAniOpenState()
    {
        OnStartOpenWindowAnimation(null);
    }

    private void OnEnterAniCloseState()
    {
        OnStartCloseWindowAnimation(null);
    }

    private void OnEnterAniLockState()
    {
        OnStartCloseWindowAnimation(null);
    }

    private void OnEnterAniUnlockState()
    {
        OnStartOpenWindowAnimation(null);
    }

    private void OnEnterNormalStateEvent(EnterNormalStateEvent evt)
    {
        // Leaving normal state locks the HUD hidden, and entering it again unlocks and shows it.
        m_aniFsm.Fire(AniEvent.Unlock);
    }

    private void OnExitNormalStateEvent(ExitNormalStateEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Lock);
    }

    private void OnOpenShopWindowEvent(OpenShopWindowEvent evt)
    {
        // The shop, hero and last-window events hide the HUD while those windows are open and show
        // it when they close. In Lock state these events have no transition.
        m_aniFsm.Fire(AniEvent.Close);
    }

    private void OnCloseShopWindowEvent(CloseShopWindowEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Open);
    }

    private void OnOpenHeroWindowEvent(OpenHeroWindowEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Close);
    }

    private void OnCloseHeroWindowEvent(CloseHeroWindowEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Open);
    }

    private void OnLastWindowOpenEvent(LastWindowOpenEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Close);
    }

    private void OnLastWindowCloseEvent(LastWindowCloseEvent evt)
    {
        m_aniFsm.Fire(AniEvent.Open);
    }

    private void OnRecvNewChat(SyncNewMsgEvent evt)
    {
        // Each new chat message triggers a fresh history request rather than reading the event.
        RefreshChatTip();
    }

    public override void OnCloseWindow()
    {
        // Removes exactly the registration and listeners added in OnOpenWindow.
        base.OnCloseWindow();

        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(this);
        TCoreSystem<EventSys>.Instance.RemoveListener<EnterMainLandSceneEvent>(OnEnterMainLandSceneEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<EnterWorldSceneEvent>(OnEnterWorldSceneEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<RoleInfoModifiedEvent>(OnRoleInfoModifiedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<RoleLevelUpdateEvent>(OnRoleLevelUpdateEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<MyCityShieldRefreshedEvent>(OnMyCityShieldRefreshedEvent);

        TCoreSystem<EventSys>.Instance.RemoveListener<SyncNewMsgEvent>(OnRecvNewChat);

        TCoreSystem<EventSys>.Instance.RemoveListener<EnterNormalStateEvent>(OnEnterNormalStateEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<ExitNormalStateEvent>(OnExitNormalStateEvent);

        TCoreSystem<EventSys>.Instance.RemoveListener<OpenShopWindowEvent>(OnOpenShopWindowEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<CloseShopWindowEvent>(OnCloseShopWindowEvent);

        TCoreSystem<EventSys>.Instance.RemoveListener<OpenHeroWindowEvent>(OnOpenHeroWindowEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<CloseHeroWindowEvent>(OnCloseHeroWindowEvent);

        TCoreSystem<EventSys>.Instance.RemoveListener<LastWindowOpenEvent>(OnLastWindowOpenEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<LastWindowCloseEvent>(OnLastWindowCloseEvent);
    }

    private void OnRoleLevelUpdateEvent(RoleLevelUpdateEvent evt)
    {
        RefreshRankingState();
    }

    private void OnRoleInfoModifiedEvent(RoleInfoModifiedEvent evt)
    {
        RefreshRoleInfo();
    }

    private void OnMyCityShieldRefreshedEvent(MyCityShieldRefreshedEvent evt)
    {
        RefreshShieldInfo();
    }

    private void RefreshChatTip()
    {
        var chatSys = TCoreSystem<ChatSys>.Instance;
        // Requests chat history with argument 0. Only when the callback runs does the tip show the
        // last message as "sender:content", or empty text when there is none.
        chatSys.SendGetChatHistory(0,()=>{
            var msg = chatSys.GetLastMsg();
            if(msg != null)
            {
                SetLabel(Find("panelButtom/chat_tip/Text"),msg.stSenderInfo.szName+":"+msg.szContent);
            }
            else
            {
                SetLabel(Find("panelButtom/chat_tip/Text"),string.Empty);
            }

        });
    }

    private void OnEnterMainLandSceneEvent(EnterMainLandSceneEvent evt)
    {
        // Main land offers the world button; the world offers the main land and map buttons.
        enterWorldBtn.SetActive(true);
        enterMainLandBtn.SetActive(false);
        mapBtn.SetActive(false);
    }

    private void OnEnterWorldSceneEvent(EnterWorldSceneEvent evt)
    {
        enterWorldBtn.SetActive(false);
        enterMainLandBtn.SetActive(true);
        mapBtn.SetActive(true);
    }

    public override void OnWindowClosed()
    {
        base.OnWindowClosed();

        // Detaches the shield handlers from the stored countdown and refreshes it. This is skipped
        // when there is no city info.
        CityInfo ci = TCoreSystem<WorldSys>.Instance.MyCityInfo;
        if (ci != null)
        {
            CountDown countDown = m_shieldCountDown;
            if (countDown != null)
            {
                countDown.onCountDown -= OnProtectionCoverCountDown;
                countDown.onComplete -= OnProtectionCoverCountDownCompleted;
                countDown.RefreshNow();
            }
        }
    }
    #endregion

    #region protection cover

    public void RefreshShieldInfo()
    {
        // Without city info the shield panel is hidden and an error is logged.
        CityInfo ci = TCoreSystem<WorldSys>.Instance.MyCityInfo;
        if (ci == null)
        {
            shieldPanelObj.SetActive(false);
            Debug.LogError("no city info!");
            return;
        }

        if (ci.ProtectionCoverCountDown != null)
        {
            shieldPanelObj.SetActive(true);
            // A shield refresh event brings a new countdown: the handlers leave the countdown they
            // were added to before, so only the current one drives the panel. OnWindowClosed
            // removes them.
            if (m_shieldCountDown != null)
            {
                m_shieldCountDown.onCountDown -= OnProtectionCoverCountDown;
                m_shieldCountDown.onComplete -= OnProtectionCoverCountDownCompleted;
            }
            m_shieldCountDown = ci.ProtectionCoverCountDown;
            ci.ProtectionCoverCountDown.onCountDown += OnProtectionCoverCountDown;
            ci.ProtectionCoverCountDown.onComplete += OnProtectionCoverCountDownCompleted;
            // Called after the new handlers are attached to the countdown.
            ci.ProtectionCoverCountDown.RefreshNow();
        }
        else
        {
            shieldPanelObj.SetActive(false);
        }

    }

    private void OnProtectionCoverCountDown(float lefttime, float total, object context)
    {
        // The time left is rounded to whole seconds before formatting, so 59.6 shows as 60.
        shieldCountDownTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(lefttime), 2);
    }

    private void OnProtectionCoverCountDownCompleted(object context)
    {
        // When the shield expires, its panel is hidden until the next shield refresh shows it
        // again.
        shieldPanelObj.SetActive(false);
    }
    #endregion

    #region Ranking

    public void OnClickRankingBoard()
    {
        TCoreSystem<UISys>.Instance.OpenWindow("Ranking/ranking_ui_window", true, UILayer.Dynamic);

        OpenWindowCancelBuildOrEditStateEvent openWindowClickEvt = GameEvents.Get<OpenWindowCancelBuildOrEditStateEvent>();
        TCoreSystem<EventSys>.Instance.Publish(openWindowClickEvt);
    }
    #endregion

    #region collect resource

    /// <summary>
    /// Marks this window as the destination for role-exp collect effects.
    /// </summary>
    public ResourceCollectSys.ResType GetCollectType()
    {
        return ResourceCollectSys.ResType.RoleExp;
    }

    public Vector2 GetEndScreenPosition()
    {
        if (m_collectExpEffectToTr == null)
        {
            m_collectExpEffectToTr = Find("information/grade");
            m_clickFx = transform.Find("information/grade/fx_dianji").gameObject;
        }
        // Screen position of the level badge, where the collect effect ends.
        return UIUtility.GetScreenPos(m_collectExpEffectToTr);
    }

    public void OnResourceCollectStart(Sprite icon)
    { }

    public void OnResourceCollected(int ammount)
    {
        // Turning the effect off and on again replays it. The previous hide timer is removed so it
        // cannot cut the new burst short: with collects 0.5 s apart, the effect stays on until 1.5
        // s after the first.
        if (m_clickFx.activeSelf)
        {
            m_clickFx.SetActive(false);
        }
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(clickFxSeq);
        m_clickFx.SetActive(true);
        clickFxSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
        {
            m_clickFx.SetActive(false);
        }, 1.0f);
        Debug.Log("exp collected:" + ammount);
    }
    #endregion
}
