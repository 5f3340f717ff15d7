using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The boot scene's object, as the player builds it: GameRoot starts every system once for the
// tests of this class.
public class GameBoot
{
    public readonly GameRoot Root;

    public GameBoot()
    {
        // One boot per test run: another class may have booted the game already.
        if (GameRoot.Instance == null)
        {
            Player.CreateBootScene();
            // Start loads the Login scene; it is in place before any test runs.
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Login", 10);
        }
        Root = GameRoot.Instance;
    }
}

// The start (GameRoot), events, timers and the state machine, through the game's own systems.
public class CoreTests : IClassFixture<GameBoot>
{
    readonly GameBoot boot;

    public CoreTests(GameBoot boot)
    {
        this.boot = boot;
    }

    static int InitOrder<T>() where T : class, new()
    {
        return ((ICoreSystem)TCoreSystem<T>.Instance).GetExecuteOrder(SystemModuleType.Initializeable);
    }

    [Fact]
    public void GameRootStartsSystemsInDependencyOrderAndTicksThemEachFrame()
    {
        Assert.Same(boot.Root, GameRoot.Instance);
        // Awake initialized the systems: SceneMgr registered its scenes.
        Assert.NotNull(TCoreSystem<SceneMgr>.Instance.GetSceneController("Login"));
        // Connections before the handlers registered on them, driven data and RPC before their
        // users, scenes before the windows.
        Assert.True(InitOrder<NetworkSys>() > InitOrder<DrivenDataSystem>());
        Assert.True(InitOrder<DrivenDataSystem>() > InitOrder<BagSys>());
        Assert.True(InitOrder<RpcSystem>() > InitOrder<DemandSystem>());
        Assert.True(InitOrder<SceneMgr>() > InitOrder<UISys>());

        bool ticked = false;
        TCoreSystem<TimerSys>.Instance.AddFrameEvtByLeftFrame(() => ticked = true, 1);
        Assert.False(ticked);
        EngineLoop.Frame();
        Assert.True(ticked);
    }

    [Fact]
    public void EventReachesItsListenersUntilRemoved()
    {
        var events = new EventSys();
        int heard = 0, other = 0;
        System.Action<GameServerConnectedEvent> listener = e => heard++;
        events.AddListener(listener);
        events.AddListener<LoginSuccessEvent>(e => other++);

        events.Publish(new GameServerConnectedEvent());
        events.RemoveListener(listener);
        events.Publish(new GameServerConnectedEvent());

        Assert.Equal(1, heard);
        Assert.Equal(0, other);
    }

    [Fact]
    public void TimerRunsOnceWhenDueAndNeverAfterRemoval()
    {
        var timer = new TimerSys();
        int fired = 0, removed = 0;
        timer.AddTimerEventByLeftTime(() => fired++, 0.05f);
        timer.RemoveTimerEvt(timer.AddTimerEventByLeftTime(() => removed++, 0.05f));

        timer.Update();
        Assert.Equal(0, fired);
        Thread.Sleep(100);
        EngineLoop.Frame();
        timer.Update();
        timer.Update();

        Assert.Equal(1, fired);
        Assert.Equal(0, removed);
    }

    [Fact]
    public void LoginTimeOutTakesTheGlobalTransitionAndReturnsToIdle()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var login = new LoginMgr();
        login.Clear();
        int timeOuts = 0;
        login.OnLoginTimeOut += () => timeOuts++;

        login.Login(1, "127.0.0.1", closedPort, LoginMgr.LoginType.Legacy);
        // Connecting has no time-out edge of its own: the global one leads to Timeout, whose
        // enter action fires GotoIdle.
        TCoreSystem<NetworkSys>.Instance.m_OnConnectTimeOut.Invoke(NetConnectionType.GameServer);
        Assert.Equal(1, timeOuts);

        // Back in Idle, a login is accepted again; while it connects, another one is not.
        login.Login(1, "127.0.0.2", closedPort, LoginMgr.LoginType.Legacy);
        login.Login(1, "127.0.0.3", closedPort, LoginMgr.LoginType.Legacy);
        Assert.Equal("127.0.0.2", login.GetServerIp());
        login.Reset();
    }

    [Fact]
    public void PatrollingTroopRefusesAnEventItsStateHasNoTransitionFor()
    {
        var troop = new Troop();
        troop.LevelId = 1;
        troop.LevelStartTime = TCoreSystem<TimerSys>.Instance.GetCurrentDateTime();
        troop.FireEvent(TroopEvent.StartPatrol);
        Assert.Equal(TroopState.Patrol, troop.State);

        // Patrol only moves on with FinishPatrol.
        troop.FireEvent(TroopEvent.GetReward);
        Assert.Equal(TroopState.Patrol, troop.State);
        troop.Dispose();
    }
}
