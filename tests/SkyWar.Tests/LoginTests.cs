using System.Text.RegularExpressions;
using SkyWarProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Log in, create a role, enter the main land: through the login window's debug panel, as a user.
public class LoginTests
{
    internal static bool Shown(string window)
    {
        var w = TCoreSystem<UISys>.Instance.GetWindow(window);
        return w != null && w.gameObject.activeSelf;
    }

    [Fact]
    public void AnUnknownUidIsRefusedUntilCreatedThenItsRoleEntersTheMainLand()
    {
        // With the last session's channel kept, the window starts its loading once: the tables load once.
        TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin = true;
        Assert.Single(Regex.Matches(GameSession.Capture(() => GameSession.OpenLogin()), "Enter LoadResource"));
        GameSession.Run("click login_ui_window(Clone)/DebugSwitch");
        GameSession.Run("type login_ui_window(Clone)/DebugPanel/UID 101102");
        GameSession.Run("click login_ui_window(Clone)/DebugPanel/Login");
        // The manual login has no create step: the server's "no role" (10) ends in the login timeout.
        Assert.True(EngineLoop.RunUntil(() => Shown("Common/confirm_ui_window"), 8));
        var tree = GameSession.Run("tree");
        Assert.Contains("Login timed out. Please try again.", tree);
        Assert.Contains("Could not log in. Retry?", tree);
        Assert.Null(GameSession.Roles.Find(101102));

        GameSession.Run("click login_ui_window(Clone)/DebugPanel/Create");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Roles.Find(101102) != null, 5));
        GameSession.Run("wait 0.5");
        TCoreSystem<LoginMgr>.Instance.ShouldPlayOpenAni = false;
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MainLand" && GameSession.LoginWindow() == null, 15));
        tree = GameSession.Run("tree");
        Assert.Contains("name \"101102\"", tree);
        Assert.Contains("number \"0/100\"", tree);
    }

    [Fact]
    public void AServerThatDoesNotAnswerShowsLoginFailed()
    {
        var login = GameSession.OpenLogin();
        login.port = GameSession.Server.Port + 2;
        GameSession.Run("click login_ui_window(Clone)/DebugSwitch");
        GameSession.Run("type login_ui_window(Clone)/DebugPanel/UID 101103");
        GameSession.Run("click login_ui_window(Clone)/DebugPanel/Login");
        Assert.True(EngineLoop.RunUntil(() => Shown("Common/confirm_ui_window"), 8));
        Assert.Contains("Login failed.", GameSession.Run("tree"));
    }
}
