using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Tasks: the task list the server pushes at login, and claiming a task's reward through GameTaskSys,
// against the game server stand-in started in-process on a free loopback port.
public class TaskTests : System.IDisposable
{
    readonly GameServer server = new GameServer(0, false, new RoleStore());

    public TaskTests()
    {
        server.Start();
    }

    public void Dispose()
    {
        server.Stop();
    }

    // Boots the game, logs a new role in and waits for its task series (ResTaskList: series 1
    // starts at 1001, "reach level 1", series 2 at 2001, "reach level 3").
    GameTaskSeries LoginAndGetSeries(uint uid, int seriesId)
    {
        if (GameRoot.Instance == null)
            new GameObject("_GameRoot").AddComponent<GameRoot>();
        var net = TCoreSystem<NetworkSys>.Instance;
        bool connected = false;
        net.m_OnConnectedEvent.RegisterHandler((t, r) => connected |= t == NetConnectionType.GameServer);
        net.CreateNetConnection(NetConnectionType.GameServer, "127.0.0.1", server.Port);
        Assert.True(EngineLoop.RunUntil(() => connected, 5));
        var create = net.BuildCSMsg(3);
        create.stHead.uiUid = uid;
        create.stBody.stCreateReq.szName = "pilot";
        net.SendCSMsg(create);
        var login = net.BuildCSMsg(1);
        login.stHead.uiUid = uid;
        bool pushed = false;
        System.Action<TaskUpdatedEvent> onPush = e => pushed = true;
        EventSys.Instance.AddListener(onPush);
        net.SendCSMsg(login);
        Assert.True(EngineLoop.RunUntil(() => pushed, 5));
        EventSys.Instance.RemoveListener(onPush);
        return GameTaskSys.Instance.GetActiveTaskSeriesList().Find(s => s.Id == seriesId);
    }

    [Fact]
    public void ClaimingACompletedTaskSendsTheRequestAndMovesItsSeriesOn()
    {
        var series = LoginAndGetSeries(100771, 1);
        var task = series.CurrentTask;
        Assert.Equal(GameTask.GameTaskState.Completed, task.State);
        Assert.Same(series, GameTaskSys.Instance.GetSuggestTaskSeries());
        Assert.True(GameTaskSys.Instance.HasCompletedTask());
        int updates = 0;
        DrivenDataSystem.Instance.GetMgr<GameTaskDataMgr>((int)GameTaskType.NotView).onUpdateData += s => updates++;
        bool? succ = null;
        List<Goods> goods = null;

        GameTaskSys.Instance.RequestGetTaskReward(task, (ok, err, list) => { succ = ok; goods = list; });
        Assert.True(EngineLoop.RunUntil(() => succ != null, 5));

        Assert.True(succ);
        Assert.Equal(500, goods[0].Count);
        // The series goes on to the task that lists 1001 as its pre-task: own 2 buildings, 1 so far.
        Assert.Equal(1002, series.CurrentTask.Data.ID);
        Assert.Equal(GameTask.GameTaskState.Activated, series.CurrentTask.State);
        Assert.True(updates > 0);
        Assert.False(GameTaskSys.Instance.HasCompletedTask());
        Assert.True(EngineLoop.RunUntil(() => series.GetCurrentTaskProgress() == 1, 5));
    }

    [Fact]
    public void ClaimingATaskThatIsNotCompleteIsRefused()
    {
        var series = LoginAndGetSeries(100772, 2);
        var task = series.CurrentTask;
        Assert.Equal(GameTask.GameTaskState.Activated, task.State);
        bool? succ = null;

        GameTaskSys.Instance.RequestGetTaskReward(task, (ok, err, list) => succ = ok);
        EngineLoop.RunFor(0.3f);

        Assert.False(succ);
        Assert.Equal(2001, series.CurrentTask.Data.ID);
        Assert.Equal(GameTask.GameTaskState.Activated, series.CurrentTask.State);
    }
}
