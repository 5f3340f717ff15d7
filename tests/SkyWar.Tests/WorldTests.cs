using System.Linq;
using System.Net.Sockets;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using HedgehogTeam.EasyTouch;
using SkyWarProto;
using UnityEngine;
using Xunit;

// World map: from the main interface the World scene loads with the server's cities and mines;
// tapping a city shows its info and spies on it; tapping an empty tile moves the city there, unless
// another lord took that tile meanwhile (the server refuses it); a point picked on the mini map.
public class WorldTests
{
    static bool Open(string path)
    {
        var w = TCoreSystem<UISys>.Instance.GetWindow(path);
        return w != null && w.m_open;
    }

    // A finger tap on the map tile (x, y).
    internal static void Tap(int x, int y)
    {
        EasyTouch.RaiseSimpleTap(Camera.main.WorldToScreenPoint(Isometric.IsoToUnitySpace(new Vector3(x, 0, y))));
        EngineLoop.RunFor(0.5f);
    }

    static void MoveCityTo(int x, int y)
    {
        Tap(x, y);
        Assert.True(Open("world/qianyi_ui_window"));
        GameSession.Run("click qianyi_ui_window(Clone)/panel/migrate");
        GameSession.Run("click qianyi_ui_window(Clone)/panel/confirm/ok");
        EngineLoop.RunFor(1.5f);
    }

    const uint Uid = 100828, RivalUid = 100829;

    // Logs the role in (both lords can pay a move: 100 diamonds, ResConstant 10705-10706) and enters the map.
    internal static WorldSys EnterWorld(uint uid = Uid)
    {
        lock (GameSession.Roles)
        {
            foreach (var id in new[] { uid, RivalUid })
            {
                if (GameSession.Roles.Find(id) != null) continue;
                var role = GameSession.Roles.Create(id, "lord" + id, null);
                while (role.Money.Count <= 20) role.Money.Add(0);
                role.Money[20] = 150;
            }
        }
        GameSession.Login(uid);
        var world = TCoreSystem<WorldSys>.Instance;
        GameSession.Run("click major_interface_window(Clone)/enterWorldBtn");
        Assert.True(EngineLoop.RunUntil(() => world.IsLoginSuccessed && TCoreSystem<ActorManager>.Instance.GetActorByID<WorldMine>(800001) != null, 10), "no world map");
        EngineLoop.RunFor(0.5f);
        return world;
    }

    // Back to the island, where GameSession leaves the role for the next test.
    static void LeaveWorld()
    {
        GameSession.Run("click major_interface_window(Clone)/enterMainLandBtn");
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainLand" && !Open("loading_ui_window"), 10));
    }

    [Fact]
    public void CityInfoSpyAndMoveCityOnTheWorldMap()
    {
        var world = EnterWorld();
        var home = world.MyCityInfo.WorldPosition;

        // The own city shows the role's power (as the leaderboard ranks it: score x level of each hero).
        Tap(home.x, home.y);
        int power = GameSession.Roles.Find(Uid).Heroes.Sum(h => 1000 * h.iLevel);
        Assert.Contains("powerTxt \"" + power + "\"", GameSession.Run("tree city_ui_window(Clone)"));
        GameSession.Run("click city_ui_window(Clone)/panel/close_btn");
        GameSession.Shows("no active object", "city_ui_window(Clone)");

        Tap(50, 50);
        string city = GameSession.Run("tree city_ui_window(Clone)");
        Assert.Contains("nameTxt \"Iron Lord\"", city);
        Assert.Contains("powerTxt \"3200\"", city);
        GameSession.Run("click city_ui_window(Clone)/othersInfoObj/spyBtn");
        GameSession.Shows("You are under protection. Scout anyway?", "confirm_ui_window(Clone)");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => Open("world/scout_report_window"), 5), "no scout report");
        GameSession.Shows("x \"50\"", "scout_report_window(Clone)/panel/zuobiao");
        GameSession.Run("click scout_report_window(Clone)/panel/close");

        // Another lord takes the tile (as a second client on the world map port) before the role does.
        var rival = new ClientSession(new TcpClient("127.0.0.1", GameSession.World.Port));
        var msg = new CSMsg();
        msg.stHead.unMsgID = 1;
        msg.stHead.uiUid = RivalUid;
        msg.stBody.construct(1);
        rival.Send(msg);
        rival.Read();
        msg = new CSMsg();
        msg.stHead.unMsgID = 453;
        msg.stHead.uiUid = RivalUid;
        msg.stBody.construct(453);
        msg.stBody.stBMMoveCityNC2S.stPoint = new BMPoint { ix = home.x + 1, iy = home.y + 1 };
        rival.Send(msg);
        while (msg.stHead.unMsgID != 454)
            msg = rival.Read();
        rival.Close();

        MoveCityTo(home.x + 1, home.y + 1);
        GameSession.Shows("Invalid coordinates.", "general_tip_window(Clone)");
        Assert.Equal(home, world.MyCityInfo.WorldPosition);

        MoveCityTo(home.x - 1, home.y + 1);
        Assert.Equal(new IntVector2(home.x - 1, home.y + 1), world.MyCityInfo.WorldPosition);
        Assert.Equal(50, TCoreSystem<BagSys>.Instance.GetItemNumByID(10020));

        // The mini map: a point picked on it (the city's mark, then the map's centre) shows its
        // coordinates, and the jump moves the camera there.
        GameSession.Run("click major_interface_window(Clone)/panelButtom/map");
        GameSession.Run("click map_ui_window(Clone)/panel/map/coord/oneself");
        GameSession.Shows("x \"" + (home.x - 1) + "\"", "map_ui_window(Clone)/panel/text_x");
        GameSession.Run("click map_ui_window(Clone)/panel/map");
        GameSession.Shows("y \"50\"", "map_ui_window(Clone)/panel/text_y");
        GameSession.Run("click map_ui_window(Clone)/panel/jump_btn");
        Assert.True((world.GetMainCameraIsoPosition() - new Vector2(50, 50)).magnitude < 0.01f);
        Assert.False(Open("world/map_ui_window"));
        LeaveWorld();
    }

    [Fact]
    public void ATroopHoldsAMineUntilRecalledCannotAttackMeanwhileThenMarchesOnACity()
    {
        // A new role's city is protected from its first login: the main land shows the shield's countdown.
        GameSession.Login(100830);
        GameSession.Shows("shieldCountDownTxt \"23:", "major_interface_window(Clone)/shieldPanelObj");
        EnterWorld(100830);
        var mine = TCoreSystem<ActorManager>.Instance.GetActorByID<WorldMine>(800001);
        System.Func<MapTroopState> troop = () => TCoreSystem<TroopSys>.Instance.GetNotEmptyTroops()[0].MapState;

        // The troop picker times the march from the role's city (which every login before this one has pushed
        // further from the middle) at the troop's speed: the march takes that long.
        Tap(53, 52);
        GameSession.Run("click mine_ui_window(Clone)/panel/Collect");
        // The picker's one button reads the mine's word.
        Assert.Contains("Text \"Collect\"", GameSession.Run("tree world_troops_window(Clone)/panel/player/Attack_btn"));
        string picked = GameSession.Run("tree world_troops_window(Clone)/marchTimeTxt");
        int marchTime = (int)System.TimeSpan.Parse(System.Text.RegularExpressions.Regex.Match(picked, "\"(\\d\\d:\\d\\d:\\d\\d)\"").Groups[1].Value).TotalSeconds;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        GameSession.Run("click world_troops_window(Clone)/panel/player/Attack_btn");
        // On its way the troop has the track list's one row, and its info shows the mine as its destination.
        GameSession.Shows("trackTroopItem(Clone)", "trackTroop_window(Clone)");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(GameSession.Run("tree trackTroop_window(Clone)"), "trackTroopItem"));
        GameSession.Run("click WorldTroop/Troop(Clone)");
        GameSession.Shows("destCoordTxt \"X:53 Y:52\"", "team_ui_window(Clone)");
        GameSession.Run("click team_ui_window(Clone)/close_btn");
        Assert.True(EngineLoop.RunUntil(() => mine.IsOwnToMe(), 20), "the mine was not taken");
        Assert.InRange(clock.Elapsed.TotalSeconds, marchTime - 1, marchTime + 1.5);
        Assert.Equal(MapTroopState.Mineing, troop());
        clock.Restart();

        // The digging troop cannot also attack a city.
        Tap(50, 50);
        GameSession.Run("click city_ui_window(Clone)/othersInfoObj/attackBtn");
        GameSession.Run("click world_troops_window(Clone)/panel/player/Attack_btn");
        GameSession.Shows("This troop is collecting at a mine.", "general_tip_window(Clone)");
        // The refused picker stays open until its close.
        GameSession.Run("click world_troops_window(Clone)/panel/close_btn");
        GameSession.Shows("no active object", "world_troops_window(Clone)");

        // The mine's collect window shows the take (60 an hour: 1 after half a minute, rounded) up to the
        // troop's load; the bag gets what it shows.
        EngineLoop.RunFor((float)System.Math.Max(0, 32 - clock.Elapsed.TotalSeconds));
        Tap(53, 52);
        GameSession.Shows("num \"1/", "mine_collect_ui_window(Clone)/panel/collect");
        int oil = TCoreSystem<BagSys>.Instance.GetItemNumByID(10001);
        GameSession.Run("click mine_collect_ui_window(Clone)/panel/Stop");
        // On the way back its destination is home.
        EngineLoop.RunFor(0.5f);
        GameSession.Run("click WorldTroop/Troop(Clone)");
        var home = TCoreSystem<WorldSys>.Instance.MyCityInfo.WorldPosition;
        GameSession.Shows("destCoordTxt \"X:" + home.x + " Y:" + home.y + "\"", "team_ui_window(Clone)");
        GameSession.Run("click team_ui_window(Clone)/close_btn");
        Assert.True(EngineLoop.RunUntil(() => troop() == MapTroopState.Free, 20), "the troop did not come back");
        Assert.False(mine.HasOwner());
        Assert.Equal(oil + 1, TCoreSystem<BagSys>.Instance.GetItemNumByID(10001));

        // Free again, it marches on the city (the role's new city is protected: the attack is confirmed) and comes back.
        Tap(50, 50);
        GameSession.Run("click city_ui_window(Clone)/othersInfoObj/attackBtn");
        GameSession.Run("click world_troops_window(Clone)/panel/player/Attack_btn");
        GameSession.Run("click confirm_ui_window(Clone)/panel/confirm");
        Assert.True(EngineLoop.RunUntil(() => troop() == MapTroopState.Attack, 3), "the troop did not march");
        Assert.Contains("no active object", GameSession.Run("tree major_interface_window(Clone)/shieldPanelObj"));
        Assert.True(EngineLoop.RunUntil(() => troop() == MapTroopState.Free, 20), "the troop did not come back from the city");
        LeaveWorld();
    }
}
