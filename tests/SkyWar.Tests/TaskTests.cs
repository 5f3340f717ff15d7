using UnityEngine;
using Xunit;

// Tasks: the task list the server pushes at login, claimed through the task guide and the task
// window as a user clicks them, against the in-process game server (GameSession).
public class TaskTests
{
    const string Receive = "Task_ui_window(Clone)/panel/Scroll View/TaskItem(Clone)/completed/btn_Receive";

    // ResTaskList: series 1 starts at 1001 "reach level 1" (500 coins, 500 role exp), then 1002
    // "own 8 buildings" (jumps to the home base); series 2 is 2001 "reach level 3" (800 coins).
    [Fact]
    public void ClaimingTasksPaysTheirRewardsLevelsUpAndRefusesASecondClaim()
    {
        GameSession.Login(100771);
        RoleState role = GameSession.Roles.Find(100771);
        int coins = role.Money[0];
        GameSession.Shows("\"Reach commander level 1\"", "Task_guide_window(Clone)/guide/finish");

        GameSession.Run("click Task_guide_window(Clone)/guide/finish");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Run("tree role_levelup_window(Clone)").Contains("level_num \"3\""), 5));
        Assert.Equal(coins + 500, role.Money[0]);
        GameSession.Shows("Own 8 buildings " + role.Buildings.Count + "/8", "Task_guide_window(Clone)/guide/normal");
        GameSession.Run("click Task_guide_window(Clone)/guide/normal");
        Assert.IsType<BuildingJumpWorker>(TaskGuideSys.Instance.CurrentGuide);

        // Level 3 opens the Tasks entry; a double click on Receive sends the claim twice, and the
        // server refuses the second, as the series is done.
        GameSession.Run("click role_levelup_window(Clone)/WindowMask(Clone)");
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/task");
        EngineLoop.RunFor(0.5f);
        GameSession.Shows("label_num \"3/3\"", "Task_ui_window(Clone)");
        GameSession.Run("click " + Receive);
        GameSession.Run("click " + Receive);
        Assert.True(EngineLoop.RunUntil(() => !GameSession.Run("tree Task_ui_window(Clone)").Contains("Reach commander level 3"), 5));
        EngineLoop.RunFor(0.5f);
        Assert.Equal(coins + 1300, role.Money[0]);
        GameSession.Run("click Task_ui_window(Clone)/panel/btn_close");

        // A building from the shop counts at once: the server pushes the task's progress.
        int owned = role.Buildings.Count + 1;
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/shop");
        GameSession.Run("click shopping_ui_window(Clone)/menu/menu_2");
        GameSession.Run("click shopping_ui_window(Clone)/m_scroller/BuildingShopItem(Clone)");
        GameSession.Run("click build_window(Clone)/confirm");
        GameSession.Shows(owned < 8 ? "Own 8 buildings " + owned + "/8" : "finish", "Task_guide_window(Clone)/guide");
    }

    [Fact]
    public void ClaimingATaskThatIsNotCompleteIsRefusedWithoutARequest()
    {
        GameSession.Login(100772);
        int coins = GameSession.Roles.Find(100772).Money[0];
        var series = GameTaskSys.Instance.GetActiveTaskSeriesList().Find(s => s.Id == 2);
        Assert.Equal(GameTask.GameTaskState.Activated, series.CurrentTask.State);
        bool? succ = null;

        GameTaskSys.Instance.RequestGetTaskReward(series.CurrentTask, (ok, err, list) => succ = ok);
        EngineLoop.RunFor(0.3f);

        Assert.False(succ);
        Assert.Equal(2001, series.CurrentTask.Data.ID);
        Assert.Equal(coins, GameSession.Roles.Find(100772).Money[0]);
    }
}
