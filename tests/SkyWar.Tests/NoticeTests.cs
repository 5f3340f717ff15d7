/*
 * Both tests log in through GameSession against its in-process server and read the UI back as text
 * from the tree command. The announcement test sets the server's Notice before each login, so what
 * the client shows follows that push. The tip test fires pointer events by hand on the first child
 * under the troops window's reward parent.
 */
using SkyWarProto;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Announcements: the login push shows once on entering the main land; with none, nothing shows.
// Tips: pressing a level's reward shows its tip with the bag's count while the finger is down.
public class NoticeTests
{
    [Fact]
    public void TheLoginAnnouncementShowsOverTheMainLandAndNoneShowsNothing()
    {
        GameSession.OpenLogin();
        GameSession.Server.Notice = new Announcement { sztitle = "Maintenance", szbody = "Back at 14:00." };
        GameSession.Login(101111);
        Assert.True(EngineLoop.RunUntil(() => LoginTests.Shown("setting/notice_ui_window"), 3));
        var tree = GameSession.Run("tree notice_ui_window(Clone)");
        Assert.Contains("Title \"Maintenance\"", tree);
        Assert.Contains("Content \"Back at 14:00.\"", tree);
        GameSession.Run("click notice_ui_window(Clone)/panel/close_btn");
        Assert.True(EngineLoop.RunUntil(() => !LoginTests.Shown("setting/notice_ui_window"), 3));

        // Clearing Notice means the second login, with a new uid, gets no announcement. The
        // one-second wait gives a window time to appear before the test checks that none did.
        GameSession.Server.Notice = null;
        GameSession.Login(101112);
        GameSession.Run("wait 1");
        Assert.False(LoginTests.Shown("setting/notice_ui_window"));
    }

    [Fact]
    public void PressingALevelRewardShowsItsTipWithTheBagCountUntilReleased()
    {
        GameSession.Login(101113);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/fuben");
        GameSession.Run("click fuben_window(Clone)/scroller/PveLevelItem(Clone)");
        GameSession.Run("wait 0.5");
        var reward = TCoreSystem<UISys>.Instance.UIRoot.transform.Find("fuben_troops_window(Clone)/rewardParentTr").GetChild(0).gameObject;
        var press = new PointerEventData(EventSystem.current);
        // The tip is read right after pointer down, with no engine steps in between. It must be
        // gone after pointer up plus 0.2 seconds.
        ExecuteEvents.Execute(reward, press, ExecuteEvents.pointerDownHandler);
        var tip = GameSession.Run("tree TapTipWindow(Clone)");
        Assert.Contains("nameTxt \"Steel Plate\"", tip);
        Assert.Contains("count \"" + TCoreSystem<BagSys>.Instance.GetItemNumByID(20002) + "\"", tip);
        ExecuteEvents.Execute(reward, press, ExecuteEvents.pointerUpHandler);
        GameSession.Run("wait 0.2");
        Assert.DoesNotContain("Steel Plate", GameSession.Run("tree TapTipWindow(Clone)"));
    }
}
