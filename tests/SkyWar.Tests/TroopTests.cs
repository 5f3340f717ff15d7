using Xunit;
using UnityEngine;

// The command centre job, driven as the player does: hero window -> command centre ->
// troop editor -> rename window, against the in-process server of GameSession.
public class TroopTests
{
    static string Run(string command) => GameSession.Run(command);

    [Fact]
    public void CompileAndRenameTroop()
    {
        // Three more heroes (ResHeroList 101-103): seven, one more than a troop's six slots.
        RoleState role = GameSession.Roles.Create(100171, "captain", null);
        for (int id = 101; id <= 103; id++)
            role.AddHero(id);
        GameSession.Login(100171);
        Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/hero");
        Run("click hero_ui_window(Clone)/adjust_troop");
        Run("click fight_ui_window(Clone)/m_troopScrollView/content/CCTroopView(Clone)");
        const string hero = "click troops_compile_window(Clone)/m_heroesScrollView/SelectableHeroReuseCell(Clone)";

        // The first free hero (Gale, uid 107) fills the third slot of the first troop, on the server too.
        Run(hero);
        Assert.True(EngineLoop.RunUntil(() => role.Troops[0].aiUidHero[2] == 107, 5));
        Assert.Equal(new[] { 104, 105, 107, 0, 0, 0 }, role.Troops[0].aiUidHero);
        GameSession.Shows("\"666\"", "troops_compile_window(Clone)/panel/property/zdl");
        // The buff panel, once the window's open animations are over (the panel's close animation plays with them).
        Run("wait 1");
        Run("click troops_compile_window(Clone)/panel/property/buff");
        GameSession.Shows("Same race: attack +5%", "troops_compile_window(Clone)/troopBuffPanel");
        Run("click troops_compile_window(Clone)/troopBuffPanel/close_btn");

        // The troop takes heroes up to the six it shows (ResConstant 10204); a seventh is refused, nothing sent.
        foreach (int uid in new[] { 106, 103, 102 })
        {
            Run(hero);
            Assert.True(EngineLoop.RunUntil(() => role.Troops[0].aiUidHero.Contains(uid), 5));
        }
        Run(hero);
        GameSession.Shows("Troop is full", "general_tip_window(Clone)");
        Run("wait 1");
        Assert.Equal(new[] { 104, 105, 107, 106, 103, 102 }, role.Troops[0].aiUidHero);

        Run("click troops_compile_window(Clone)/panel/edit_btn");
        Run("type team_name_window(Clone)/nameInputField");
        Run("click team_name_window(Clone)/panel/confirm_btn");
        GameSession.Shows("Name should not be empty", "general_tip_window(Clone)");
        Run("type team_name_window(Clone)/nameInputField Vanguard");
        Run("click team_name_window(Clone)/panel/confirm_btn");
        Assert.True(EngineLoop.RunUntil(() => role.Troops[0].szName == "Vanguard", 5));
        GameSession.Shows("Vanguard", "troops_compile_window(Clone)/panel/edit_btn");
        // Back in the command centre the troop shows its six of six.
        Run("click troops_compile_window(Clone)/panel/close_btn");
        GameSession.Shows("\"6/6\"", "fight_ui_window(Clone)/m_troopScrollView/content/CCTroopView(Clone)");
    }
}
