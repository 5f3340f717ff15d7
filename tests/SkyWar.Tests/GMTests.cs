using Xunit;
using UnityEngine;

// GM console (main interface's GM button): a server command (391 -> 392) runs on the role's state
// and its result is printed; "cli" commands run the client handlers; unknown ones say so; the back-quote key closes it.
public class GMTests
{
    [Fact]
    public void ServerAndClientCommandsPrintTheirResultsAndUnknownOnesSaySo()
    {
        GameSession.Login(100904);
        GameSession.Run("click major_interface_window(Clone)/gm_btn");
        GameSession.Run("type gm_ui_window(Clone)/inputField setmoney 10000 4321");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        GameSession.Run("type gm_ui_window(Clone)/inputField addroleexp 150");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<RoleSys>.Instance.RoleExp == 50, 5));
        Assert.Equal(4321, TCoreSystem<BagSys>.Instance.GetItemNumByID(10000));
        Assert.Equal(2, TCoreSystem<RoleSys>.Instance.RoleLevel);
        Assert.Equal(50, TCoreSystem<RoleSys>.Instance.RoleExp);

        GameSession.Run("type gm_ui_window(Clone)/inputField cli version");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        GameSession.Run("type gm_ui_window(Clone)/inputField cli fly");
        Assert.Contains("cmd not registered:fly", GameSession.Run("click gm_ui_window(Clone)/submit"));
        // The usage line says what the user types (the console puts the uid in).
        GameSession.Run("type gm_ui_window(Clone)/inputField setmoney 10000");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        GameSession.Shows("usage: setmoney itemID count", "gm_ui_window(Clone)/resultText");
        GameSession.Run("type gm_ui_window(Clone)/inputField fly 1");
        GameSession.Run("click gm_ui_window(Clone)/submit");
        GameSession.Shows("unknown command: fly", "gm_ui_window(Clone)/resultText");
        string text = GameSession.Run("tree gm_ui_window(Clone)/resultText");
        Assert.Contains("item 10000 set to 4321", text);
        Assert.Contains("level 2, exp 50", text);
        Assert.Contains("BaseVersion:", text);
        Assert.Contains("unknown command: fly", text);
        // The console closes with its key (back-quote).
        GameSession.Run("key BackQuote");
        Assert.Contains("no active object", GameSession.Run("tree gm_ui_window(Clone)"));
    }
}
