/*
 * Logs in to the world map server through a state machine and reports success, error or timeout
 * through its events. Login stores the address and token, registers network handlers and fires
 * CallLogin; entering Connecting opens the connection, and the connected handler moves on to
 * Logining, which sends the login request and starts a countdown. The response handler fires
 * LoginSucc or LoginFail, connect errors fire ConnectSvrFail, and a connect timeout or the
 * countdown ending fires the global OnTimeOut. Error and Timeout both reset the attempt and return
 * to Idle for the next Login call.
 */
using UnityEngine;
using zenderix.unity3d;
using SGame;

[RegisterSystem(typeof(WorldMapLoginMgr))]
public class WorldMapLoginMgr : TCoreSystem<WorldMapLoginMgr>, IInitializeable
{
    public delegate void LoginSuccHandler();
    public delegate void LoginErrorHandler(string error);
    public delegate void LoginTimeOutHandler();
    /// <summary>
    /// Seconds the login request may go unanswered; the countdown started in _RequestLogin fires
    /// OnTimeOut when it completes.
    /// </summary>
    const float LOGIN_TIME_OUT = 5f;

    enum LoginState
    {
        Idle,
        Connecting,//connecting world map server
        Logining,//logining world map server
        Successed,
        Error,
        Timeout
    }

    enum LoginEvent
    {
        CallLogin,
        ConnectSvrSucc,
        ConnectSvrFail,
        LoginSucc,
        LoginFail,
        GotoIdle,
        OnTimeOut
    }

    public event LoginSuccHandler OnLoginSuccess;
    public event LoginErrorHandler OnLoginError;
    public event LoginTimeOutHandler OnLoginTimeOut;

    uint m_uid;
    string m_ip;
    int m_port;
    TortaDorTokenData m_tokenData;
    StateMachine<LoginState, LoginEvent> m_fsm;
    CountDown m_loginCD;

    public void Initialize()
    {
        SetupFSM();
    }

    public void UnInitialize()
    {
    }

    public bool IsLogin
    {
        get
        {
            // Successed has no outgoing transitions of its own, so this stays true until Clear
            // rebuilds the machine or a global OnTimeOut moves it to Timeout.
            return m_fsm.CurrentStateId == LoginState.Successed;
        }
    }

    public void Clear()
    {
        // Rebuilding the machine returns it to Idle; clearing the events drops every subscriber,
        // so callers must subscribe again before the next Login.
        SetupFSM();
        OnLoginError = null;
        OnLoginSuccess = null;
        OnLoginTimeOut = null;
    }

    void SetupFSM()
    {
        m_fsm = new StateMachine<LoginState, LoginEvent>();

        m_fsm.In(LoginState.Idle)
            .On(LoginEvent.CallLogin).GoTo(LoginState.Connecting);

        m_fsm.In(LoginState.Connecting)
            .On(LoginEvent.ConnectSvrSucc).GoTo(LoginState.Logining)
            .On(LoginEvent.ConnectSvrFail).GoTo(LoginState.Error)
            .ExecuteOnEnter(Enter_Connecting);

        m_fsm.In(LoginState.Logining)
            .On(LoginEvent.LoginSucc).GoTo(LoginState.Successed)
            .On(LoginEvent.LoginFail).GoTo(LoginState.Error)
            .ExecuteOnEnter(Enter_Logining);

        m_fsm.In(LoginState.Successed)
            .ExecuteOnEnter(Enter_LoginSucc);

        m_fsm.In(LoginState.Error)
            .On(LoginEvent.GotoIdle).GoTo(LoginState.Idle)
            .ExecuteOnEnter(Enter_Error);

        m_fsm.In(LoginState.Timeout)
            .On(LoginEvent.GotoIdle).GoTo(LoginState.Idle)
            .ExecuteOnEnter(Enter_TimeOut);

        // Applies from any state, so a connect timeout or the countdown can end an attempt whether
        // it is still connecting or waiting for the login reply.
        m_fsm.AddGlobalTransition(LoginEvent.OnTimeOut, LoginState.Timeout);

        m_fsm.Initialize(LoginState.Idle);
        m_fsm.Start();
    }

    private void Enter_Connecting()
    {
        Debug.Log("connecting... ip:" + m_ip + ":" + m_port);

        NetworkSys sys = NetworkSys.Instance;
        sys.CreateNetConnection(NetConnectionType.WorldMapServer, m_ip, m_port);
    }

    void Enter_Logining()
    {
        _RequestLogin(m_tokenData);
    }

    void _RequestLogin(TortaDorTokenData data)
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((int)SkyWarProto.ECSMsgType.CS_MSG_LOGIN);

        SkyWarProto.CSLoginReq reqBody = reqMsg.stBody.stLoginReq;

        LoginMgr.LoginType type = LoginMgr.Instance.GetLoginType();

        // BELNELIO logins identify the player by token and open ID in the body. Other login types
        // send only the uid in the header. int.Parse throws if m_strKeyIndex is not an integer.
        if (type == LoginMgr.LoginType.BELNELIO)
        {
            reqBody.szToken = data.m_strTortaDorToken;
            reqBody.szOpenID = data.m_strTortaDorOpenID;
            reqBody.iOpenIDIndex = int.Parse(data.m_strKeyIndex);
            reqBody.iType = (int)SkyWarProto.ELoginType.LOGIN_TYPE_BELNELIO;
        }
        else
        {
            reqMsg.stHead.uiUid = m_uid;
        }

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, OnLoginRsp, this, NetConnectionType.WorldMapServer);

        // Started after sending, so the reply must arrive within LOGIN_TIME_OUT; Enter_LoginSucc
        // and Reset unregister it, otherwise _LoginCountDownCompleted fires OnTimeOut.
        m_loginCD = CountdownSys.Instance.Register(LOGIN_TIME_OUT, 1f, null);
        m_loginCD.onComplete += _LoginCountDownCompleted;
    }

    void _LoginCountDownCompleted(object context)
    {
        m_fsm.Fire(LoginEvent.OnTimeOut);
    }

    void Enter_LoginSucc()
    {
        // Handlers are removed and the countdown cancelled before subscribers run, so later
        // network events or the countdown cannot move the machine out of Successed.
        RemoveListeners();

        CountdownSys.Instance.UnRegister(m_loginCD);
        m_loginCD = null;

        if (OnLoginSuccess != null)
        {
            OnLoginSuccess();
        }
    }

    void Enter_Error()
    {
        // Reset clears the connection details, cancels the countdown and unregisters handlers;
        // GotoIdle then lets Login start a new attempt.
        Reset();
        m_fsm.Fire(LoginEvent.GotoIdle);
    }

    void Enter_TimeOut()
    {
        // Subscribers hear about the timeout before Reset clears the stored address and token.
        if (OnLoginTimeOut != null)
        {
            OnLoginTimeOut();
        }

        Reset();
        m_fsm.Fire(LoginEvent.GotoIdle);
    }

    public void Login(uint uid, string ip, int port, TortaDorTokenData tokenData)
    {
        // Clearing a previous attempt's handlers and countdown first keeps them from acting on
        // this one; CallLogin is mapped only from Idle.
        Reset();

        SetupListeners();
        m_uid = uid;
        m_ip = ip;
        m_port = port;
        m_tokenData = tokenData;

        m_fsm.Fire(LoginEvent.CallLogin);

        AppsFlyerMgr.AFEvent(AppsFlyerEvent.creat_map_connect);
    }

    void OnLoginRsp(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        // Transport failures and nonzero server codes are handled alike: LoginFail moves to Error,
        // and OnLoginError receives either the result name or "ServerCode:" plus the code.
        if (result != CSMsgResult.Success)
        {
            Debug.LogError("Login error: " + result);
            m_fsm.Fire(LoginEvent.LoginFail);
            if (OnLoginError != null)
            {
                OnLoginError(result.ToString());
            }

            return;
        }

        SkyWarProto.CSLoginRsp stBody = msg.stBody.stLoginRsp;

        short rsp = stBody.nResult;

        // Zero is the only server result treated as success.
        if (rsp == 0)
        {
            Debug.Log("Login " + msg.stBody.stLoginRsp.szName + " result is " + msg.stBody.stLoginRsp.nResult);

            Debug.Log("Login world map success, uid:" + stBody.uiUid);
            m_fsm.Fire(LoginEvent.LoginSucc);
        }
        else
        {
            Debug.LogError("Login error, serverCode:" + rsp);
            m_fsm.Fire(LoginEvent.LoginFail);
            if (OnLoginError != null)
            {
                OnLoginError("ServerCode:" + rsp);
            }
        }
    }
    void SetupListeners()
    {
        NetworkSys.Instance.m_OnConnectedEvent.RegisterHandler(_OnConnected);
        NetworkSys.Instance.m_OnConnectError.RegisterHandler(_OnConnectError);
        NetworkSys.Instance.m_OnConnectTimeOut.RegisterHandler(_OnConnectTimeOut);
        NetworkSys.Instance.m_OnDisConnect.RegisterHandler(_OnDisConnected);
    }

    void RemoveListeners()
    {
        NetworkSys.Instance.m_OnConnectedEvent.UnregisterHandler(_OnConnected);
        NetworkSys.Instance.m_OnConnectError.UnregisterHandler(_OnConnectError);
        NetworkSys.Instance.m_OnConnectTimeOut.UnregisterHandler(_OnConnectTimeOut);
        NetworkSys.Instance.m_OnDisConnect.UnregisterHandler(_OnDisConnected);
    }

    public override void Reset()
    {
        m_ip = null;
        m_port = 0;
        m_tokenData = null;

        if (m_loginCD != null)
        {
            CountdownSys.Instance.UnRegister(m_loginCD);
            m_loginCD = null;
        }

        RemoveListeners();
        NetworkSys.Instance.RemoveSeqMsg(this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Connection events arrive for every connection type, so each of these handlers acts only on
    /// WorldMapServer.
    /// </summary>
    void _OnConnected(NetConnectionType connectorType, NetResult result)
    {
        if (connectorType == NetConnectionType.WorldMapServer)
        {
            Debug.Log("connected.");
            m_fsm.Fire(LoginEvent.ConnectSvrSucc);
        }
    }

    void _OnConnectError(NetConnectionType connectorType, NetResult result)
    {
        if (connectorType == NetConnectionType.WorldMapServer)
        {
            Debug.LogError("connect error:" + result);
            m_fsm.Fire(LoginEvent.ConnectSvrFail);

            if(OnLoginError != null)
            {
                OnLoginError("connectError:" + result);
            }
        }
    }

    void _OnDisConnected(NetConnectionType connectorType, NetResult result)
    {
        if(connectorType == NetConnectionType.WorldMapServer)
        {
            // A disconnect is only logged here; no state machine event is fired.
            Debug.LogError("disconnected");
        }
    }

    void _OnConnectTimeOut(NetConnectionType connectorType)
    {
        if (connectorType == NetConnectionType.WorldMapServer)
        {
            Debug.LogError("connect timeout");
            m_fsm.Fire(LoginEvent.OnTimeOut);
        }
    }
}
