using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The small components: click debounce, the limited-life fight effect, the self-destroying
// building effect (reached the way the game reaches them), and the project's login scene test.
public class MiscTests
{
    // Objects made here are kept across scene loads that an earlier test may have started.
    static void CachedPrefab(string path, System.Type component)
    {
        var go = new GameObject(Path.GetFileNameWithoutExtension(path));
        Object.DontDestroyOnLoad(go);
        if (component != null)
            go.AddComponent(component);
        TCoreSystem<ResourceCacheManager>.Instance.AddToCache(GameUtils.ResourceRefPath + path, go);
    }

    [Fact]
    public void ClickIntervalBlocksTheButtonUntilItsDelayHasPassed()
    {
        var go = new GameObject("btn");
        Object.DontDestroyOnLoad(go);
        var button = go.AddComponent<Button>();
        go.AddComponent<ClickInterval>().Delay = 0.3f;
        EngineLoop.Frame();

        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Assert.False(button.enabled);
        EngineLoop.RunFor(0.1f);
        Assert.False(button.enabled);
        Assert.True(EngineLoop.RunUntil(() => button.enabled, 2));
    }

    [Fact]
    public void SkillFxFromFightFxMgrHidesAndCallsBackOnceAfterItsLife()
    {
        CachedPrefab("Prefab/Player/SkillFx/blast_ignore.prefab", typeof(LimitLifeFx));
        var fx = TCoreSystem<FightFxMgr>.Instance.GetFx<LimitLifeFx>("blast_ignore");
        Assert.Same(TCoreSystem<FightFxMgr>.Instance.m_root, fx.transform.parent);
        fx.life_time = 0.2f;
        int calls = 0;

        fx.ActiveFx(() => calls++);
        EngineLoop.Frame();
        Assert.True(fx.gameObject.activeSelf);
        Assert.True(EngineLoop.RunUntil(() => calls > 0, 2));
        Assert.False(fx.gameObject.activeSelf);
        EngineLoop.RunFor(0.3f);
        Assert.Equal(1, calls);
        // A missing effect prefab gives no effect.
        Assert.Null(TCoreSystem<FightFxMgr>.Instance.GetFx<LimitLifeFx>("no_such_fx"));
    }

    [Fact]
    public void OutputBubbleClickPlaysAnEffectThatDestroysItselfAfterASecond()
    {
        CachedPrefab("Prefab/MainLand/fx_dianji.prefab", null);
        var building = new GameObject("building");
        Object.DontDestroyOnLoad(building);
        var bubble = new GameObject("bubble").AddComponent<BuildingBubbleView>();
        bubble.transform.SetParent(building.transform);

        new GeneralBuildingComponent().OnClickOutputBubble(bubble);
        var fx = building.transform.GetChild(1).gameObject;
        Assert.Equal(1f, fx.GetComponent<AutoDestroy>().DelayTime);
        EngineLoop.RunFor(0.5f);
        Assert.True(fx != null);
        Assert.True(EngineLoop.RunUntil(() => fx == null, 2));
    }

    [Fact]
    public void LoginTestFailsWithTheServerCodeWithoutARoleAndPassesWithIt()
    {
        // From the login screen, as a test scene starts: no role's land is left from an earlier test.
        GameSession.OpenLogin();
        var roles = new RoleStore();
        var server = new GameServer(0, false, roles);
        server.Start();
        var console = System.Console.Out;
        var log = new StringWriter();
        // The server logs from its own threads: the synchronized writer's lock guards the reads too.
        var sync = TextWriter.Synchronized(log);
        System.Console.SetOut(sync);
        System.Func<string> logged = () => { lock (sync) return log.ToString(); };
        try
        {
            var net = TCoreSystem<NetworkSys>.Instance;
            bool connected = false;
            net.m_OnConnectedEvent.RegisterHandler((t, r) => connected = r == NetResult.NoError);
            net.CreateNetConnection(NetConnectionType.GameServer, "127.0.0.1", server.Port);
            void Run(string expected)
            {
                var go = new GameObject("login");
                Object.DontDestroyOnLoad(go);
                go.SetActive(false);
                go.AddComponent<LoginTest>();
                // As in a test scene: the object starts once the link is up.
                for (int i = 0; i < 300 && !logged().Contains(expected); i++)
                {
                    net.Update();
                    go.SetActive(connected);
                    EngineLoop.Frame();
                    Thread.Sleep(10);
                }
                Object.Destroy(go);
                Assert.Contains(expected, logged());
            }
            Run("IntegrationTest failed: login: errcode:10");
            roles.Create(963963, "tester", null);
            Run("IntegrationTest passed: login");
        }
        finally
        {
            System.Console.SetOut(console);
            server.Stop();
        }
    }
}
