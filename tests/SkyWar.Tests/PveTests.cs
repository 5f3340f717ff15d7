using Xunit;

// The PVE job (issue 25), driven as the player does: levels window -> troop choice -> challenge,
// the replay in Arena01 and the result window, against the in-process server of GameSession.
public class PveTests
{
    static string Run(string command) => GameSession.Run(command);

    [Fact]
    public void ChallengeLevelAndReplay()
    {
        GameSession.Login(100251);
        RoleState role = GameSession.Roles.Find(100251);

        Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/fuben");
        Run("click fuben_window(Clone)/scroller/PveLevelItem(Clone)");
        Run("click fuben_troops_window(Clone)/challengeButton");
        string replay = "";
        // Played fast-forward, as the fight window's speed button sets Time.timeScale; the replay's end puts 1 back.
        UnityEngine.Time.timeScale = 4;
        try
        {
            for (int i = 0; i < 120 && !replay.Contains("open window:fuben/jiesuan_window"); i++)
                replay += Run("wait 1");
        }
        finally { UnityEngine.Time.timeScale = 1; }
        // The replay played the server's strikes: the last one leaves the boss (uid 3 or 4) at 0 HP.
        Assert.Contains("修改后血量=0", replay);
        GameSession.Shows("\"Victory\"", "jiesuan_window(Clone)");
        Run("click jiesuan_window(Clone)/record_btn");
        GameSession.Shows("Record not supported now.", "general_tip_window(Clone)");
        Assert.Equal(1, role.CompleteGateID);
        Assert.Equal(5100, role.Money[0]);

        // The server refuses a troop without heroes (the window offers none): nothing is fought.
        TCoreSystem<PveLevelSys>.Instance.RequestChallenge(TCoreSystem<PveLevelSys>.Instance.GetLevel(2), TCoreSystem<TroopSys>.Instance.GetTroop(1), null);
        GameSession.Shows("Put a hero in a troop first.", "general_tip_window(Clone)");
        Assert.Equal(1, role.CompleteGateID);
    }
}
