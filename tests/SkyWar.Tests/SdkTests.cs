using Xunit;
using zenderix.unity3d;

// The SDK wrapper (001) joined to the game: a failed channel sign-in through BELNELIOMgr reaches
// LoginMgr (billing is driven by ChargeTests).
public class SdkTests
{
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
}
