using System.Linq;
using System.Text.RegularExpressions;
using SkyWarProto;
using UnityEngine;
using Xunit;

// Ranking: on the main land (the map link, up from login, carries 851/853) the leaderboard, shown from role level 5,
// ranks every role the server knows by prosperity or power; a row opens that player's info.
public class RankingTests
{
    [Fact]
    public void RolesAreRankedByPowerAndARowShowsThatPlayer()
    {
        lock (GameSession.Roles)
        {
            if (GameSession.Roles.Find(100903) == null)
            {
                GameSession.Roles.Create(100903, "ranker", null).Level = 5;
                // A far stronger rival: one more hero of score 1000 at level 30 (power = score x level).
                GameSession.Roles.Create(100913, "rival", null).Heroes.Add(new HeroInfo { iUidHero = 101, iCfgID = 101, iLevel = 30 });
            }
        }
        GameSession.Login(100903);
        // The city info pushed at login logs the map link in: the leaderboard works on the main land.
        Assert.NotNull(TCoreSystem<WorldSys>.Instance.MyCityInfo);
        System.Func<bool> board = () => { var b = GameObject.Find("UIRoot").transform.Find("major_interface_window(Clone)/information/Leaderboard"); return b != null && b.gameObject.activeInHierarchy; };
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<WorldMapLoginMgr>.Instance.IsLogin && board(), 15), "no map link");
        GameSession.Run("wait 1");
        GameSession.Run("click major_interface_window(Clone)/information/Leaderboard");
        GameSession.Run("wait 1");
        GameSession.Run("click ranking_ui_window(Clone)/TabCtrl/tab1");
        int rivalPower = GameSession.Roles.Find(100913).Heroes.Sum(h => 1000 * h.iLevel);
        GameSession.Shows("combat \"" + rivalPower + "\"", "ranking_ui_window(Clone)");
        GameSession.Shows("Text \"Power\"", "ranking_ui_window(Clone)/TabCtrl");
        string tree = GameSession.Run("tree ranking_ui_window(Clone)");
        Assert.True(tree.IndexOf("name \"rival\"") < tree.IndexOf("name \"ranker\"") || !tree.Contains("name \"ranker\""), tree);
        Assert.True(int.Parse(((HandleRankingWindow)TCoreSystem<UISys>.Instance.GetWindow("Ranking/ranking_ui_window")).MyRank.text) > 1);

        // Only the page's real rows stand in the list (its cells come from their own view), and each opens its player.
        string[] names = Regex.Matches(tree, "\n *name \"(.*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(System.Math.Min(GameSession.Roles.All.Count(), 10), names.Length);
        Assert.Equal(names.Length, Regex.Matches(tree, "RankingCell\\(Clone\\)").Count);
        for (int row = 1; row <= names.Length; row++)
        {
            GameSession.Run("click ranking_ui_window(Clone)/panel/scroll_view/RankingCell(Clone)#" + row);
            GameSession.Shows("Name \"" + names[row - 1] + "\"", "view_other_window(Clone)");
            if (names[row - 1] == "rival")
                GameSession.Shows("Power \"" + rivalPower + "\"", "view_other_window(Clone)");
            GameSession.Run("click view_other_window(Clone)/close");
        }
        GameSession.Run("click ranking_ui_window(Clone)/panel/btn_close");
    }
}
