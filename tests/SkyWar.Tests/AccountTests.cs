using System.Collections.Specialized;
using UnityEngine;
using Xunit;
using zenderix.unity3d;

// The account window as a user drives it: rename through the name window (a taken name refused,
// the first rename free), binding a platform account through the SDK and the sign-in stand-in (an
// account another game account holds refused), logging out to the login window and in again
// through the bound account's channel.
public class AccountTests
{
    const string Window = "bind_ui_window(Clone)/panel/";

    static bool Tip(string text)
    {
        return EngineLoop.RunUntil(() => GameSession.Run("tree general_tip_window(Clone)").Contains(text), 3);
    }

    [Fact]
    public void RenameRefusesATakenNameThenRenamesFree()
    {
        GameSession.Roles.Create(100881, "Taken", null);
        GameSession.Login(100882);
        GameSession.Run("click major_interface_window(Clone)/information/panel/bg/btn");
        GameSession.Run("click " + Window + "player/button/editor_name");
        EngineLoop.RunFor(0.3f);

        GameSession.Run("type name_ui_window(Clone)/input Taken");
        GameSession.Run("click name_ui_window(Clone)/panel/btn_confirm");
        Assert.True(Tip("This name is taken."));
        GameSession.Run("type name_ui_window(Clone)/input Falcon");
        GameSession.Run("click name_ui_window(Clone)/panel/btn_confirm");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Run("tree " + Window + "player/button").Contains("name \"Falcon\""), 3));

        RoleState role = GameSession.Roles.Find(100882);
        Assert.Equal("Falcon", role.Name);
        Assert.Equal(1u, role.ChangeNameTimes);
        Assert.Equal(1, TCoreSystem<RoleSys>.Instance.ChangeNameTime);
        GameSession.Run("click " + Window + "close");
    }

    [Fact]
    public void BindingAnAccountHeldByAnotherIsRefusedThenAFreeOneBindsAndLogoutReturnsToLogin()
    {
        HttpStandIn.Start(6680);
        // Another game account holds the Facebook account "fb-held".
        var other = new NameValueCollection { { "openid", "fb-held" }, { "channel", "4" } };
        other["ez_token"] = LitJson.JsonMapper.ToObject(SignInStandIn.Login(new NameValueCollection { { "openid", "other" }, { "channel", "3" } }))["ez_token"].ToString();
        SignInStandIn.Bind(other);
        try
        {
            // The SDK button signs in with the channel of the last session: a guest's, whatever channel an earlier login left.
            TCoreSystem<LoginMgr>.Instance.PreviousLoginChannel = LoginChannel.Visitor;
            GameSession.OpenLogin();
            // This device has seen the opening story (a first login plays it before the main land).
            TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni = false;
            GameSession.Run("click login_ui_window(Clone)/DebugSwitch");
            GameSession.Run("click login_ui_window(Clone)/DebugPanel/SDK_Login");
            Assert.True(EngineLoop.RunUntil(() => TCoreSystem<GameDataMgr>.Instance.IsDataReady && GameSession.LoginWindow() == null, 15), "no SDK login");
            EngineLoop.RunFor(0.5f);
            GameSession.Run("click major_interface_window(Clone)/information/panel/bg/btn");

            // The channel SDK signs in and answers through UnitySendMessage: the player's send command plays the device.
            GameSession.Run("click " + Window + "bind/btn_facebook");
            GameSession.Run("send ZendeRixRoot LoginCallBack 1;1;fb-held");
            Assert.True(Tip("This account is already bound."));
            Assert.DoesNotContain("btn_facebook_binded", GameSession.Run("tree " + Window + "bind"));

            GameSession.Run("click " + Window + "bind/btn_googleplay");
            GameSession.Run("send ZendeRixRoot LoginCallBack 1;1;gp-free");
            Assert.True(Tip("Bound."));
            GameSession.Shows("btn_googleplay_binded", Window + "bind");

            GameSession.Run("click " + Window + "player/Logout");
            GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
            Assert.True(EngineLoop.RunUntil(() => GameSession.LoginWindow() != null, 10));
            Assert.False(TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin);

            // Logging in again through the Google channel: its sign-in gives the bound account, the same role.
            uint uid = TCoreSystem<GameDataMgr>.Instance.UID;
            GameSession.Run("click login_ui_window(Clone)/Channel/Google");
            EngineLoop.RunUntil(() => !TCoreSystem<TableLoader>.Instance.IsLoadingTable, 10);
            GameSession.Run("click login_ui_window(Clone)/DebugPanel/SDK_Login");
            GameSession.Run("send ZendeRixRoot LoginCallBack 1;1;gp-free");
            Assert.True(EngineLoop.RunUntil(() => TCoreSystem<GameDataMgr>.Instance.IsDataReady && GameSession.LoginWindow() == null, 15), "no login through Google");
            Assert.Equal(uid, TCoreSystem<GameDataMgr>.Instance.UID);
        }
        finally
        {
            // The logout and the bind are kept in PlayerPrefs: put back what the other tests log in with.
            PlayerPrefs.DeleteKey("BELNELIO_LoginType");
            PlayerPrefs.DeleteKey("bindmgr_1");
            TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin = true;
            GameSession.Uid = 0;
        }
    }
}
