using UnityEngine;
using Xunit;

// The PVE job, driven as the player does: levels window -> troop choice -> challenge,
// the replay in Arena01 and the result window, then a patrol and its reward, against the in-process server of GameSession.
public class PveTests
{
    static string Run(string command, bool echo = true) => GameSession.Run(command, echo);

    [Fact]
    public void ChallengeLevelAndReplay()
    {
        GameSession.Login(100251);
        RoleState role = GameSession.Roles.Find(100251);

        Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/fuben");
        Run("click fuben_window(Clone)/scroller/PveLevelItem(Clone)");
        // The troop window stands in for the levels window until its close brings them back.
        Assert.Contains("no active object", Run("tree fuben_window(Clone)"));
        Run("click fuben_troops_window(Clone)/panel/close_btn");
        GameSession.Shows("PveLevelItem", "fuben_window(Clone)");
        Run("click fuben_window(Clone)/scroller/PveLevelItem(Clone)");
        Run("click fuben_troops_window(Clone)/challengeButton");
        string replay = "";
        // Played fast-forward, as the fight window's speed button sets Time.timeScale; the replay's end puts 1 back.
        Time.timeScale = 4;
        try
        {
            for (int i = 0; i < 120 && !replay.Contains("open window:fuben/jiesuan_window"); i++)
                replay += Run("wait 1");
        }
        finally { Time.timeScale = 1; }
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

        // A patrol of the cleared level (30 s): the queue item's countdown ends it, and its reward is taken.
        Run("click jiesuan_window(Clone)/close_btn");
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainLand", 10));
        Run("wait 1");
        Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/fuben");
        Run("click fuben_window(Clone)/scroller/PveLevelItem(Clone)");
        Run("click fuben_troops_window(Clone)/patrolButton");
        const string queue = "fuben_window(Clone)/patrolQueueItemParentTr/PatrolQueueItem(Clone)";
        GameSession.Shows("timeTxt", queue);
        Assert.True(EngineLoop.RunUntil(() => Run("tree " + queue + "/completedStateObj", false).Contains("Patrol complete"), 35), "the patrol did not end");
        Run("click " + queue + "/completedStateObj");
        Assert.True(EngineLoop.RunUntil(() => role.Money[0] == 5200, 5), "no patrol reward");
    }
}
