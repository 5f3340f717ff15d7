/*
 * Drives the player's login through one of two state machines: a legacy machine that connects
 * straight to the game server and sends the uid, and an SDK machine that first gets a token from
 * the BELNELIO SDK, may ask a directory service over HTTP for the server address, and can create
 * an account before logging in. Login picks the machine, stores it in m_fsm and fires CallLogin.
 * After that, each step is driven by a callback: SDK, HTTP, network connect, server reply or
 * countdown, and each callback fires an event into m_fsm. State-entry handlers then start the next
 * request. Reset clears the per-attempt data, and Clear rebuilds both machines.
 */
using System.Collections;
using zenderix.unity3d;
using LitJson;
using SkyWarProto;
using UnityEngine;
/// <summary>
/// The SDK login type sent by Enter_SdkCommmunicating depends on this value, and
/// PreviousLoginChannel stores it as an int, so changing a number changes how saved values read
/// back.
/// </summary>
public enum LoginChannel {
    [MToString("游客")]
    Visitor = 0,

    [MToString("Google_Play")]
    Google = 1,

    [MToString("Game_Center")]
    GameCenter = 2,

    [MToString("Facebook")]
    Facebook = 3,
}

[RegisterSystem(typeof (LoginMgr))]
public class LoginMgr : TCoreSystem<LoginMgr>, IInitializeable {
    /// <summary>
    /// Both machines use these states. The legacy machine never enters SdkCommunicating or
    /// CreatingAccount.
    /// </summary>
    private enum LoginState {
        Idle,
        SdkCommunicating,
        Connecting,
        Logining,
        Successed,
        Error,
        Timeout,
        CreatingAccount
    }

    /// <summary>
    /// Events fired into m_fsm by the SDK, HTTP, network, server-reply and countdown callbacks.
    /// </summary>
    private enum LoginEvent {
        CallLogin,
        SdkReturnSucc,
        SdkReturnFail,
        ConnectSvrSucc,
        ConnectSvrFail,
        LoginSucc,
        LoginFail,
        OnTimeOut,
        GotoIdle,
        StartCreateAcc,
        CreateAccSucc,
        CreateAccFail,
    }

    /// <summary>
    /// Chooses which machine Login runs and how _RequestLogin identifies the player.
    /// </summary>
    public enum LoginType {
        Legacy, /* 原来的登陆方式 */ 
        BELNELIO /* 最新的登陆方式 */
    }

    public const string ShouldPlayOpenAniKey = "_ShouldPlayOpenAni";
    private const string kIsFirstTimeLoginKey = "_IsFirstTimeLogin";
    private const string kShouldAutoLoginKey = "_ShouldAutoLogin";
    /// <summary>
    /// Seconds to wait for the login reply, counted from when _RequestLogin sends the request.
    /// </summary>
    private const float LOGIN_TIME_OUT = 5.0f;
    private const string kPreviousLoginChannel = "kPreviousLoginChannel";
    public delegate void LoginErrorHandler (string error);
    public delegate void LoginSuccHandler ();
    public delegate void LoginTimeOutHandler ();

    /// <summary>
    /// Points at m_sdkFsm or m_legacyFsm, set by Login. Every callback fires its event here.
    /// </summary>
    private StateMachine<LoginState, LoginEvent> m_fsm;
    private StateMachine<LoginState, LoginEvent> m_sdkFsm;
    private StateMachine<LoginState, LoginEvent> m_legacyFsm;
    private string m_ip;
    private int m_port;
    private LoginType m_loginType;
    private LoginChannel m_channel;
    /// <summary>
    /// Countdown for the login reply. It is dropped by Reset and on success.
    /// </summary>
    private CountDown m_loginCD;
    /// <summary>
    /// On the legacy path this is the uid passed to Login. On the SDK path it is replaced by the
    /// server's uid when the reply asks for account creation.
    /// </summary>
    private uint m_uid;
    private TortaDorTokenData m_tokenData;
    /// <summary>
    /// 登陆成功event.
    /// </summary>
    public event LoginSuccHandler OnLoginSuccess;

    /// <summary>
    /// 登陆失败event.
    /// </summary>
    public event LoginErrorHandler OnLoginError;
    /// <summary>
    /// 登陆超时event.
    /// </summary>
    public event LoginTimeOutHandler OnLoginTimeOut;

    #region public properties
    /// <summary>
    /// Stored inverted: an unset key or 0 reads as true, and setting false writes 1. A fresh
    /// install therefore plays the animation.
    /// </summary>
    public bool ShouldPlayOpenAni {
        get { return PlayerPrefs.GetInt (ShouldPlayOpenAniKey) <= 0; }
        set {
            var v = value ? 0 : 1;
            PlayerPrefs.SetInt (ShouldPlayOpenAniKey, v);
            PlayerPrefs.Save ();
        }
    }

    /// <summary>
    /// Uses the same inverted storage as ShouldPlayOpenAni, so it reads true until it is set to
    /// false.
    /// </summary>
    public bool IsFirstTimeLogin {
        get { return PlayerPrefs.GetInt (kIsFirstTimeLoginKey) <= 0; }
        set {
            var v = value ? 0 : 1;
            PlayerPrefs.SetInt (kIsFirstTimeLoginKey, v);
            PlayerPrefs.Save ();
        }
    }

    /// <summary>
    /// Not inverted: an unset key reads 0, so auto login is off until it is set to true.
    /// </summary>
    public bool ShouldAutoLogin {
        get { return PlayerPrefs.GetInt (kShouldAutoLoginKey) > 0; }
        set {
            var v = value ? 1 : 0;
            PlayerPrefs.SetInt (kShouldAutoLoginKey, v);
            PlayerPrefs.Save ();
        }
    }
    #endregion
    #region public

    /// <summary>
    /// Non-release builds start the SDK in dev mode and release builds in the other mode. The
    /// machines are built after that.
    /// </summary>
    public void Initialize () {
        var devInit = !Constants.RELEASE;
        BELNELIOMgr.Instance.InitBELNELIO (devInit, !devInit);
        SetupFSM ();
    }

    /// <summary>
    /// Rebuilding the machines puts both back in Idle, so a new Login is accepted even after
    /// Successed, which has no outgoing transition.
    /// </summary>
    public void Clear () {
        SetupFSM ();

        // 清除所有登陆相关的回调函数
        OnLoginError = null;
        OnLoginSuccess = null;
        OnLoginTimeOut = null;
    }

    private void SetupFSM () {
        SetupLegacyFsm ();
        SetupSdkFsm ();
    }

    public string GetServerIp () {
        return m_ip;
    }

    public int GetServerPort () {
        return m_port;
    }

    public TortaDorTokenData GetLoginToken () {
        return m_tokenData;
    }

    /// <summary>
    /// Legacy path: Idle → Connecting → Logining → Successed. A failure goes to Error and then back
    /// to Idle.
    /// </summary>
    private void SetupLegacyFsm () {
        m_legacyFsm = new StateMachine<LoginState, LoginEvent> ();

        m_legacyFsm.In (LoginState.Idle).On (LoginEvent.CallLogin).GoTo (LoginState.Connecting);

        m_legacyFsm.In (LoginState.Connecting)
            .On (LoginEvent.ConnectSvrSucc).GoTo (LoginState.Logining)
            .On (LoginEvent.ConnectSvrFail).GoTo (LoginState.Error)
            .ExecuteOnEnter (Enter_Connecting);

        m_legacyFsm.In (LoginState.Logining).On (LoginEvent.LoginSucc).GoTo (LoginState.Successed)
            .On (LoginEvent.LoginFail).GoTo (LoginState.Error)
            .ExecuteOnEnter (Enter_Logining);

        m_legacyFsm.In (LoginState.Successed).ExecuteOnEnter (Enter_LoginSucc);

        m_legacyFsm.In (LoginState.Error).On (LoginEvent.GotoIdle).GoTo (LoginState.Idle).ExecuteOnEnter (Enter_Error);

        m_legacyFsm.In (LoginState.Timeout).On (LoginEvent.GotoIdle).GoTo (LoginState.Idle).ExecuteOnEnter (Enter_TimeOut);

        // From any state, OnTimeOut moves to Timeout. The event comes from the login countdown or
        // from a connect timeout.
        m_legacyFsm.AddGlobalTransition (LoginEvent.OnTimeOut, LoginState.Timeout);

        m_legacyFsm.Initialize (LoginState.Idle);

        m_legacyFsm.Start ();
    }

    /// <summary>
    /// SDK path: Idle → SdkCommunicating → Connecting → Logining. From Logining it goes either to
    /// Successed or through CreatingAccount and back to Logining.
    /// </summary>
    private void SetupSdkFsm () {
        m_sdkFsm = new StateMachine<LoginState, LoginEvent> ();

        m_sdkFsm.In (LoginState.Idle).On (LoginEvent.CallLogin).GoTo (LoginState.SdkCommunicating);

        m_sdkFsm.In (LoginState.SdkCommunicating)
            .On (LoginEvent.SdkReturnSucc).GoTo (LoginState.Connecting)
            .On (LoginEvent.SdkReturnFail).GoTo (LoginState.Error)
            .ExecuteOnEnter (Enter_SdkCommmunicating);

        m_sdkFsm.In (LoginState.Connecting)
            .On (LoginEvent.ConnectSvrSucc).GoTo (LoginState.Logining)
            .On (LoginEvent.ConnectSvrFail).GoTo (LoginState.Error)
            .ExecuteOnEnter (Enter_Connecting);

        m_sdkFsm.In (LoginState.Logining).On (LoginEvent.LoginSucc).GoTo (LoginState.Successed)
            .On (LoginEvent.LoginFail).GoTo (LoginState.Error)
            .On (LoginEvent.StartCreateAcc).GoTo (LoginState.CreatingAccount)
            .ExecuteOnEnter (Enter_Logining);

        m_sdkFsm.In (LoginState.CreatingAccount)
            .On (LoginEvent.CreateAccSucc).GoTo (LoginState.Logining)
            .On (LoginEvent.CreateAccFail).GoTo (LoginState.Error)
            .ExecuteOnEnter (Enter_CreateAccount);

        m_sdkFsm.In (LoginState.Successed).ExecuteOnEnter (Enter_LoginSucc);

        m_sdkFsm.In (LoginState.Error).On (LoginEvent.GotoIdle).GoTo (LoginState.Idle).ExecuteOnEnter (Enter_Error);

        m_sdkFsm.In (LoginState.Timeout).On (LoginEvent.GotoIdle).GoTo (LoginState.Idle).ExecuteOnEnter (Enter_TimeOut);

        m_sdkFsm.AddGlobalTransition (LoginEvent.OnTimeOut, LoginState.Timeout);

        m_sdkFsm.Initialize (LoginState.Idle);

        m_sdkFsm.Start ();
    }

    public void UnInitialize () { }

    /// <summary>
    /// Registered for each attempt by Login, after Reset has removed any earlier registration, so
    /// each handler is registered once.
    /// </summary>
    private void SetupListeners () {
        TCoreSystem<NetworkSys>.Instance.m_OnConnectedEvent.RegisterHandler (_OnConnected);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectError.RegisterHandler (_OnConnectError);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectTimeOut.RegisterHandler (_OnConnectTimeOut);
        TCoreSystem<NetworkSys>.Instance.m_OnDisConnect.RegisterHandler (_OnDisConnected);
    }

    private void RemoveListeners () {
        TCoreSystem<NetworkSys>.Instance.m_OnConnectedEvent.UnregisterHandler (_OnConnected);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectError.UnregisterHandler (_OnConnectError);
        TCoreSystem<NetworkSys>.Instance.m_OnConnectTimeOut.UnregisterHandler (_OnConnectTimeOut);
        TCoreSystem<NetworkSys>.Instance.m_OnDisConnect.UnregisterHandler (_OnDisConnected);
    }

    public void Login (uint uid, string ip, int port, LoginType type = LoginType.Legacy) {
        m_loginType = type;

        if (type == LoginType.BELNELIO) {
            m_fsm = m_sdkFsm;
        } else {
            m_fsm = m_legacyFsm;
        }

        // A call made while an attempt is running is only logged. After a successful login the
        // machine stays in Successed, so later calls are ignored until Clear rebuilds the
        // machines.
        if (!m_fsm.CurrentStateId.Equals (LoginState.Idle)) {
            Debug.Log ("current state:" + m_fsm.CurrentStateId);
            return;
        }

        // Reset runs first because it removes listeners and clears fields; the values set below
        // would otherwise be wiped.
        Reset ();
        SetupListeners ();
        m_ip = ip;
        m_port = port;
        m_uid = uid; //按理来说，该uid应可以通过验证为服务器验证，而不是前端验证获得.
        m_fsm.Fire (LoginEvent.CallLogin);
    }

    public LoginChannel GetCurrentLoginChannel () {
        return m_channel;
    }

    /// <summary>
    /// This overload takes no uid, so m_uid stays 0 after Reset until a server reply sets it. It
    /// also records the channel that the SDK step and PreviousLoginChannel use.
    /// </summary>
    public void Login (string ip, int port, LoginType type = LoginType.BELNELIO,
        LoginChannel channel = LoginChannel.Visitor) {
        m_channel = channel;
        m_loginType = type;
        Debug.Log ("login type:" + type);
        Debug.Log ("login channel:" + channel);

        if (type == LoginType.BELNELIO) {
            m_fsm = m_sdkFsm;
        } else {
            m_fsm = m_legacyFsm;
        }

        if (!m_fsm.CurrentStateId.Equals (LoginState.Idle)) {
            Debug.Log ("current state:" + m_fsm.CurrentStateId);
            return;
        }

        Reset ();
        SetupListeners ();
        m_ip = ip;
        m_port = port;
        m_fsm.Fire (LoginEvent.CallLogin);
    }

    /// <summary>
    /// Clears the endpoint, uid, token, countdown and network listeners. It also drops queued
    /// game-server messages that have this object as owner.
    /// </summary>
    public override void Reset () {
        m_uid = 0;
        m_ip = null;
        m_port = 0;
        m_tokenData = null;

        if (m_loginCD != null) {
            TCoreSystem<CountdownSys>.Instance.UnRegister (m_loginCD);
            m_loginCD = null;
        }

        RemoveListeners ();
        TCoreSystem<NetworkSys>.Instance.RemoveSeqMsg (this, NetConnectionType.GameServer);
    }

    public LoginType GetLoginType () {
        return m_loginType;
    }

    /// <summary>
    /// The BELNELIO path identifies the player by token and open id; the legacy path puts the uid in
    /// the message header instead. The 5 second countdown starts only after the request is sent, so
    /// it covers the login reply and not the connect.
    /// </summary>
    private void _RequestLogin (TortaDorTokenData data) {
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg (1);
        var body = msg.stBody.stLoginReq;

        // The SDK path sends token, open id and key index. The legacy path sends only the uid in
        // the header.
        if (m_loginType == LoginType.BELNELIO) {
            body.szToken = data.m_strTortaDorToken;
            body.szOpenID = data.m_strTortaDorOpenID;
            // int.Parse throws if m_strKeyIndex is not a whole number.
            body.iOpenIDIndex = (int) int.Parse (data.m_strKeyIndex);
            body.iType = 1;

            Debug.Log ("token set:" + !string.IsNullOrEmpty (body.szToken));
            Debug.Log ("openID:" + body.szOpenID);
            Debug.Log ("openIdIndex:" + body.iOpenIDIndex);
        } else {
            msg.stHead.uiUid = m_uid;
        }

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback (msg, OnLoginRsp, this, NetConnectionType.GameServer);

        // A login sent again after creating the role replaces the first request's countdown.
        TCoreSystem<CountdownSys>.Instance.UnRegister (m_loginCD);
        // The countdown completes once after LOGIN_TIME_OUT seconds and calls
        // _LoginCountDownCompleted.
        m_loginCD = TCoreSystem<CountdownSys>.Instance.Register (LOGIN_TIME_OUT, 1);
        m_loginCD.onComplete += _LoginCountDownCompleted;
    }

    #region consumer methods

    private void _LoginCountDownCompleted (object context) {
        // This event moves m_fsm to Timeout through the global transition.
        m_fsm.Fire (LoginEvent.OnTimeOut);
    }

    private void OnLoginRsp (CSMsgResult result, CSMsg msg) {
        if (result == CSMsgResult.SUCCESS) {
            var body = msg.stBody.stLoginRsp;
            var serverCode = body.nResult;

            // A server code of 0 means success and 10 means the account must be created. Any other
            // code fails. For example, code 5 fires LoginFail and reports "ServerCode:5".
            if (serverCode == 0) {
                Debug.Log ("Login " + msg.stBody.stLoginRsp.szName + " result is " + msg.stBody.stLoginRsp.nResult);
                Debug.Log ("Login success, uid:" + body.uiUid);

                // Player data and server time are stored before LoginSucc fires, so OnLoginSuccess
                // subscribers see them filled in.
                TCoreSystem<GameDataMgr>.Instance.UID = body.uiUid;
                TCoreSystem<GameDataMgr>.Instance.Name = body.szName;
                TCoreSystem<GameDataMgr>.Instance.LoginDayCount = body.iLoginDayCount;
                TCoreSystem<TimerSys>.Instance.UpdateCurrentDataTime (msg.stBody.stLoginRsp.uiCurServerTime);
                TCoreSystem<CountdownSys>.Instance.SetServerTime (msg.stBody.stLoginRsp.uiCurServerTime);

                var e = GameEvents.Get<LoginSuccessEvent> ();
                TCoreSystem<EventSys>.Instance.Publish (e);
                m_fsm.Fire (LoginEvent.LoginSucc);
            } else if (serverCode == 10) {
                Debug.Log ("need register account, uid:" + m_uid);
                // Enter_CreateAccount uses this server uid as both the message header uid and the
                // new name.
                m_uid = body.uiUid;
                m_fsm.Fire (LoginEvent.StartCreateAcc);
            } else {
                Debug.LogError ("Login error, serverCode:" + serverCode);
                m_fsm.Fire (LoginEvent.LoginFail);

                if (OnLoginError != null) {
                    OnLoginError ("ServerCode:" + serverCode);
                }
            }
        } else {
            // A transport failure also counts as LoginFail, and the CSMsgResult text is reported.
            Debug.LogError ("Login error: " + result);
            m_fsm.Fire (LoginEvent.LoginFail);

            if (OnLoginError != null) {
                OnLoginError (result.ToString ());
            }
        }
    }

    private void OnCreateRsp (CSMsgResult result, CSMsg msg) {
        // A failed creation goes to Error. A successful one returns to Logining, which sends the
        // login again.
        if (result != CSMsgResult.SUCCESS) {
            Debug.LogError ("create error:" + result);
            m_fsm.Fire (LoginEvent.CreateAccFail);

            if (OnLoginError != null) {
                OnLoginError ("create account error:" + result);
            }
        } else {
            Debug.Log ("注册成功！");
            m_fsm.Fire (LoginEvent.CreateAccSucc);
        }
    }

    /// <summary>
    /// When the SDK reports an account switch, the Login scene is reloaded.
    /// </summary>
    private void OnSwitchAccountCallback (string strAccount) {
        Debug.LogError ("OnSwitchAccount!!!");
        TCoreSystem<SceneMgr>.Instance.LoadScene ("Login");
    }
    #endregion
    #endregion

    #region private
    #region fsm callbacks
    /// <summary>
    /// Turns the channel into the SDK login type. The SDK's answer arrives in OnLoginCallback.
    /// </summary>
    private void Enter_SdkCommmunicating () {
        System.Collections.Generic.Dictionary<eLoginInfo, string> dic =
            new System.Collections.Generic.Dictionary<eLoginInfo, string> ();

        switch (m_channel) {
            case LoginChannel.Facebook:
                dic.Add (eLoginInfo.Login_Type, BELNELIOParam.m_strLoginFaceBook);
                break;
            case LoginChannel.GameCenter:
                dic.Add (eLoginInfo.Login_Type, BELNELIOParam.m_strLoginGameCenter);
                break;
            case LoginChannel.Google:
                dic.Add (eLoginInfo.Login_Type, BELNELIOParam.m_strLoginGoogle);
                break;
            case LoginChannel.Visitor:
                dic.Add (eLoginInfo.Login_Type, BELNELIOParam.m_strLoginGuest);
                break;
        }

        BELNELIOMgr.Instance.Login (OnLoginCallback, OnSwitchAccountCallback, dic);
    }

    /// <summary>
    /// The outcome comes back through _OnConnected, _OnConnectError or _OnConnectTimeOut, which
    /// Login registered.
    /// </summary>
    private void Enter_Connecting () {
        Debug.LogError ("connecting... ip:" + m_ip + ":" + m_port);
        TCoreSystem<NetworkSys>.Instance.CreateNetConnection (NetConnectionType.GameServer, m_ip, m_port);
        Debug.Log ("NetConn create called");
    }

    /// <summary>
    /// m_tokenData is null on the legacy path. _RequestLogin reads it only for BELNELIO.
    /// </summary>
    private void Enter_Logining () {
        _RequestLogin (m_tokenData);
    }

    /// <summary>
    /// Reset runs before GotoIdle so the machine goes back to Idle with no leftover countdown or
    /// listeners, and the next Login is accepted.
    /// </summary>
    private void Enter_Error () {
        Reset ();
        m_fsm.Fire (LoginEvent.GotoIdle);
    }

    /// <summary>
    /// Subscribers are called before Reset, so they can still read the server address and token.
    /// </summary>
    private void Enter_TimeOut () {
        if (OnLoginTimeOut != null) {
            OnLoginTimeOut ();
        }

        Reset ();
        m_fsm.Fire (LoginEvent.GotoIdle);
    }

    /// <summary>
    /// Unregistering the countdown stops a late OnTimeOut from moving a finished login to Timeout.
    /// </summary>
    private void Enter_LoginSucc () {
        RemoveListeners ();
        TCoreSystem<CountdownSys>.Instance.UnRegister (m_loginCD);
        m_loginCD = null;

        if (OnLoginSuccess != null) {
            OnLoginSuccess ();
        }

        // Only a successful login saves the channel.
        PreviousLoginChannel = m_channel;
    }

    /// <summary>
    /// The server uid is used as header uid and as the name. The token fields are added only when
    /// an SDK token exists.
    /// </summary>
    private void Enter_CreateAccount () {
        //m_uid是账户uid，而这是msg发出uid，疾步所谓

        Debug.Log ("注册:" + m_uid);
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg (3);
        msg.stHead.uiUid = m_uid;
        msg.stBody.stCreateReq.szName = m_uid.ToString ();

        if (m_tokenData != null) {
            msg.stBody.stCreateReq.szToken = m_tokenData.m_strTortaDorToken;
            msg.stBody.stCreateReq.iType = 0;
            msg.stBody.stCreateReq.iOpenIDIndex = (int) int.Parse (m_tokenData.m_strKeyIndex);
        }

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback (msg, OnCreateRsp, this, NetConnectionType.GameServer);
    }
    #endregion

    #region consumer methods

    private void OnLoginCallback (TortaDorTokenData data) {
        // A null result and a non-success code are handled the same way. A null result is reported
        // as "Error:null".
        if (data == null || data.m_eErrorCode != eResultInfo.Result_Success) {
            string errorCode = data != null ? data.m_eErrorCode.ToString () : "null";
            Debug.LogError ("SDK_Login OnLogin get err code = " + errorCode);
            m_fsm.Fire (LoginEvent.SdkReturnFail);

            if (OnLoginError != null) {
                OnLoginError ("Error:" + errorCode);
            }
        } else {
            Debug.Log ("SDK_Login OnLogin token received");
            m_tokenData = data;

            // Release builds ask the directory service for the server address. Other builds keep
            // the ip and port passed to Login.
            if (Constants.RELEASE) {
                string url = Constants.DIRECTORY_URL;

                string openId;

                // Open ids below 100000 are shifted up by 100000. For example, "42" becomes
                // "100042", while "123456" is sent unchanged. int.Parse throws if the id is not
                // numeric.
                if (int.Parse (m_tokenData.m_strTortaDorOpenID) < 100000) {
                    openId = (int.Parse (m_tokenData.m_strTortaDorOpenID) + 100000).ToString ();
                } else {
                    openId = m_tokenData.m_strTortaDorOpenID;
                }

                // IS_RELEASE_EXP sends servertype 0; otherwise 1 is sent.
                int type = Constants.IS_RELEASE_EXP ? 0 : 1;
                var postDataStr = EZFunTools.LinkStr ("openid=", openId, "&servertype=", type, "&token=",
                    m_tokenData.m_strTortaDorToken);

                // The reply must hold data.ip and data.port. A missing field or an unparsable port
                // fires SdkReturnFail instead of SdkReturnSucc.
                GameRoot.StartMonoCoroutine (HttpReq (url, postDataStr, (string msg) => {
                    try {
                        JsonData result = JsonMapper.ToObject (msg);
                        Debug.Log ("JsonData    " + result["data"]["ip"] + "   " + result["data"]["port"]);
                        m_ip = result["data"]["ip"].ToString ();
                        TCoreSystem<GameDataMgr>.Instance.IP = m_ip;
                        m_port = int.Parse (result["data"]["port"].ToString ());
                    } catch (System.Exception ex) {
                        Debug.LogError ("directory reply error:" + ex.Message);
                        m_fsm.Fire (LoginEvent.SdkReturnFail);
                        return;
                    }
                    Debug.Log ("server ip:" + m_ip + ":" + m_port);
                    m_fsm.Fire (LoginEvent.SdkReturnSucc);
                }));
            } else {
                TCoreSystem<GameDataMgr>.Instance.IP = m_ip;
                m_fsm.Fire (LoginEvent.SdkReturnSucc);
            }
        }
    }

    /// <summary>
    /// Sends a GET request with the data in the query string. On an HTTP error it fires
    /// SdkReturnFail itself, so the action runs only on a good reply.
    /// </summary>
    private IEnumerator HttpReq (string url, string postDataStr, System.Action<string> action) {
        // An empty postDataStr leaves url as it is. Otherwise url becomes url + "?" + postDataStr,
        // for example "base?openid=100042&servertype=1&token=…".
        url += (postDataStr != string.Empty ? "?" : string.Empty) + postDataStr;
        // Only the part before '?' is logged, so the query string with the token is not written to
        // the log.
        Debug.Log ("Request url:" + url.Split ('?')[0]);
        WWW www = new WWW (url);
        yield return www;

        if (string.IsNullOrEmpty (www.error)) {
            action.Invoke (www.text);
            www.Dispose ();
        } else {
            Debug.LogError (www.error);
            m_fsm.Fire (LoginEvent.SdkReturnFail);
        }
    }

    public string GetOpenID () {
        // This returns m_strOpenID, a different field from the m_strTortaDorOpenID sent in
        // requests. With no token it returns an empty string.
        if (m_tokenData != null) {
            return m_tokenData.m_strOpenID;
        }

        return string.Empty;
    }

    private void _OnConnected (NetConnectionType connectorType, NetResult result) {
        Debug.Log ("_OnConnected");

        // Events for other connection types are ignored. Game data and message handlers are set up
        // before ConnectSvrSucc, so this work is done before Enter_Logining sends the request.
        if (connectorType == NetConnectionType.GameServer) {
            Debug.Log ("connected.");
            TCoreSystem<GameDataMgr>.Instance.Init ();
            TCoreSystem<GlobalNetMsgHandler>.Instance.RegisterMessageHandlers ();
            TCoreSystem<KickOfflineHandler>.Instance.RegisterMessageHandlers ();
            var e = GameEvents.Get<GameServerConnectedEvent> ();
            TCoreSystem<EventSys>.Instance.Publish (e);
            m_fsm.Fire (LoginEvent.ConnectSvrSucc);
        }
    }

    private void _OnConnectError (NetConnectionType connectorType, NetResult result) {
        if (connectorType == NetConnectionType.GameServer) {
            Debug.LogError ("connect error:" + result);
            // A connect failure goes to Error, which resets and returns to Idle.
            m_fsm.Fire (LoginEvent.ConnectSvrFail);

            if (OnLoginError != null) {
                OnLoginError ("connectError:" + result);
            }
        }
    }

    /// <summary>
    /// A disconnect is only logged and does not change the machine state.
    /// </summary>
    private void _OnDisConnected (NetConnectionType connectorType, NetResult result) {
        if (connectorType == NetConnectionType.GameServer) {
            Debug.Log ("disconnected");
        }
    }

    private void _OnConnectTimeOut (NetConnectionType connectorType) {
        if (connectorType == NetConnectionType.GameServer) {
            Debug.LogError ("connect timeout");
            // A connect timeout uses the same global Timeout transition as the login countdown.
            m_fsm.Fire (LoginEvent.OnTimeOut);
        }
    }
    #endregion

    public void Logout () {
        // Clear runs first so no login callbacks fire while the other systems reset. NetworkSys is
        // reset last, just before the Login scene loads.
        Clear ();
        TCoreSystem<GameDataMgr>.Instance.Reset ();
        TCoreSystem<AnnouncementSys>.Instance.Reset ();
        TCoreSystem<MailSys>.Instance.Reset ();
        TCoreSystem<AccountBindMgr>.Instance.ResetBindTaskFlag ();
        TCoreSystem<NetworkMonitor>.Instance.StopAllMonitor ();
        TCoreSystem<WorldMapLoginMgr>.Instance.Clear ();
        TCoreSystem<HeroSys>.Instance.Reset ();
        TCoreSystem<ResOutputSys>.Instance.Clear ();
        TCoreSystem<EquipmentSys>.Instance.Clear ();
        TCoreSystem<BagSys>.Instance.Clear ();
        TCoreSystem<RoleSys>.Instance.Clear ();
        TCoreSystem<MainLandMapMgr>.Instance.Reset ();
        TCoreSystem<NetworkSys>.Instance.Reset ();
        TCoreSystem<SceneMgr>.Instance.LoadScene ("Login");
    }

    public LoginChannel PreviousLoginChannel {
        get {
            // An unset key reads 0, which is Visitor.
            int channel = PlayerPrefs.GetInt (kPreviousLoginChannel);
            return (LoginChannel) channel;
        }
        set {
            int channel = (int) value;
            PlayerPrefs.SetInt (kPreviousLoginChannel, channel);
            PlayerPrefs.Save ();
        }
    }
    #endregion
}
