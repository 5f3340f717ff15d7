/*
 * Connects a Unity game to a platform login and payment SDK. It picks a native backend at start-up
 * and forwards login, bind, pay, restore and role calls to it. Native results come back as
 * semicolon-separated strings to private callback methods, which fill shared token fields in
 * ZendeRixTools, start an HTTP request to the server, and pass the reply to the delegate the game
 * registered. The field m_eHttpCallBack decides whether a login result is handled as a login, a
 * bind or an unbind. m_strOrderID, m_strOpenID and the token fields carry data from one step to
 * the next, so InitBELNELIO must run first and Pay sends values that only a completed login fills
 * in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using zenderix.unity3d;

namespace zenderix.unity3d
{
    /// <summary>
    /// Holds one game-supplied delegate per flow (login, bind, account switch, pay). The matching
    /// public call replaces each delegate, and it is invoked once for each native or server result
    /// that reaches a dispatch point. Destory clears them.
    /// </summary>
    public class BELNELIOMgr : MonoBehaviour
    {
        //登录回调
        public delegate void OnLoginCallBackHandler(TortaDorTokenData data);
        /// <summary>
        /// Set by Login. LoginCallBack and HandleAuthenticated invoke it only while m_eHttpCallBack
        /// is the login mode.
        /// </summary>
        public OnLoginCallBackHandler m_onLogin = null;

        //绑定帐号回调
        public delegate void OnLoginBindAccount(BELNELIOBindAccount data);
        /// <summary>
        /// Set by SetAccountBinding. Receives bind and unbind results. It also receives GameCenter
        /// failures whenever the mode is not login.
        /// </summary>
        public OnLoginBindAccount m_onSetAccountBind = null;

        //用户切换帐号回调
        public delegate void OnSwitchAccountCallBackHandler(string strAccount);
        /// <summary>
        /// Set by Login and called from OnSwitchAccount with the new account name.
        /// </summary>
        public OnSwitchAccountCallBackHandler m_onSwitchAccount = null;

        //支付回调
        public delegate void OnPayCallBackHandler(TortaDorPayData data);
        /// <summary>
        /// Set by Pay. GetPayOrderByProduct also invokes it on an order timeout, so during a
        /// restore that timeout reaches whichever delegate the last Pay call stored.
        /// </summary>
        public OnPayCallBackHandler m_onPay = null;
        /// <summary>
        /// Native backend, built once in InitBELNELIO. Every call that goes out to the device uses
        /// it.
        /// </summary>
        private BELNELIO m_BELNELIO = null;
        /// <summary>
        /// Last order id. It is set when the server creates an order, or from the restore string on
        /// a Google channel. PayCallBack sends it as order_id when it verifies a purchase.
        /// </summary>
        private string m_strOrderID = "";
        /// <summary>
        /// Starts as "1". Each login result with at least three fields replaces it with its version
        /// field. Pay verification and order creation send it as ver.
        /// </summary>
        private string m_strSDKVer = "1";
        /// <summary>
        /// Platform openid from the last successful server login. GetPayOrderByProduct and
        /// PayCallBack send it as openid.
        /// </summary>
        private string m_strOpenID = "";
        /// <summary>
        /// Server openid from the last successful login, sent as ez_openid with every order
        /// request.
        /// </summary>
        private string m_strEZ_OpenID = "";
        /// <summary>
        /// Channel token from the fourth field of the last login result. It is empty when that
        /// result had only three fields. Order requests send it as token.
        /// </summary>
        private string m_strToken = "";
        /// <summary>
        /// Login type really used for the current login or bind. It is stored locally once the
        /// server accepts the result.
        /// </summary>
        private string m_strPlayerLoginType = "";
        /// <summary>
        /// Server token from the last successful login. Only bind and unbind requests send it, as
        /// ez_token.
        /// </summary>
        private string m_strEzToken = "";

        //HTTP回调类型
        private HttpType m_eHttpCallBack = HttpType.m_nLogin;

        //用户支付回调地址
        private string m_strPayCallBackUrl = "";

        private static BELNELIOMgr _instance = null;
        /// <summary>
        /// The component is created lazily on first access by adding it to the root GameObject from
        /// ZendeRixTools. Every later access returns that same component, so all callers share its
        /// fields and delegates.
        /// </summary>
        public static BELNELIOMgr Instance
        {
            get
            {
			    if (_instance == null)
			    {
                    GameObject enuGameObject = ZendeRixTools.Instance.GetGameobjectRoot();
				    _instance = enuGameObject.AddComponent<BELNELIOMgr>();
			    }
			    return _instance;
            }
        }

        //参数说明
        //isDebug 是否打印SDK日志
        //isEncryConfig  是否加密GameData配置表
        /// <summary>
        /// 初始化ZendeRix
        /// </summary>
        /// <param name="isDebug">是否显示SDK日志</param>
        /// <param name="isEncryConfig">是否加密GameData.Json信息</param>
        public void InitBELNELIO(bool isDebug = false,bool isEncryConfig = true)
        {
            //设置SDk运行日志
            BELNELIOEncrypte.SetIsShowDebugLog(isDebug);

            // The first entry of this list is the default channel. Its type selects the active
            // config before any login has chosen a channel.
            List<GameData> ListGameData = ZendeRixTools.Instance.GetBELNELIOGameDataList(isEncryConfig);
            if (ListGameData == null || ListGameData.Count == 0)
            {
                // Returning here leaves both the config and m_BELNELIO as they were. Nothing
                // reports this to the caller except the log line.
                BELNELIOEncrypte.DebugLog("ZendeRix:GameData没有配置渠道信息");
                return;
            }

            //初始化第一个登录渠道信息信息
            ZendeRixTools.Instance.UpdateGameDataConfigByType(ListGameData[0].type);

            // The package name from the active config prefixes the native class name. For example,
            // a package "pkg" gives "pkg.MainActivity".
            string strClassName = ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.ePackageName);

            // The backend is built only once. A second InitBELNELIO call still reloads the first
            // channel's config but keeps the existing backend.
            if (m_BELNELIO == null)
            {
                // iOS is checked first, so the debug channel has no effect on an iPhone. If none
                // of the three branches matches, for example in the editor without the debug
                // channel, m_BELNELIO stays null and later calls that go through it fail.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    m_BELNELIO = new EZSDKiOS(strClassName + ".MainActivity");
                }
                //SDKDebug不会走else包名，不用组合
                else if (ListGameData.Count > 0 && ListGameData[0].type == BELNELIOPlatform.Instance.GetGameDataKeyByLoginType(BELNELIOParam.m_strDebug))
                {
                    // The debug backend wins over Android whenever the first config entry's type
                    // equals the key mapped from the debug login type.
                    m_BELNELIO = new BELNELIODebug();
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    m_BELNELIO = new BELNELIOAndroid(strClassName + ".MainActivity");
                }
            }
        }
        
        /// <summary>
        /// SDK登录
        /// </summary>
        /// <param name="onLogin">登录成功后的回调事件</param>
        /// <param name="onSwitchAccount">切换账号的回调事件</param>
        /// <param name="DicLoginData">键值对数据,目前仅支持eLoginInfo.Login_Type选择登录渠道类型
        /// 空字符串EZSDKParam.m_strLoginAuto;QQ BELNELIOParam.m_strLoginQQ;微信EZSDKParam.m_strLoginWX;游客EZSDKParam.m_strLoginGuest;debug BELNELIOParam.m_strDebug  
        /// 苹果游客登录EZSDKParam.m_strLoginGameCenter</param>
        /// <param name="strDebugOpenID">debug登录传入测试ID</param>
        public void Login(OnLoginCallBackHandler onLogin, OnSwitchAccountCallBackHandler onSwitchAccount,Dictionary<eLoginInfo, string> DicLoginData ,string strDebugOpenID = "")
        {
            //检查SDK的Data，设置默认登录渠道
            m_onLogin = onLogin;
            // The mode is reset to login before any check. From then on, a result from an earlier
            // bind that is still pending is routed to m_onLogin when it arrives.
            m_onSwitchAccount = onSwitchAccount;
            m_eHttpCallBack = HttpType.m_nLogin;

            // This check and the next one return without invoking onLogin, so the game gets no
            // callback for a missing login type.
            if (DicLoginData.Count <= 0)
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:没有填入登录类型字段0.自动；1.QQ；2.WX；3.游客");
                return;
            }

            //更新返回字段里面的登录渠道
            if (!DicLoginData.ContainsKey(eLoginInfo.Login_Type))
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:没有填入登录类型字段Login_Type");
                return;
            }

            string strLoginType = DicLoginData[eLoginInfo.Login_Type];
            // The requested type is resolved to the type that will actually be used. The
            // dictionary entry is then overwritten, so the JSON sent to the native side carries
            // the resolved type, not the requested one.
            m_strPlayerLoginType = ZendeRixTools.Instance.GetPlayerFinishChooseLogin(strLoginType);

            //设置成最终的选择登录渠道
            DicLoginData[eLoginInfo.Login_Type] = m_strPlayerLoginType;
            BELNELIOEncrypte.DebugLog("ZendeRix:登录类型" + m_strPlayerLoginType);
            //先更新登录配置C表数据

            string strUpdateGameData = BELNELIOPlatform.Instance.GetGameDataKeyByLoginType(m_strPlayerLoginType);
            // The active config switches to the entry for the chosen login type before the login
            // starts. Later reads of GameID and LoginChannel in LoginCallBack therefore use this
            // channel.
            GameData gameDataInfo = ZendeRixTools.Instance.GetBELNELIOGameDataInfoByType(strUpdateGameData);
            ZendeRixTools.Instance.UpdateGameDataConfigByType(gameDataInfo.type);

            //如果登录时游客，选择先本地获取UUID
            if (m_strPlayerLoginType == BELNELIOParam.m_strLoginGuest)
            {
                // A guest ID saved on an earlier run is reused. It is wrapped as the success
                // string "1;1;<id>", which LoginCallBack parses into version "1" and openid <id>,
                // with no token.
                string strGuidUUID = ZendeRixTools.Instance.GetGuestLoginIDByGuid();
                if (!string.IsNullOrEmpty(strGuidUUID))
                {
                    strGuidUUID = "1;1;" + strGuidUUID;
                    LoginCallBack(strGuidUUID);
                    return;
                }

                // Without a saved ID, only the iPhone path fetches one. On other platforms the
                // method returns here and no login callback fires.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    //1、调用原生代码获取UUID，2、拼接strInfo信息  3、执行LoginCallBlack(strInfo)
                    GuestLoginUUID();
                }
            }
            else if (m_strPlayerLoginType == BELNELIOParam.m_strLoginGameCenter)
            {
                // GameCenter results arrive in HandleAuthenticated, which then goes through
                // LoginCallBack like the other login types.
                GameCenterLogin();
            }
            //debug登录
            else if (m_strPlayerLoginType == BELNELIOParam.m_strDebug)
            {
                //strInfo = 登录结果(0失败；1成功);SDK版本;OpenID
                if (string.IsNullOrEmpty(strDebugOpenID))
                {
                    // An empty debug openid returns without a callback to the game.
                    BELNELIOEncrypte.DebugLog("ZendeRix:不要输入字符串为空的openid呗");
                    return;
                }
    
                 // The debug openid is passed as is with three fields, so the server request
                 // carries an empty token and an empty param.
                 string strInfo = "1;1;" + strDebugOpenID;
                //登录成功直接回调，发服务器
                 LoginCallBack(strInfo);
            }
            else
            {
                JsonData jsonMap = new JsonData();

                string strJson = "";
                //转成JSon格式字符串
                if (DicLoginData.Count > 0)
                {
                    foreach (eLoginInfo key in DicLoginData.Keys)
                    {
                        // Each key is written under its enum name, so eLoginInfo.Login_Type
                        // becomes the JSON key "Login_Type". Count is at least one here because of
                        // the earlier check.
                        jsonMap[key.ToString()] = DicLoginData[key];
                    }
                    strJson = jsonMap.ToJson();
                }
                m_BELNELIO.Login(strJson);
            }
        }

        /// <summary>
        /// 登录回调结果
        /// </summary>
        /// <param name="strInfo">返回结果，使用;分割</param>
        /// <param name="strInfo[0]">状态(0登录失败；1登录成功)</param>
        /// <param name="strInfo[1]">SDK版本</param>
        /// <param name="strInfo[2]">OpenID</param>
        /// <param name="strInfo[3]">Token</param>
        /// <param name="strInfo[4]">Json格式的附加验证信息,iOS为当前平台的Bundle ID</param>
        /// <para>message返回结果eResultInfo
        /// <para>result_Fail 登录失败
        /// <para>eResultInfo.Result_SDK_Timeout 验证连接超时
        /// <para>eResultInfo.Result_SDK_Server_Fail 验证返回失败
        /// <para>Result_SDK_Success 登录成功
        private void LoginCallBack(string strInfo)
        {
            // Fields are split on every ';'. For example, "1;2;id;tok;{"a":1}" gives five fields:
            // status, version, openid, token and the JSON as the fifth.
            var strList = strInfo.Split(';');

            // Both result objects are created up front and captured by the HTTP callback below.
            // Which one is filled and delivered depends on m_eHttpCallBack at the moment each
            // branch runs.
            var info = new TortaDorTokenData();
            var UnbindInfo = new BELNELIOBindAccount();
          
            //登录失败
            if (strList[0] == "0")
            { 
                // A failed SDK login goes to the login delegate in login mode and to the bind
                // delegate in bind or unbind mode. With no matching delegate, nothing is reported.
                if (m_onLogin != null && HttpType.m_nLogin == m_eHttpCallBack)
                {
                    info.m_eErrorCode = eResultInfo.Result_Login_SDK_Fail;
                    info.m_strErrorInfo = "Cilent Login SDK Fail";
                    BELNELIOEncrypte.DebugLog("ZendeRix:SDK登录失败" + strInfo);
                    m_onLogin(info);
                }
                else if ((HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack) && m_onSetAccountBind != null)
                {
                    UnbindInfo.m_eErrorCode = eResultInfo.Result_Login_SDK_Fail;
                    UnbindInfo.m_strErrorInfo = "Cilent Login SDK Fail";
                    BELNELIOEncrypte.DebugLog("ZendeRix:SDK登录失败" + strInfo);
                    m_onSetAccountBind(UnbindInfo);
                }
            }
            //登录成功
            else if (strList[0] == "1")
            {
                //至少有3个参数：登录结果(0失败；1成功);SDK版本;openid
                if (strList.Length < 3)
                {
                    // With fewer than three fields, for example "1;2" of length 2, the result is
                    // reported as a parameter error and no server request is made.
                    if (HttpType.m_nLogin == m_eHttpCallBack)
                    {
                        info.m_eErrorCode = eResultInfo.Result_SDK_Param;
                        info.m_strErrorInfo = "SDK登录成功，SDK返回参数数量错误";
                        BELNELIOEncrypte.DebugLog("ZendeRix:SDK登录成功，请至少返回3个参数" + strInfo);
                        m_onLogin(info);
                    }
                    else if (HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack)
                    {
                        UnbindInfo.m_eErrorCode = eResultInfo.Result_SDK_Param;
                        UnbindInfo.m_strErrorInfo = "SDK登录成功，SDK返回参数数量错误";
                        BELNELIOEncrypte.DebugLog("ZendeRix:SDK登录失败" + strInfo);
                        m_onSetAccountBind(UnbindInfo);
                    }
                    return;
                }
                string strSDKVer = "";
                string strOpenID = "";
                string strToken = "";
                string strParam = "";
                string strEZToken = "";

                // Field 1 is the SDK version and field 2 the openid. Both are present because the
                // length check above passed.
                strSDKVer = strList[1];
                strOpenID = strList[2];

                //token为空的时候，不一定没有Json，所以让它取最后一个即Json
                if (strList.Length  > 4)
                {
                    // Five or more fields set both token and param, exactly four set only the
                    // token, and three leave both empty. So "1;2;id" sends token "" and param "".
                    strToken = strList[3];
                    strParam = strList[4];
                }
                else if(strList.Length  > 3)
                {
                    strToken = strList[3];
                }

                // These values persist after this call. Order creation and pay verification reuse
                // the version and the channel token.
                m_strSDKVer = strSDKVer;
                m_strToken = strToken;
                //绑定时才有这个值
                if (HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack)
                {
                    // Only bind and unbind send the server token from the earlier login. A plain
                    // login sends an empty ez_token.
                    strEZToken = m_strEzToken;
                }

                // The token fields are shared state in ZendeRixTools. They are cleared and rebuilt
                // before every request, so the request carries only these keys.
                ZendeRixTools.Instance.CleanTokenStructData();
                ZendeRixTools.Instance.UpdateGameDataInfoToken("appid", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eGameID));
                ZendeRixTools.Instance.UpdateGameDataInfoToken("channel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eLoginChannel));
                ZendeRixTools.Instance.UpdateGameDataInfoToken("ver", strSDKVer);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("openid", strOpenID);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("ez_token", strEZToken);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("token", strToken);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("param", strParam);
                // The log shows the ez_token being sent, which is empty in login mode.
                BELNELIOEncrypte.DebugLog("ZendeRix:绑定当前的Token:" + strEZToken);

                //通讯服务器验证，在回调函数里面触发
                string strHttpUrlIndex = ZendeRixTools.Instance.GetCurHttpInfoByType(m_eHttpCallBack);

                // The endpoint follows the current mode, so the same token fields go to the login,
                // bind or unbind URL. The delegate runs later and reads m_eHttpCallBack at that
                // time, not the value it had when the request started.
                ZendeRixTools.Instance.StartWWWW(strHttpUrlIndex, delegate (string strJsonData)
                {
                    // A reply of "-1" is treated as a timeout. The delegate still reaches the
                    // dispatch at its end with the timeout code set.
                    if (strJsonData == "-1")
                    {
                        if (HttpType.m_nLogin == m_eHttpCallBack)
                        {
                            info.m_eErrorCode = eResultInfo.Result_SDK_Timeout;
                            info.m_strErrorInfo = "验证连接超时";
                            BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功" + strJsonData);
                        }
                        else if (HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack)
                        {
                            UnbindInfo.m_eErrorCode = eResultInfo.Result_SDK_Timeout;
                            UnbindInfo.m_strErrorInfo = "验证连接超时";
                            BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功" + strJsonData);
                        }

                    }
                    else
                    {
                        try
                        {
                            //返回结果 0 失败、1 成功
                            JsonData resultData = JsonMapper.ToObject(strJsonData);
                            // Only a "result" equal to "success" counts as success. Any other
                            // result value takes the failure branch.
                            if (ZendeRixTools.isJsonDataContainskey(resultData, "result") && resultData["result"].ToString() == "success")
                            {
                                if (HttpType.m_nLogin == m_eHttpCallBack)
                                {
                                    // A success reply is read for six keys. If reading any of them
                                    // throws, the catch below logs it and the dispatch still runs
                                    // with the fields set so far.
                                    info.m_strChannel = resultData["channel"].ToString();
                                    info.m_strOpenID = resultData["openid"].ToString();
                                    info.m_strTortaDorOpenID = resultData["ez_openid"].ToString();
                                    info.m_strTortaDorToken = resultData["ez_token"].ToString();
                                    info.m_strTime = resultData["ts"].ToString();
                                    info.m_strKeyIndex = resultData["key_index"].ToString();
                                    info.m_eErrorCode = eResultInfo.Result_Success;
                                    // Stored for later calls. The two openids go into order
                                    // requests, and m_strEzToken is what the next bind or unbind
                                    // sends as ez_token.
                                    m_strOpenID = info.m_strOpenID;
                                    m_strEZ_OpenID = info.m_strTortaDorOpenID;
                                    m_strEzToken = info.m_strTortaDorToken;
                                    BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功，返回EZToken:" + m_strEzToken);
                                }
                                else
                                {
                                    // Bind and unbind report success with the mode's enum name put
                                    // in front of the success text, for example "m_nBind" followed
                                    // by it.
                                    UnbindInfo.m_eErrorCode = eResultInfo.Result_Success;
                                    UnbindInfo.m_strErrorInfo = m_eHttpCallBack + "成功";
                                }
                                //将登录完成的渠道类型存储本地
                                ZendeRixTools.Instance.SetPlayerLoginType(m_strPlayerLoginType);

                                //如果解绑：账号解绑成功 清空记录上次登录渠道
                                if (HttpType.m_unBind == m_eHttpCallBack)
                                {
                                    // After an unbind, the stored type is cleared right after
                                    // being set, so no stored login type remains.
                                    ZendeRixTools.Instance.SetPlayerLoginType("");
                                }
                            }
                            else
                            {
                                if (HttpType.m_nLogin == m_eHttpCallBack)
                                {
                                    info.m_eErrorCode = eResultInfo.Result_SDK_Server_Fail;
                                    info.m_strErrorInfo = resultData["result"].ToString();
                                    BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功，服务器验证返回失败" + strJsonData);
                                }
                                else if (HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack)
                                {
                                    UnbindInfo.m_strErrorInfo = resultData["result"].ToString();

                                    // The exact text "account has bind" gets its own code,
                                    // separate from every other server failure text.
                                    if (UnbindInfo.m_strErrorInfo == "account has bind")
                                    {
                                        UnbindInfo.m_eErrorCode = eResultInfo.Result_Account_Has_Bind;
                                    }
                                    else
                                    {
                                        UnbindInfo.m_eErrorCode = eResultInfo.Result_SDK_Server_Fail;
                                    }

                                    BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功，服务器验证返回失败" + strJsonData);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A parse error does not skip the dispatch below. The delegate
                            // receives whatever the result object holds at this point.
                            BELNELIOEncrypte.DebugLog("ZendeRix=" + e.ToString());
                        }
                    }

                    // Single dispatch point for every non-exception outcome of the request. The
                    // target is chosen again from the current mode.
                    if (m_onLogin != null && HttpType.m_nLogin == m_eHttpCallBack)
                    {
                        m_onLogin(info);
                    }
                    else if (m_onSetAccountBind != null && (HttpType.m_nBind == m_eHttpCallBack || HttpType.m_unBind == m_eHttpCallBack))
                    {
                        m_onSetAccountBind(UnbindInfo);
                    }
                });
            }
        }

        /// <summary>
        /// 恢复购买商品信息，发送给通讯服务器
        /// </summary>
        /// <param name="isSandBox">是否是沙盒模式(仅在IOS下生效)</param>
        /// <param name="strCallBackUrl">恢复回调地址</param>
        public void Restore(bool isSandBox = false, string strCallBackUrl = "")
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                // In the editor, Restore neither stores the URL nor reaches the backend.
                return;
            }

             //用户支付回调地址
            m_strPayCallBackUrl = strCallBackUrl;
       
            // The callback URL was stored first because the order request made during a restore
            // sends it as callbackurl.
            m_BELNELIO.Restore(isSandBox);
        }

        /// <summary>
        /// 恢复购买商品信息回调
        /// </summary>
        /// <param name="strRestoreInfo">商品ID;订单号，使用;分割</param>
        private void RestoreCallBack(string strRestoreInfo)
        {
            // The input is "productId;orderId" or just "productId". "p1;o9" gives product p1 and
            // order o9. "p1" leaves the order empty. An empty string gives an empty product id.
            var strList = strRestoreInfo.Split(';');

            string strProductID = "";
            string strOrderID = "";

            if (strList.Length >= 2)
            {
                strProductID = strList[0]; 
                strOrderID = strList[1];
            }
            else if(strList.Length >= 1)
            {
                strProductID = strList[0];
            }

            bool isSupportProductID = false;
            // Any channel label equal to the Google platform name switches to the direct restore
            // path, which asks the server for nothing.
            List<string> strListChannelLabel = ZendeRixTools.Instance.GetBELNELIOChannelLabel();
            for(int i = 0; i < strListChannelLabel.Count; i++)
            {
                if (strListChannelLabel[i] == BELNELIOPlatform.Instance.GetPlatfromName(ePlatformChannel.google))
                {
                    isSupportProductID = true;
                    break;
                }
            }

            //googlesdk 一定会返回商品ID，其余的要单独请求;google的要存储orderid
            if (isSupportProductID)
            {
                BELNELIOEncrypte.DebugLog("google重购：" + strProductID + ";" + strOrderID);
                // The order id from the restore string replaces m_strOrderID, so a later pay
                // verification sends it as order_id.
                m_strOrderID = strOrderID;
                m_BELNELIO.RestoreProductID(strProductID);
            }
            else
            {
                // Other channels first ask the server for an order with id_trans true. An empty
                // order stops the restore, and the product goes back to the native side only after
                // an order exists.
                GetPayOrderByProduct(strProductID, true, "", "", delegate (string strOrder, string strServParam)
                {
                    if (string.IsNullOrEmpty(strOrder))
                    {
                        BELNELIOEncrypte.DebugLog("ZendeRix:重购--创建订单号失败");
                        return;
                    }
                    m_BELNELIO.RestoreProductID(strProductID);
                });
            }
        }

        //strcustom 透传字段；strParam 配置表参数
        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="strTableProductID">配表ID</param>
        /// <param name="DicPayData">透传给SDK的字段</param>
        /// <param name="onPay">支付完成回调，仅仅是告诉游戏客户端，支付是否成功，道具是否到账仍带服务器发货</param>
        /// <param name="strcustom">透传字段</param>
        /// <param name="strParam">配置表参数</param>
        public void Pay(string strTableProductID, Dictionary<ePayInfo, string> DicPayData, OnPayCallBackHandler onPay,string strcustom = "", string strParam = "")
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                // In the editor Pay returns before storing onPay, so the game gets no pay callback
                // at all.
                return;
            }

            // Stored before the order request because both the order-creation timeout and the
            // later PayCallBack report through m_onPay.
            m_onPay = onPay;

            //记住用户透传支付URL
            if (DicPayData.ContainsKey(ePayInfo.CallBackUrl))
            {
                // Kept in a field because GetPayOrderByProduct sends it as callbackurl. Without
                // this key, the URL from the previous Pay or Restore is sent again.
                m_strPayCallBackUrl = DicPayData[ePayInfo.CallBackUrl];
            }

            // id_trans is false for a normal purchase. A "product_id error" or "order is used"
            // reply therefore comes back here as an empty order and is reported as
            // Result_Create_Order_Fail.
            GetPayOrderByProduct(strTableProductID, false, strcustom, strParam, delegate (string strOrder, string strServParam)
            {
                if (string.IsNullOrEmpty(strOrder))
                {
                    BELNELIOEncrypte.DebugLog("ZendeRix:创建订单号失败");
                    if (m_onPay != null)
                    {
                        TortaDorPayData info = new TortaDorPayData();
                        info.m_eErrorCode = eResultInfo.Result_Create_Order_Fail;
                        info.m_strErrorInfo = "创建支付订单号失败";
                        m_onPay(info);
                    }
                    return;
                }
                JsonData jsonMap = new JsonData();

                string strJson = "";
                //转成JSon格式字符串
                if (DicPayData.Count > 0)
                {
                    foreach (ePayInfo key in DicPayData.Keys)
                    {
                        // Keys are written under their ePayInfo enum names. An empty dictionary
                        // sends an empty string, not "{}".
                        jsonMap[key.ToString()] = DicPayData[key];
                    }
                    strJson = jsonMap.ToJson();
                }
                // The server's param string from the order reply is forwarded together with the
                // caller's custom and param values.
                m_BELNELIO.Pay(strOrder, strJson, strcustom, strParam, strServParam);
            });
        }

        /// <summary>
        /// 充值结果回调
        /// </summary>
        /// <param name="strInfo">使用;分割
        /// <para>strInfo[0] 状态(0支付取消；1支付结果返回)
        /// <para>strInfo[1] 状态(1充值结果；2发货通知)</param>
        /// <method>支付回调函数
        /// <para>type 返回结果状态
        /// <para>eResultInfo.Result_Pay_Cancel 支付取消
        /// <para>eResultInfo.Result_Fail 支付失败
        /// <para>eResultInfo.Result_Pay_Server_Fail 服务器验证返回失败
        /// <para>eResultInfo.Result_Success 支付成功
        void PayCallBack(string strInfo)
        {
            // The first field is "0" for a cancel and "1" for a result. The second field selects a
            // pay result ("1") or a delivery notice ("2").
            var strList = strInfo.Split(';');
            var info = new TortaDorPayData();

            //用户支付取消
            if (strList[0] == "0")
            {
                if (m_onPay != null)
                {
                    TortaDorPayData payResult = new TortaDorPayData();
                    payResult.m_eErrorCode = eResultInfo.Result_Pay_Cancel;
                    payResult.m_strErrorInfo = "支付取消";
                    m_onPay(payResult);
                }
            }

            //直接返回支付结果,strList[1]是支付结果状态
            else if (strList[0] == "1" && strList[1] == "1")
            {
                //这些参数必须大于等于5个:当前状态;支付结果状态;param;productId;流水号

                if (strList.Length < 5)
                {
                    // For example, "1;1;data;pid" has four fields and is reported as Result_Fail
                    // without contacting the server.
                    BELNELIOEncrypte.DebugLog("ZendeRix:充值成功，请至少返回5个参数");
                    info.m_eErrorCode = eResultInfo.Result_Fail;
                    if (m_onPay != null)
                    {
                        m_onPay(info);
                    }
                    return;
                }

                // For "1;1;data;pid;sn", the server gets data as param. pid and sn are kept to
                // finish the purchase on the device after verification.
                string strData = strList[2];
                string strProductID = strList[3];
                string strSerNumber = strList[4];

                //跟服务器验证
                ZendeRixTools.Instance.CleanTokenStructData();
                ZendeRixTools.Instance.UpdateGameDataInfoToken("appid", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eGameID));
                ZendeRixTools.Instance.UpdateGameDataInfoToken("channel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.ePayChannel));
                // Version and openid come from the last login, and the order id from the last
                // order creation or Google restore. All must be set before a purchase result
                // arrives.
                ZendeRixTools.Instance.UpdateGameDataInfoToken("ver", m_strSDKVer);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("openid", m_strOpenID);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("order_id", m_strOrderID);
                ZendeRixTools.Instance.UpdateGameDataInfoToken("param", strData);

                //通讯服务器验证(服务器通知苹果服务器验证支付之后返回是否成功)
                string strPayHttpUrl = ZendeRixTools.Instance.GetCurHttpInfoByType(HttpType.m_nPayInfo);

                ZendeRixTools.Instance.StartWWWW(strPayHttpUrl, delegate (string strPayJson)
                {
                    //返回结果 0 失败、1 成功
                    if (strPayJson == "-1")
                    {
                        // On a timeout the pay delegate is not called, because the dispatch below
                        // sits inside the non-timeout branch.
                        info.m_eErrorCode = eResultInfo.Result_SDK_Timeout;
                        info.m_strErrorInfo = "验证连接超时";
                        BELNELIOEncrypte.DebugLog("ZendeRix:登录SDK成功,验证连接超时" + strPayJson);
                    }
                    else
                    {
                        JsonData resultData = JsonMapper.ToObject(strPayJson);
                        bool isSeverChuck = ZendeRixTools.isJsonDataContainskey(resultData, "result");
                        if (isSeverChuck && resultData["result"].ToString() == "success")
                        {
                            // On success the purchase is finished on the device with its product
                            // id and serial number, then the server's order_id, or an empty
                            // string, is reported.
                            m_BELNELIO.PayFinishSuc(strProductID, strSerNumber);
                            info.m_eErrorCode = eResultInfo.Result_Success;
                            info.m_strOrderID = ZendeRixTools.isJsonDataContainskey(resultData, "order_id") ? resultData["order_id"].ToString() : "";
                            BELNELIOEncrypte.DebugLog("ZendeRix:支付成功消耗这个单：" + strProductID);
                        }
                        else if (isSeverChuck && (resultData["result"].ToString() == "order is used" ||
                                    resultData["result"].ToString() == "product_id error"))
                        {
                            // A used order or unknown product is finished on the device, as on
                            // success. info reaches the delegate with no error code assigned in
                            // this method.
                            m_BELNELIO.PayFinishSuc(strProductID, strSerNumber);
                        }
                        else
                        {
                            info.m_eErrorCode = eResultInfo.Result_Pay_Server_Fail;
                            info.m_strOrderID = ZendeRixTools.isJsonDataContainskey(resultData, "order_id") ? resultData["order_id"].ToString() : "";
                            // A missing order_id or result key falls back to an empty order id and
                            // the fixed text shown.
                            info.m_strErrorInfo = ZendeRixTools.isJsonDataContainskey(resultData, "result") ? resultData["result"].ToString() : "faield";
                            BELNELIOEncrypte.DebugLog("ZendeRix:支付失败" + strPayJson);
                        }

                        if (m_onPay != null)
                        {
                            m_onPay(info);
                        }
                    }
                });
            }
            //ios发货通知
            else if (strList[0] == "1" && strList[1] == "2")
            {
                // A delivery notice is reported as success at once, with no server check and no
                // order id.
                info.m_eErrorCode = eResultInfo.Result_Success;
                if (m_onPay != null)
                {
                    m_onPay(info);
                }
            }
        }

        /// <summary>
        /// SDK登出
        /// </summary>
        public void Logout()
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }
            // Logout only forwards to the backend. The stored ids, tokens and callbacks stay as
            // they were.
            m_BELNELIO.Logout();
        }

        /// <summary>
        /// 用户在登录界面选择一个账号进入游戏 回调结果
        /// </summary>
        /// <param name="strAccount">用户切换后的账号名</param>
        void OnSwitchAccount(string strAccount)
        {

            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }
            //游客不会调用
            if (m_onSwitchAccount != null)
            {
                // The account name is forwarded as given, to the delegate from the last Login
                // call.
                m_onSwitchAccount(strAccount);
            }
        }

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="DictExInfo">必填字段
        /// <para>GameID</param>
        /// <para>UserName</param>
        /// <para>ServerID</param>
        public void CreatRole(Dictionary<eExtInfo, string> DictExInfo)
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }

            JsonData jsonMap = new JsonData();

            string strJson = "";
            //转成JSon格式字符串
            if (DictExInfo.Count > 0)
            {
                foreach (eExtInfo key in DictExInfo.Keys)
                {
                    // Each key's eExtInfo enum name becomes a JSON key. An empty dictionary sends
                    // an empty string, not "{}". EnterGame and GameUpdeteLevel build their JSON
                    // the same way.
                    jsonMap[key.ToString()] = DictExInfo[key];
                }
                strJson = jsonMap.ToJson();
            }
            m_BELNELIO.CreatRole(strJson);
        }

        /// <summary>
        /// 进入游戏
        /// </summary>
        /// <param name="DictExInfo">必填字段
        /// <para>GameID</param>
        /// <para>UserName</param>
        /// <para>ServerID</param>
        public void EnterGame(Dictionary<eExtInfo, string> DictExInfo)
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }
            JsonData jsonMap = new JsonData();

            string strJson = "";
            //转成JSon格式字符串
            if (DictExInfo.Count > 0)
            {
                foreach (eExtInfo key in DictExInfo.Keys)
                {
                    jsonMap[key.ToString()] = DictExInfo[key];
                }
                strJson = jsonMap.ToJson();
            }
            // Forwarded only outside the editor, like the other role methods.
            m_BELNELIO.EnterGame(strJson);
        }

        /// <summary>
        /// 游戏升级、SDK计费需要 必传字段
        /// </summary>
        /// <param name="DictExInfo">
        /// <para>GameID</param>
        /// <para>UserName</param>
        /// <para>ServerID</param>
        /// <para>UserLevel</param>
        public void GameUpdeteLevel(Dictionary<eExtInfo, string> DictExInfo)
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }
            JsonData jsonMap = new JsonData();

            string strJson = "";
            //转成JSon格式字符串
            if (DictExInfo.Count > 0)
            {
                foreach (eExtInfo key in DictExInfo.Keys)
                {
                    jsonMap[key.ToString()] = DictExInfo[key];
                }
                strJson = jsonMap.ToJson();
            }
            // Forwarded only outside the editor, like CreatRole and EnterGame.
            m_BELNELIO.GameUpdeteLevel(strJson);
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                return;
            }
            // Forwarded only outside the editor. No delegates or fields are cleared here; Destory
            // does that.
            m_BELNELIO.ExitGame();
        }

        /// <summary>
        /// 恢复购买的时候，向EZ通讯服务器请求商品信息回调
        /// </summary>
        /// <param name="strProductID">请求的商品ID</param>
        private void GetRestoreInfoByProductID(string strProductID, Action<string, bool> cb)
        {
            string strHttpInfo = "";
            string strInfo = "";
            bool iSProductList = false;

            ZendeRixTools.Instance.CleanTokenStructData();
            ZendeRixTools.Instance.UpdateGameDataInfoToken("appid", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eGameID));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("loginchannel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eLoginChannel));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("channel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.ePayChannel));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("ver", m_strSDKVer);
            ZendeRixTools.Instance.UpdateGameDataInfoToken("product_id", strProductID);

            //不需要重购的渠道
            List<string> strListChannelLabel = GetBELNELIOChannelLabel();
            // The first label matching yyb, or Google or GameCenter, decides both the endpoint and
            // whether the reply is read as a list or a single id. No match means no request and no
            // callback.
            for (int i = 0; i < strListChannelLabel.Count; i++)
            {
                if (strListChannelLabel[i] == BELNELIOPlatform.Instance.GetPlatfromName(ePlatformChannel.yyb))
                {
                    iSProductList = true;
                    strHttpInfo = ZendeRixTools.Instance.GetCurHttpInfoByType(HttpType.m_productlist);
                    break;
                }
                else if (strListChannelLabel[i] == BELNELIOPlatform.Instance.GetPlatfromName(ePlatformChannel.google)
                       || strListChannelLabel[i] == BELNELIOPlatform.Instance.GetPlatfromName(ePlatformChannel.gamecenter))
                {
                    iSProductList = false;
                    strHttpInfo = ZendeRixTools.Instance.GetCurHttpInfoByType(HttpType.m_productid);
                    break;
                }
            }
            if (string.IsNullOrEmpty(strHttpInfo))
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:不需要重购的渠道");
                return;
            }

            ZendeRixTools.Instance.StartWWWW(strHttpInfo, delegate (string strJson)
            {
                if (strJson == "-1")
                {
                    BELNELIOEncrypte.DebugLog("ZendeRix:重购申请信息失败:" + strJson);
                }
                else
                {
                    JsonData resultData = JsonMapper.ToObject(strJson);
                    //返回当前这个订单的服务器信息；上架：传入商品ID,返回商品ID对应的配表id；不上架：返回查询到的商品ID
                    if (ZendeRixTools.isJsonDataContainskey(resultData, "order_id") && resultData["result"].ToString() == "success")
                    {
                        if (iSProductList)
                        {
                            if (ZendeRixTools.isJsonDataContainskey(resultData, "list"))
                            {
                                strInfo = resultData["list"].ToString();
                                BELNELIOEncrypte.DebugLog("ZendeRix:重购list:" + strInfo);
                            }
                        }
                        else
                        {
                            if (ZendeRixTools.isJsonDataContainskey(resultData, "id"))
                            {
                                strInfo = resultData["id"].ToString();
                                BELNELIOEncrypte.DebugLog("ZendeRix:重购ID:" + strInfo);
                            }
                        }
                    }
                    else
                    {
                        BELNELIOEncrypte.DebugLog("ZendeRix:重购申请信息失败:" + strJson);
                    }
                }
                // cb gets an empty string on a timeout or failure, together with the list flag
                // chosen above.
                cb(strInfo, iSProductList);
            });
        }

        /// <summary>
        /// 恢复购买，购买商品的时候，向EZ通讯服务器请求订单号
        /// </summary>
        private void GetPayOrderByProduct(string strProductID, bool isTransID, string strcustom, string strParam,Action<string, string> cb)
        {
            string strOrder = "";
            string strSevParam = "";
           
            //跟服务器验证
            ZendeRixTools.Instance.CleanTokenStructData();
            // Every order request sends both channels: loginchannel from the login config and
            // channel from the pay config.
            ZendeRixTools.Instance.UpdateGameDataInfoToken("appid", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eGameID));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("loginchannel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.eLoginChannel));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("channel", ZendeRixTools.Instance.GetGameDataConfigByType(GameDataConfig.ePayChannel));
            ZendeRixTools.Instance.UpdateGameDataInfoToken("openid", m_strOpenID);
            ZendeRixTools.Instance.UpdateGameDataInfoToken("ez_openid", m_strEZ_OpenID);
            ZendeRixTools.Instance.UpdateGameDataInfoToken("token", m_strToken);
            ZendeRixTools.Instance.UpdateGameDataInfoToken("productid", strProductID);
            // The device id is read from the native backend each time a request is built.
            ZendeRixTools.Instance.UpdateGameDataInfoToken("deviceid", m_BELNELIO.GetDeviceID());
            // bool.ToString gives "True" or "False", lowered here to "true" or "false".
            ZendeRixTools.Instance.UpdateGameDataInfoToken("id_trans", isTransID.ToString().ToLower());
            ZendeRixTools.Instance.UpdateGameDataInfoToken("ver", m_strSDKVer);
            ZendeRixTools.Instance.UpdateGameDataInfoToken("callbackurl", m_strPayCallBackUrl);//服务器回调地址
            ZendeRixTools.Instance.UpdateGameDataInfoToken("custom", strcustom);//透传字段
            ZendeRixTools.Instance.UpdateGameDataInfoToken("param", strParam);//配置表参数

            //通讯服务器验证，在回调函数里面触发
            string strCreatOrderHttpUrl = ZendeRixTools.Instance.GetCurHttpInfoByType(HttpType.m_nCreateOrder);
            
            ZendeRixTools.Instance.StartWWWW(strCreatOrderHttpUrl, delegate (string PayOrder)
            {
                // On timeout or the "product_id error"/"order is used" path below, cb is never
                // called. The caller's continuation is skipped, and only m_onPay, or for a
                // restore nothing at all, reports the error.
                if (PayOrder == "-1")
                {
                    if (m_onPay != null)
                    {
                        BELNELIOEncrypte.DebugLog("ZendeRix:服务器创建订单失败:" + PayOrder);
                        TortaDorPayData payResult = new TortaDorPayData();
                        payResult.m_eErrorCode = eResultInfo.Result_Create_Order_Fail;
                        payResult.m_strErrorInfo = "创建订单号失败";
                        m_onPay(payResult);
                    }             
                }
                else
                {
                    JsonData resultData = JsonMapper.ToObject(PayOrder);
                    if (ZendeRixTools.isJsonDataContainskey(resultData, "result") && resultData["result"].ToString() == "success")
                    {
                        // The new order id is stored before cb runs, so a PayCallBack that follows
                        // verifies against this order.
                        strOrder = resultData["order_id"].ToString();
                        m_strOrderID = strOrder;
                        //获取配表数据
                        if (ZendeRixTools.isJsonDataContainskey(resultData, "param"))
                        {
                            // param is optional. Without it, cb gets an empty string as the server
                            // param.
                            strSevParam = resultData["param"].ToString();
                        }
                        cb(strOrder, strSevParam);
                    }
                    else if ((resultData["result"].ToString() == "product_id error"
                        || resultData["result"].ToString() == "order is used") && isTransID)
                    {
                        // With id_trans true, the product is finished on the device with an empty
                        // serial number, since there is no order to attach it to.
                        m_BELNELIO.PayFinishSuc(strProductID, "");
                        BELNELIOEncrypte.DebugLog("ZendeRix:没找到该商品的配表ID，直接消耗");
                    }
                    else
                     {
                        BELNELIOEncrypte.DebugLog("ZendeRix:服务器创建订单失败:" + PayOrder);
                        // Any other reply, including "product_id error" when id_trans is false,
                        // gives the caller an empty order to handle.
                        cb("", strSevParam);
                    }
                }
            });
        }

        /// <summary>
        /// SDK帐号绑定/解绑
        /// </summary>
        /// <param name="isBind">true绑定/false解绑</param>
        /// <param name="DicLoginData">必填字段
        /// <para>Login_Type，封装登录类型字段必须包含</param>
        /// <param name="onBindAccount">绑定/解绑完成回调,通过eResultInfo.m_eErrorCode</param>
        public void SetAccountBinding(Boolean isBind, Dictionary<eLoginInfo, string> DicLoginData,OnLoginBindAccount onBindAccount)
        {
            // The mode is set before validation, so even a rejected call leaves later login
            // results routed to the bind delegate.
            if (isBind)
            {
                m_eHttpCallBack = HttpType.m_nBind;
            }
            else
            {
                m_eHttpCallBack = HttpType.m_unBind;
            }

            m_onSetAccountBind = onBindAccount;

            // This early return and the next two invoke no delegate.
            if (DicLoginData.Count <= 0)
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:没有填入登录类型字段0.自动；1.QQ；2.WX；3.游客");
                return;
            }

            //在框架里面添加一个绑定登录类型字段
            if (!DicLoginData.ContainsKey(eLoginInfo.Login_Type))
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:没有填入登录类型字段Login_Type");
                return;
            }

            //绑定时不能传自动、游客或者是本地登录保存的类型
            if ((DicLoginData[eLoginInfo.Login_Type] == BELNELIOParam.m_strLoginAuto
                    || DicLoginData[eLoginInfo.Login_Type] == BELNELIOParam.m_strLoginGuest
                    || ZendeRixTools.Instance.GetPlayerLoginType() == DicLoginData[eLoginInfo.Login_Type])
                     && isBind)
            {
                // Binding is refused for the auto or guest type and for the type stored after the
                // last successful login. Unbinding skips this check.
                BELNELIOEncrypte.DebugLog("ZendeRix:不能绑定传入类型或者已登录类型");
                return;
            }
            
            // Unlike Login, the type is used as given, without resolving it first.
            m_strPlayerLoginType = DicLoginData[eLoginInfo.Login_Type];

            //先更新登录配置C表数据
            string strUpdateGameData = BELNELIOPlatform.Instance.GetGameDataKeyByLoginType(m_strPlayerLoginType);
            GameData gameDataInfo = ZendeRixTools.Instance.GetBELNELIOGameDataInfoByType(strUpdateGameData);
            // The config switches to the bound channel, so LoginCallBack sends that channel's
            // GameID and LoginChannel to the bind or unbind endpoint.
            ZendeRixTools.Instance.UpdateGameDataConfigByType(gameDataInfo.type);

            if (m_strPlayerLoginType == BELNELIOParam.m_strLoginGameCenter)
            {
                // GameCenter goes through HandleAuthenticated and then LoginCallBack, which sees
                // the bind or unbind mode.
                GameCenterLogin();
                BELNELIOEncrypte.DebugLog("GameCenter登录");
            }
            else
            {
                JsonData jsonMap = new JsonData();

                string strJson = "";
                //转成JSon格式字符串
                if (DicLoginData.Count > 0)
                {
                    foreach (eLoginInfo key in DicLoginData.Keys)
                    {
                        jsonMap[key.ToString()] = DicLoginData[key];
                    }
                    strJson = jsonMap.ToJson();
                }
                // The same JSON shape as in Login is sent. The result then arrives as a login
                // result and is routed by the bind or unbind mode.
                m_BELNELIO.Login(strJson);
            }
        }

        /// <summary>
        /// 原生代码调用这个方法，向C#返回uuid
        /// </summary>
        /// <param name="strUUID">uuid字符串</param>
        void GuestUUIDCallBack(string strUUID)
        {
            // An empty UUID is only logged. It is still stored and sent as "1;1;", which splits
            // into three fields with an empty openid.
            if (string.IsNullOrEmpty(strUUID))
            {
                BELNELIOEncrypte.DebugLog("ZendeRix:获取游客账号失败");
            }

            BELNELIOEncrypte.DebugLog("ZendeRix:" + strUUID);

            //本地存储GuestID
            ZendeRixTools.Instance.SetGuestLoginIDByGuid(strUUID);

            strUUID = "1;1;" + strUUID;
            LoginCallBack(strUUID);
        }

        //使用UUID登录游戏
        private void GuestLoginUUID()
        {
            //生成UUID方式
            string GuestID = Guid.NewGuid().ToString(); 		//产生随机的UUID
            // A fresh GUID is handed to the native side. The value later passed to
            // GuestUUIDCallBack is the one that gets stored and used as openid.
            m_BELNELIO.GetGuestUUIDByGuid(GuestID);
        }

        //GameCenter登录
        private void GameCenterLogin()
        {
            // Social.localUser.Authenticate reports success or failure through
            // HandleAuthenticated.
            Social.localUser.Authenticate(HandleAuthenticated);
        }

        //GameCenter回调函数
        private void HandleAuthenticated(bool isSuccess)
        {
            string strInfo = "";
            if (isSuccess)
            {
                // On success, the GameCenter user id becomes the openid in the usual three-field
                // success string.
                strInfo = "1;1;" + Social.localUser.id;
            }
            else
            {
                // Setting strInfo here has no effect because the method returns before it is used.
                // A GameCenter failure is reported to the login callback during a normal login,
                // and to the bind callback otherwise.
                strInfo = "0";
                BELNELIOBindAccount UnbindInfo = new BELNELIOBindAccount();
                UnbindInfo.m_eErrorCode = eResultInfo.Result_GameCenter_Fail;
                UnbindInfo.m_strErrorInfo = "GameCenter登录失败，请在设置里面登录GameCenter账号";
                BELNELIOEncrypte.DebugLog("GameCenter登录失败，请在设置里面登录GameCenter账号");
                // The login delegate gets the failure only in login mode. In every other mode the
                // bind delegate gets it, if set.
                if (m_onLogin != null && HttpType.m_nLogin == m_eHttpCallBack)
                {
                    TortaDorTokenData info = new TortaDorTokenData();
                    info.m_eErrorCode = eResultInfo.Result_GameCenter_Fail;
                    info.m_strErrorInfo = UnbindInfo.m_strErrorInfo;
                    m_onLogin(info);
                }
                else if (m_onSetAccountBind != null)
                {
                    m_onSetAccountBind(UnbindInfo);
                }
                return;
            }
            LoginCallBack(strInfo);
        }

        /// <summary>
        /// 获取EZSDK支持登录渠道的标签，CP可以自行搭配判断开启或者关闭渠道
        /// </summary>
        /// <returns>登录渠道集合</returns>
        public List<string> GetBELNELIOChannelLabel()
        {
            // Pass-through to ZendeRixTools. RestoreCallBack and GetRestoreInfoByProductID use
            // these labels to pick a channel path.
            List<string> strListLabel = ZendeRixTools.Instance.GetBELNELIOChannelLabel();
            return strListLabel;
        }

        /// <summary>
        /// 加密GameData.Json信息
        /// 没有加密GameData.Json的信息，请调用这个接口
        /// </summary>
        public static void GameDataEncrypte()
        {
            // Static, so it can run without the component instance or InitBELNELIO.
            BELNELIOEncrypte.EncrypteGameData();
        }

        /// <summary>
        /// 退出游戏调用
        /// </summary>
        public void Destory()
        {

            //编辑器下直接返回
            if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
            {
                // In the editor the guard returns before clearing, so the delegates are kept.
                return;
            }

            // Once all four delegates are cleared, server replies that arrive afterwards find no
            // receiver and report nothing.
            if (m_onPay != null)
            {
                m_onPay = null;
            }
            if (m_onLogin != null)
            {
                m_onLogin = null;
            }

            if (m_onSwitchAccount != null)
            {
                m_onSwitchAccount = null;
            }

            if (m_onSetAccountBind != null)
            {
                m_onSetAccountBind = null;
            }
        }
    }
}
