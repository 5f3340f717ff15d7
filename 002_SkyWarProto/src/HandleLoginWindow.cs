/*
 * Runs the login screen as a state machine that moves from choosing a login channel through an
 * update check, an optional resource upgrade, config table loading, login, a wait for server data
 * and then the scene load. Callbacks from the update system, the login manager, timers and confirm
 * dialogs drive it by firing events into the machine. Each state's enter action raises the target
 * of a progress bar, which ProgressBarDisplayer moves toward that target every frame. Any state
 * can fall into Error, and the retry dialogs lead back to Login, CheckVersion or Upgrading. A
 * separate debug path connects to a server directly to create an account.
 */
using System.Collections;
using System.Collections.Generic;

using EventHandler = System.Action;
using LitJson;

using DG.Tweening;

using SkyWarProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using SGame;


public class HandleLoginWindow : BaseWindow, INeedCloseWhenSceneTransition, IUpdateSysDelegate
{
    /// <summary>
    /// Seconds of real time that _WaitServerData allows for server data before it fires
    /// ServerDataTimeOut. Real time keeps the limit independent of the game's time scale.
    /// </summary>
    private const float WAIT_SERVER_DATA_TIMEOUT = 5.0f;

    /// <summary>
    /// States in the order SetupLoadingFsm chains them. Their enter actions set rising progress
    /// targets, from 0.2 in Pretend up to 1.0 in LoadScene.
    /// </summary>
    private enum LoadState
    {
        Pretend,
        CheckVersion,
        Upgrading,
        LoadResource,
        Login,
        WaitServerData,
        LoadScene,
        LoadCompleted,
        Error
    }
    /// <summary>
    /// Inputs to the machine. The Retry events have transitions only out of Error, and ErrorOccured
    /// is registered as a global transition.
    /// </summary>
    private enum LoadEvent
    {
        StartCheckVersion,
        VersionOk,
        NeedUpgrade,
        UpgradeFinished,
        LoadResourceFinished,
        LoginSucc,
        LoginFailed,
        ServerDataReady,
        ServerDataTimeOut,
        LoadSceneFinished,
        ErrorOccured,
        RetryLogin,
        RetryCheckVersion,
        RetryUpgrade
    }

    //default ip or domain
    public string[] allIps;
    public  string  serverIP    = "172.16.1.185";
    public  int     port        = 6688;
    /// <summary>
    /// Percent per second. The constructor call multiplies it by 0.01, so the default of 25
    /// advances the bar by 0.25 of its length per second.
    /// </summary>
    public  float   progressSpeed = 25;


    private InputField                    m_uidField;
    private LoginChannel                  m_loginChannel;
    /// <summary>
    /// Chooses the branch in StartLogin. True logs in through the selected channel. False logs in
    /// with the numeric UID from the debug field and the IP picked in the dropdown.
    /// </summary>
    private bool                          m_isLoginWithSDK    = true;
    private Dictionary<LoadState, float>  m_state2ProgressMap;

    private ProgressBarDisplayer          m_progressDisplayer;

    private GameObject                    loadingObj;
    private GameObject                    channelObj;

    private StateMachine<LoadState, LoadEvent> m_fsm;

    /// <summary>
    /// Wait started in Enter_WaitServerData. Exit_WaitServerData stops it and sets it to null, so a
    /// retry that re-enters the state starts a fresh wait.
    /// </summary>
    private Coroutine                          m_waitServerDataCoroutine;

    public Dropdown dropDown;

    /// <summary>
    /// Set in HandleCheckResVersion before NeedUpgrade can fire, because Enter_Upgrading passes it
    /// to the resource update. A retry after an upgrade error reuses the same value.
    /// </summary>
    private UpdateCheckResult m_updateCheckResult;

    /// <summary>
    /// Looks up the children and binds the channel buttons. OnOpenWindow relies on m_uidField,
    /// channelObj and loadingObj found here.
    /// </summary>
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        m_uidField = GetComponentFromChild<InputField>("DebugPanel/UID");

        var bar = GetComponentFromChild<ProgressBar>("Loading/progress/progress_bg");
        // With the default speed the bar moves 0.25 per second, so rising from 0.2 to 0.4 takes
        // about 0.8 seconds.
        m_progressDisplayer = new ProgressBarDisplayer(bar, progressSpeed * 0.01f);

        TCoreSystem<AudioSystem>.Instance.PlayBGM(AudioConstant.BGM_LOADING);
        loadingObj = transform.FindChild("Loading").gameObject;
        channelObj = transform.FindChild("Channel").gameObject;

        RegistBtnAction("Channel/Visitor", OnClickVisitorLogin);
        RegistBtnAction("Channel/Google", OnClickGoogleplayLogin);
        RegistBtnAction("Channel/GameCenter", OnClickGameCenterLogin);
        RegistBtnAction("Channel/Facebook", OnClickFacebookLogin);

        SetLabel("Channel/Visitor/Text", "Guest");
        SetLabel("Channel/Google/Text", "Google");
        SetLabel("Channel/GameCenter/Text", "Gamecenter");
        SetLabel("Channel/Facebook/Text", "Facebook");

        // Only the GameCenter button is hidden here. Google, Visitor and Facebook stay clickable.
        SetActive("Channel/GameCenter", false);
        SetActive("Channel/Google", true);
    }

    #region loading fsm

    /// <summary>
    /// Builds a new machine on every call. OnOpenWindow calls it before Initialize and Start, and
    /// every Fire in this class relies on m_fsm being built first.
    /// </summary>
    private void SetupLoadingFsm()
    {
        m_fsm = new StateMachine<LoadState, LoadEvent>();
        m_fsm.In(LoadState.Pretend)
            .On(LoadEvent.StartCheckVersion).GoTo(LoadState.CheckVersion)
            .ExecuteOnEnter(Enter_Pretend);

        m_fsm.In(LoadState.CheckVersion)
            .On(LoadEvent.VersionOk).GoTo(LoadState.LoadResource)
            .On(LoadEvent.NeedUpgrade).GoTo(LoadState.Upgrading)
            .ExecuteOnEnter(Enter_CheckVersion);

        m_fsm.In(LoadState.Upgrading)
            .On(LoadEvent.UpgradeFinished).GoTo(LoadState.LoadResource)
            .ExecuteOnEnter(Enter_Upgrading);

        m_fsm.In(LoadState.LoadResource)
            .On(LoadEvent.LoadResourceFinished).GoTo(LoadState.Login)
            .ExecuteOnEnter(Enter_LoadResource);

        m_fsm.In(LoadState.Login)
            .On(LoadEvent.LoginSucc).GoTo(LoadState.WaitServerData)
            .On(LoadEvent.LoginFailed).GoTo(LoadState.Error)
            .ExecuteOnEnter(Enter_Login);

        m_fsm.In(LoadState.WaitServerData)
            .On(LoadEvent.ServerDataReady).GoTo(LoadState.LoadScene)
            .On(LoadEvent.ServerDataTimeOut).GoTo(LoadState.Error)
            .ExecuteOnEnter(Enter_WaitServerData)
            .ExecuteOnExit(Exit_WaitServerData);

        m_fsm.In(LoadState.LoadScene)
            .On(LoadEvent.LoadSceneFinished).GoTo(LoadState.LoadCompleted)
            .ExecuteOnEnter(Enter_LoadScene);

        m_fsm.In(LoadState.LoadCompleted)
            .ExecuteOnEnter(Enter_LoadCompleted);

        m_fsm.In(LoadState.Error)
            .On(LoadEvent.RetryLogin).GoTo(LoadState.Login)
            .On(LoadEvent.RetryCheckVersion).GoTo(LoadState.CheckVersion)
            .On(LoadEvent.RetryUpgrade).GoTo(LoadState.Upgrading)
            .ExecuteOnEnter(Enter_Error)
            .ExecuteOnExit(Exit_Error);

        // Lets the update-check and upgrade failure handlers reach Error from whichever state is
        // current. The dialog they show then picks the retry event.
        m_fsm.AddGlobalTransition(LoadEvent.ErrorOccured, LoadState.Error);
    }

    private void Enter_Error()
    {
        Debug.Log("Enter Error");
        // Stops Update from advancing the bar while an error dialog is open. Exit_Error lifts this
        // on any retry.
        m_progressDisplayer.Freeze();
    }

    private void Exit_Error()
    {
        Debug.Log("Exit Error");
        m_progressDisplayer.Resume();
    }

    private void Enter_Pretend()
    {
        Debug.Log("Enter Pretend");
        m_progressDisplayer.SetTarget(0.2f);

        // With auto login the channel screen is skipped. Otherwise the machine waits in Pretend
        // until ManuallyLoginWithChannel fires StartCheckVersion.
        if (TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin)
        {
            m_fsm.Fire(LoadEvent.StartCheckVersion);
        }
    }

    private void Enter_CheckVersion()
    {
        Debug.Log("Enter CheckVersion");
        m_progressDisplayer.SetTarget(0.4f);

        // With update checks off, the flow goes straight to LoadResource. Otherwise the result
        // comes back through OnCheckUpdateSuccess or OnCheckUpdateError.
        if (Constants.RELEASE || Constants.ENABLE_CHECK_UPDATE)
        {
            TCoreSystem<GameUpdateSys>.Instance.CheckUpdate(this);
            AppsFlyerMgr.AFEvent(AppsFlyerEvent.login_fetch_update_cfg);
        }
        else
        {
            m_fsm.Fire(LoadEvent.VersionOk);
        }
        
    }

    private void Enter_Upgrading()
    {
        Debug.Log("Enter Upgrading");
        m_progressDisplayer.SetTarget(0.5f);

        // Results come back through OnUpdateProgress, OnUpdateError and OnUpdateSuccessed, with
        // this window passed as the receiver.
        TCoreSystem<GameUpdateSys>.Instance.StartResourceUpdate(m_updateCheckResult, this);
    }

    private void Enter_LoadResource()
    {
        Debug.Log("Enter LoadResource");
        m_progressDisplayer.SetTarget(0.6f);

        TCoreSystem<GameDataMgr>.Instance.PreLoadConfigData();
        GameRoot.StartMonoCoroutine(_LoadConfigCoroutine());
    }

    /// <summary>
    /// Polls once per frame until the table loader finishes. Only release builds then fire
    /// LoadResourceFinished on their own. Other builds stay in LoadResource until a debug button
    /// calls OnClickLogin or OnClickSdkLogin.
    /// </summary>
    private IEnumerator _LoadConfigCoroutine()
    {
        while (TCoreSystem<TableLoader>.Instance.IsLoadingTable)
        {
            Debug.Log("TableLoader working...");
            yield return null;
        }

        if (Constants.RELEASE)
        {
            Debug.Log("auto login with sdk");
            m_isLoginWithSDK = true;
            m_fsm.Fire(LoadEvent.LoadResourceFinished);
        }
    }

    private void Enter_Login()
    {
        Debug.Log("Enter Login");
        m_progressDisplayer.SetTarget(0.7f);

        StartLogin();
    }

    private void Enter_WaitServerData()
    {
        Debug.Log("Enter WaitServerData");
        m_progressDisplayer.SetTarget(0.8f);

        // Guards against a second wait still running when the state is entered again.
        if (m_waitServerDataCoroutine != null)
        {
            Debug.LogError("coroutine is not null");
            GameRoot.StopMonoCoroutine(m_waitServerDataCoroutine);
        }

        m_waitServerDataCoroutine = StartCoroutine(_WaitServerData());
    }

    /// <summary>
    /// Runs on every exit from WaitServerData, whether by data ready, timeout or ErrorOccured, so
    /// an old wait can't fire events after the machine has moved on.
    /// </summary>
    private void Exit_WaitServerData()
    {
        if (m_waitServerDataCoroutine != null)
        {
            GameRoot.StopMonoCoroutine(m_waitServerDataCoroutine);
        }

        m_waitServerDataCoroutine = null;
    }

    /// <summary>
    /// Checks readiness once per frame. If the data is still not ready after more than 5 seconds of
    /// real time, it moves to Error and offers a retry, which fires RetryLogin and logs in again,
    /// or quitting.
    /// </summary>
    private IEnumerator _WaitServerData()
    {
        float _startTime = Time.realtimeSinceStartup;
        while (!TCoreSystem<GameDataMgr>.Instance.IsDataReady)
        {
            if (Time.realtimeSinceStartup - _startTime > WAIT_SERVER_DATA_TIMEOUT)
            {
                m_fsm.Fire(LoadEvent.ServerDataTimeOut);
                TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(203103),
                    // 点击重试
                    () =>  m_fsm.Fire(LoadEvent.RetryLogin)
                    , () =>  Application.Quit(),
                    "Common/confirm_ui_window", true);

                yield break;
            }

            yield return null;
        }

        m_fsm.Fire(LoadEvent.ServerDataReady);
    }

    private void Enter_LoadScene()
    {
        Debug.Log("Enter LoadScene");
        m_progressDisplayer.SetTarget(1.0f);

        string sceneName = "MainLand";

        // ShouldPlayOpenAni is set when the debug account creation succeeds, so the next load
        // opens the story scene instead of the main one.
        if (TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni)
        {
            sceneName = "Story1";
        }
        else
        {
            sceneName = "MainLand";
        }

        TCoreSystem<SceneMgr>.Instance.LoadSceneAsync(sceneName, (loadingPhaseMsg, error, progress, isDone) =>
        {
            // Maps the scene's 0 to 1 progress onto 0.8 to 1.0 of the bar and sets it directly,
            // skipping the easing. For example, a progress of 0.5 shows as 0.9.
            m_progressDisplayer.SetProgress(0.8f + progress * 0.2f);

            if (isDone)
            {
                m_fsm.Fire(LoadEvent.LoadSceneFinished);
                // The window closes itself once the scene is done. OnCloseWindow then unsubscribes
                // from the login events and stops the machine.
                TCoreSystem<UISys>.Instance.CloseWindow(this, WindowFlag.None);
            }
        });
    }

    private void Enter_LoadCompleted()
    {
        Debug.Log("Enter LoadCompleted");
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.login_finish);
    }

    #endregion

	/// <summary>
	/// The order matters here. The previous choices are restored and the login events are
	/// subscribed before the machine starts. The machine must be running before the first-time
	/// visitor login fires StartCheckVersion.
	/// </summary>
	public override void OnOpenWindow( params object[] theParams )
	{
		base.OnOpenWindow(theParams);

		TCoreSystem<NetworkMonitor>.Instance.StopAllMonitor();

		var last_ip = PlayerPrefs.GetString("previous_IP");
		var last_uid = PlayerPrefs.GetString("previous_UID");

		// If the saved IP is not in allIps, idx stays 0 and the first entry is selected. If the
		// list has duplicates, the last match wins.
		var idx = 0;
		dropDown.ClearOptions();
		for(int i =0; i < allIps.Length; i++)
		{
			var ip = allIps[i];
			var option = new Dropdown.OptionData {text = ip};
			dropDown.options.Add(option);

			if(ip == last_ip)
			{
				idx = i;
			}
		}
		dropDown.value = idx;

		m_uidField.text = last_uid;

		// OnCloseWindow removes these three handlers, which keeps the window from getting calls
		// after it closes.
		TCoreSystem<LoginMgr>.Instance.OnLoginSuccess += _OnLoginSucc;
        TCoreSystem<LoginMgr>.Instance.OnLoginError   += _OnLoginError;
        TCoreSystem<LoginMgr>.Instance.OnLoginTimeOut += OnLoginTimeOut;

        // Auto login reuses the channel from the previous session and shows the loading panel
        // instead of the channel buttons.
        if (TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin)
        {
            m_loginChannel = TCoreSystem<LoginMgr>.Instance.PreviousLoginChannel;
            channelObj.SetActive(false);
            loadingObj.SetActive(true);
        }
        else
        {
            channelObj.SetActive(true);
            loadingObj.SetActive(false);
        }

        SetupLoadingFsm();

        // Starting enters Pretend, whose enter action may at once fire StartCheckVersion when auto
        // login is set.
        m_fsm.Initialize(LoadState.Pretend);
        m_fsm.Start();

        Reset();

        if (!Constants.RELEASE)
        {
            SetActive("DebugSwitch", true);
        }

        // A first-time player skips the channel choice and logs in as a visitor.
        if (TCoreSystem<LoginMgr>.Instance.IsFirstTimeLogin)
        {
            OnClickVisitorLogin();
        }
    }

    public override void OnRegisterModules()
    {
        base.OnRegisterModules();
        RegisterModuleFromHierarchy("Loading/prompt");
    }

    private void Reset()
    {
    }

    /// <summary>
    /// Restarts the game-server monitoring that OnOpenWindow stopped. It also sets auto login for
    /// later openings, so they reuse this channel.
    /// </summary>
    private void _OnLoginSucc()
    {
        TCoreSystem<NetworkMonitor>.Instance.StartMonitor(NetConnectionType.GameServer);
        Debug.Log("Login success");
        TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin = true;
        TCoreSystem<LoginMgr>.Instance.IsFirstTimeLogin = false;
        m_fsm.Fire(LoadEvent.LoginSucc);
    }

    /// <summary>
    /// Handling is delayed 0.1 seconds by a timer. LoginFailed then moves Login to Error, and the
    /// dialog's retry returns to Login, which calls StartLogin again.
    /// </summary>
    private void _OnLoginError(string errmsg)
    {
        TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
        {
            Debug.Log("Login fail:" + errmsg);
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(15));
            m_fsm.Fire(LoadEvent.LoginFailed);
            TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(203103),
               () => m_fsm.Fire(LoadEvent.RetryLogin),
               () => Application.Quit(), "Common/confirm_ui_window", true);
        }, 0.1f);
    }

    /// <summary>
    /// Same outcome as the error path, but it runs at once and shows a different tip text.
    /// </summary>
    private void OnLoginTimeOut()
    {
        TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(13));
        m_fsm.Fire(LoadEvent.LoginFailed);
        TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(203103),
            () => m_fsm.Fire(LoadEvent.RetryLogin),
            () => Application.Quit(), "Common/confirm_ui_window", true);
    }

    public override void OnCloseWindow()
    {
        TCoreSystem<LoginMgr>.Instance.OnLoginSuccess -= _OnLoginSucc;
        TCoreSystem<LoginMgr>.Instance.OnLoginError   -= _OnLoginError;
        TCoreSystem<LoginMgr>.Instance.OnLoginTimeOut -= OnLoginTimeOut;

        m_fsm.Stop();
        base.OnCloseWindow();
    }

    /// <summary>
    /// Debug path for the manual login. LoadResourceFinished has a transition only out of
    /// LoadResource, so a click in any other state moves nothing.
    /// </summary>
    private void OnClickLogin()
    {
        m_isLoginWithSDK = false;
        m_fsm.Fire(LoadEvent.LoadResourceFinished);
    }

    /// <summary>
    /// Runs on every entry to Login, including retries. The SDK branch saves only the IP. The
    /// manual branch also saves the UID and parses it, and uint.Parse throws on empty or
    /// non-numeric text or on values outside the uint range.
    /// </summary>
    private void StartLogin()
    {
        if (m_isLoginWithSDK)
        {
            Debug.Log("Login with sdk");

            var ip = GetServerIp();

            string uid = m_uidField.text;

            PlayerPrefs.SetString("previous_IP", ip);
            PlayerPrefs.Save();

            TCoreSystem<LoginMgr>.Instance.Login(ip, port, LoginMgr.LoginType.BELNELIO, m_loginChannel);
        }
        else
        {
            Debug.Log("Login manually");
            var ip = allIps[dropDown.value];
            string uid = m_uidField.text;

            PlayerPrefs.SetString("previous_IP", ip);
            PlayerPrefs.SetString("previous_UID", uid);
            PlayerPrefs.Save();

            uint u = uint.Parse(uid);
            TCoreSystem<LoginMgr>.Instance.Login(u, ip, port, LoginMgr.LoginType.Legacy);
        }
    }

    /// <summary>
    /// Release builds use the configured domain, which OnCheckUpdateSuccess may have switched to
    /// the pre-release server. Other builds use the IP selected in the dropdown.
    /// </summary>
    private string GetServerIp()
    {
        var ip = Constants.SVR_DOMAIN_NAME;

        if(!Constants.RELEASE)
        {
            ip = allIps[dropDown.value];
        }

        return ip;
    }

    #region button callbacks
    /// <summary>
    /// Dispatches on the string attached to the clicked element. The click sound plays for every
    /// click, including strings with no branch.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        var strdata = data as string;
        if (strdata == "Connect")
        {
        }
        else if (strdata == "Login")
        {
            OnClickLogin();
        }
        else if (strdata == "Create")
        {
            OnClickCreate();
        }
        else if (strdata == "SDK_Login")
        {
            OnClickSdkLogin();
        }
        else if (strdata == "Test_Pay")
        {
        }
        else if (strdata == "Set_MuteState")
        {
            TCoreSystem<AudioSystem>.Instance.SwitchMuteState();
        }

        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    private void OnClickSdkLogin()
    {
        m_isLoginWithSDK = true;
        m_fsm.Fire(LoadEvent.LoadResourceFinished);
    }

    /// <summary>
    /// Debug account creation that runs outside the machine. A UID below 100000 is raised by 100000
    /// and written back to the field, so 42 becomes 100042, while 100000 stays as it is. Both
    /// handlers are registered before connecting, and whichever one runs unregisters both.
    /// </summary>
    private void OnClickCreate()
    {
        uint uid = uint.Parse(m_uidField.text);
        if (uid < 100000)
        {
            uid = uid + 100000;
            m_uidField.text = uid.ToString();
        }

        TCoreSystem<NetworkSys>.Instance.m_OnConnectError.RegisterHandler(_OnConnectError);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectedEvent.RegisterHandler(_OnConnected);

        var ip = allIps[dropDown.value];
        Debug.Log("connect to:" + ip + ":" + port);
        TCoreSystem<NetworkSys>.Instance.CreateNetConnection(NetConnectionType.GameServer, ip, port);
    }

    /// <summary>
    /// Reads the UID again from the field, which OnClickCreate may have raised, and also uses it as
    /// the character name. Success sets ShouldPlayOpenAni for the next scene load.
    /// </summary>
    private void _OnConnected(NetConnectionType type, NetResult res)
    {
        TCoreSystem<NetworkSys>.Instance.m_OnConnectError.UnregisterHandler(_OnConnectError);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectedEvent.UnregisterHandler(_OnConnected);

        uint uid = uint.Parse(m_uidField.text);
        Debug.Log("注册:" + uid);

        CSMsg reqMsg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((ushort)CSMsgId.CreateRequestID);
        reqMsg.stHead.uiUid = uid;
        reqMsg.stBody.stCreateReq.szName = uid.ToString();

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(reqMsg,
            delegate (CSMsgResult result, CSMsg rspMsg)
            {
                if (result != CSMsgResult.SUCC)
                {
                    Debug.LogError("create error:" + result.ToString());
                    TCoreSystem<UISys>.Instance.ShowTip("create error:" + result.ToString());
                }
                else
                {
                    Debug.Log("注册成功！");
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(12));
                    TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni = true;
                }
            },
            this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Only the tip is delayed by 0.1 seconds. The handlers are unregistered at once, so the next
    /// Create click registers them again.
    /// </summary>
    private void _OnConnectError(NetConnectionType type, NetResult result)
    {
        Debug.LogError("connect error");

        TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
        {
            TCoreSystem<UISys>.Instance.ShowTip("connect error");
        }, 0.1f);

        TCoreSystem<NetworkSys>.Instance.m_OnConnectError.UnregisterHandler(_OnConnectError);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectedEvent.UnregisterHandler(_OnConnected);
    }

    #endregion

    public void OnClickShowDebugPanel()
    {
        SetActive("DebugPanel", true);
    }

    /// <summary>
    /// Eases the bar toward its current target every frame, unless it is frozen.
    /// </summary>
    private void Update()
    {
        m_progressDisplayer.Update();
    }

    /// <summary>
    /// Keeps the window open during scene changes, because Enter_LoadScene closes it itself once
    /// loading is done.
    /// </summary>
    public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
    {
        return false;
    }

    #region check update delegate

    /// <summary>
    /// Moves to Error through the global transition. Retry fires RetryCheckVersion, which re-enters
    /// CheckVersion and checks for updates again.
    /// </summary>
    public void OnCheckUpdateError(GameUpdateSys.ErrorCode c)
    {
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.login_fetch_update_cfg_fail);
        m_fsm.Fire(LoadEvent.ErrorOccured);
        TCoreSystem<UISys>.Instance.ShowConfirm(c.ToString(),
            // 点击重试
            () =>  m_fsm.Fire(LoadEvent.RetryCheckVersion),
            () =>  Application.Quit(),
            "Common/confirm_ui_window", true);
    }

    /// <summary>
    /// Compares the installed package with the published version first, so the login that follows
    /// uses its server whatever the prompt outcome. Then it shows a package update prompt; a forced
    /// update has no cancel option. Otherwise it goes on to the resource check, or to VersionOk
    /// when nothing changed.
    /// </summary>
    public void OnCheckUpdateSuccess(UpdateCheckResult result)
    {
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.login_fetch_update_cfg_succ);
        var packageVersion = Version.Instance.GetVersion(VersionType.PackageVersion);
        // A strictly higher installed version code marks this build as one still under review. It
        // then switches the server constants to the pre-release ones. Equal or lower codes use the
        // normal servers.
        if(Version.GetVersionCode(packageVersion) > Version.GetVersionCode(result.PublishedVersion))
        {
            Debug.Log("此版本为正在提审的版本");
            Constants.IS_RELEASE_EXP = true;
            Constants.SVR_DOMAIN_NAME = Constants.PRE_ANDROID_SVR_DOMAIN;
            Constants.SVR_IP = Constants.PRE_ANDROID_SVR_IP;
        }
        else
        {
            Constants.IS_RELEASE_EXP = false;
        }

        if (result.NeedUpdate)
        {
            if (result.IsPackageUpdateAvailable)
            {
                var tips = result.PackageUpdateDesc;
                var packageUrl = result.PackageUpdateUrl;
                if (result.IsForceUpdate)
                {
                    // A forced package update has only a confirm button, which opens the download
                    // link. No event is fired, so loading stays in CheckVersion.
                    TCoreSystem<UISys>.Instance.ShowConfirm(tips,() =>
                    {
                        Application.OpenURL(packageUrl);
                    }, null, "Common/confirm_ui_window_ok_only", false);
                }
                else
                {
                    TCoreSystem<UISys>.Instance.ShowConfirm(tips, () => 
                    {
                        Application.OpenURL(packageUrl);
                    }, () => 
                    {
                        // Declining an optional package update goes on to the resource check.
                        HandleCheckResVersion(result);
                    }, "Common/confirm_ui_window_with_cancel", false);
                }
            }
            else
            {
                HandleCheckResVersion(result);
            }

        }
        else
        {
            m_fsm.Fire(LoadEvent.VersionOk);
        }
    }

    /// <summary>
    /// Stores the result before any NeedUpgrade, because Enter_Upgrading reads it. A forced update
    /// upgrades without asking. Otherwise the player may accept, which goes to Upgrading, or skip,
    /// which goes on to LoadResource with the current resources.
    /// </summary>
    private void HandleCheckResVersion(UpdateCheckResult result)
    {
        m_updateCheckResult = result;
        if (result.IsResourceUpdateAvailable)
        {
            if (result.IsForceUpdate)
            {
                m_fsm.Fire(LoadEvent.NeedUpgrade);
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(21),() =>
                {
                    m_fsm.Fire(LoadEvent.NeedUpgrade);
                },()=> 
                {
                    m_fsm.Fire(LoadEvent.VersionOk);
                }, "Common/confirm_ui_window", true);
            }
        }
        else
        {
            m_fsm.Fire(LoadEvent.VersionOk);
        }
    }
    #endregion

    #region upgrade dll delegate
    public void OnUpdateProgress(UpdateProgressInfo info)
    {
    }

    /// <summary>
    /// Retry fires RetryUpgrade, which re-enters Upgrading and restarts with the stored
    /// m_updateCheckResult.
    /// </summary>
    public void OnUpdateError(GameUpdateSys.ErrorCode c)
    {
        m_fsm.Fire(LoadEvent.ErrorOccured);
        TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(14),
                       // 点击重试
                       () =>  m_fsm.Fire(LoadEvent.RetryUpgrade),
                       () => Application.Quit(), "Common/confirm_ui_window", true);
    }

    public void OnUpdateSuccessed(GameUpdateSys.UpdateResult result)
    {
        m_fsm.Fire(LoadEvent.UpgradeFinished);
    }

    #endregion

    private void OnClickVisitorLogin()
    {
        ManuallyLoginWithChannel(LoginChannel.Visitor);
    }

    private void OnClickFacebookLogin()
    {
        ManuallyLoginWithChannel(LoginChannel.Facebook);
    }

    private void OnClickGoogleplayLogin()
    {
        ManuallyLoginWithChannel(LoginChannel.Google);
    }

    private void OnClickGameCenterLogin()
    {
        ManuallyLoginWithChannel(LoginChannel.GameCenter);
    }

    /// <summary>
    /// Shared by all four channel buttons. StartCheckVersion has a transition only out of Pretend,
    /// so clicks after loading has begun move nothing.
    /// </summary>
    private void ManuallyLoginWithChannel(LoginChannel ch)
    {
        m_loginChannel = ch;
        channelObj.SetActive(false);
        loadingObj.SetActive(true);
        m_fsm.Fire(LoadEvent.StartCheckVersion);
    }
}

/// <summary>
/// Moves a bar value toward a target at a fixed rate per second. It moves only upward and stops at
/// the target. SetTarget may move the value down, SetProgress sets it directly, and Freeze and
/// Resume pause and restart the per-frame movement.
/// </summary>
public class ProgressBarDisplayer
{
    private ProgressBar m_bar;
    private float m_speed;
    private float m_target;
    private float m_curr;

    private bool m_isFreezed;

    public ProgressBarDisplayer(ProgressBar bar, float progressSpeed)
    {
        m_bar = bar;
        m_speed = progressSpeed;
    }

    public void SetTarget(float targetPercent)
    {
        Debug.Log("set progress target:" + targetPercent);
        m_target = targetPercent;

        // A lower target snaps the bar back at once. A higher one is left for Update to climb
        // toward.
        if (m_curr > m_target)
        {
            m_curr = m_target;
            m_bar.Value = m_curr;
        }
    }

    public void Update()
    {
        if (m_isFreezed)
        {
            return;
        }

        // At a speed of 0.25 and 60 frames per second, the value rises about 0.0042 per frame
        // until it reaches the target.
        m_curr += Time.deltaTime * m_speed;
        if (m_curr > m_target)
        {
            m_curr = m_target;
        }

        m_bar.Value = m_curr;
    }

    public void Freeze()
    {
        m_isFreezed = true;
    }

    public void Resume()
    {
        m_isFreezed = false;
    }

    /// <summary>
    /// Does not clamp the value. Any value above m_target is pulled back to it on the next unfrozen
    /// Update. During LoadScene the target is 1.0, so values from 0.8 to 1.0 stay as set.
    /// </summary>
    public void SetProgress(float progress)
    {
        m_curr = progress;
        m_bar.Value = m_curr;
    }
}
