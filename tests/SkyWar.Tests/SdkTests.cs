using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;
using zenderix.unity3d;
using zenrelin;

// The SDK wrapper (001) joined to the game: sign-in and billing through BELNELIOMgr against the
// HTTP stand-in of stubs/GameServer/Http (GameData.cf points the SDK at 127.0.0.1:6680).
public class SdkTests
{
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            EngineLoop.Frame();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void FailedChannelSignInIsReportedToLoginMgr()
    {
        var login = TCoreSystem<LoginMgr>.Instance;
        login.Initialize();
        string error = null;
        login.OnLoginError += e => error = e;

        login.Login("127.0.0.1", 6688, LoginMgr.LoginType.BELNELIO, LoginChannel.Facebook);
        // The native channel SDK answers through UnitySendMessage: "0" is a failed sign-in.
        BELNELIOMgr.Instance.SendMessage("LoginCallBack", "0");

        Assert.Equal("Error:" + eResultInfo.Result_Login_SDK_Fail, error);
    }

    [Fact]
    public void PurchaseThroughSGameSDKMgrEndsUnpaid()
    {
        HttpStandIn.Start(6680);
        BillingStandIn.PaidForTest = false;
        var sdk = SGameSDKMgr.Instance;
        TortaDorTokenData token = null;
        BELNELIOMgr.Instance.Login(d => token = d, null,
            new Dictionary<eLoginInfo, string> { { eLoginInfo.Login_Type, BELNELIOParam.m_strLoginGuest } });
        RunUntil(() => token != null);
        Assert.True(SignInStandIn.CheckToken(token.m_strTortaDorOpenID, int.Parse(token.m_strKeyIndex), token.m_strTortaDorToken));

        var codes = new List<eResultInfo>();
        sdk.Pay(new ResDiamond { ID = 1, name = "60 gems", ProductID = "gems60", RMB = 6, diamond = 60 });
        var game = BELNELIOMgr.Instance.m_onPay;
        BELNELIOMgr.Instance.m_onPay = d => { codes.Add(d.m_eErrorCode); game(d); };
        RunUntil(() => codes.Count > 0);
        // The store then claims the purchase went through; the billing check still says unpaid.
        BELNELIOMgr.Instance.SendMessage("PayCallBack", "1;1;param;gems60;serial1");
        RunUntil(() => codes.Count > 1);

        Assert.Equal(new[] { eResultInfo.Result_Pay_Cancel, eResultInfo.Result_Pay_Server_Fail }, codes);
    }
}
