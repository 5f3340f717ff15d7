using UnityEngine;
using Xunit;

// Settings and items: the login window's mute switch, and a potion used on a hero from its info window.
public class SettingsTests
{
    [Fact]
    public void TheMuteButtonSwitchesBothSourcesAndKeepsTheSetting()
    {
        GameSession.OpenLogin();
        var bgm = GameObject.Find("_GameRoot/AudioMaker/BGMMaker").GetComponent<AudioSource>();
        bool before = bgm.mute;
        GameSession.Run("click login_ui_window(Clone)/Mute");
        Assert.Equal(!before, bgm.mute);
        Assert.Equal(bgm.mute, GameObject.Find("_GameRoot/AudioMaker/SoundEffectMaker").GetComponent<AudioSource>().mute);
        Assert.Equal(bgm.mute ? 1 : 0, PlayerPrefs.GetInt("MuteState"));
        GameSession.Run("click login_ui_window(Clone)/Mute");
        Assert.Equal(before, bgm.mute);
    }

    [Fact]
    public void APotionHealsTheHeroUpToItsHealthAndOneTheBagLacksCannotBeUsed()
    {
        var role = GameSession.Roles.Create(101121, "healer", null);
        role.Goods.Add(new SkyWarProto.GoodInfo { iUidGood = 10033, iCfgID = 10033, iCount = 1 });
        GameSession.Login(101121);
        // The menu shows the entries unlocked at the role's level (ResOpenFunctionList): tasks open at 3, trade and orders at 1.
        var menu = GameSession.Run("tree major_interface_window(Clone)/panelButtom/game_sys/container/panel");
        Assert.Contains("Heroes", menu);
        Assert.DoesNotContain("Tasks", menu);
        Assert.Contains("Text \"Trade\"", menu);
        Assert.Contains("Text \"Orders\"", menu);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/game_sys/container/panel/hero");
        GameSession.Run("wait 1");
        GameSession.Run("click hero_ui_window(Clone)/scroll_view/hero_3");
        GameSession.Run("wait 1");
        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/blood/increase");
        const string left = "tree hero_info_ui_window(Clone)/panel/left";
        Assert.Contains("label_hpnumber \"17%\"", GameSession.Run(left));

        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/drug_tips/drug1");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Run(left).Contains("label_hpnumber \"38%\""), 3));
        Assert.Equal(90, role.Heroes[3].iHP);
        Assert.Null(role.Goods.Find(g => g.iCfgID == 10031));

        // None left: the cell's button is off, so no request goes out.
        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/drug_tips/drug1");
        GameSession.Run("wait 0.5");
        Assert.Equal(90, role.Heroes[3].iHP);
        Assert.Contains("label_hpnumber \"38%\"", GameSession.Run(left));

        // A Grand Potion (200 HP) heals up to the Health the screen shows the hero's HP against, and no further.
        GameSession.Run("click hero_info_ui_window(Clone)/panel/left/drug_tips/drug3");
        Assert.True(EngineLoop.RunUntil(() => GameSession.Run(left, false).Contains("label_hpnumber \"100%\""), 3));
        Assert.Equal(TCoreSystem<HeroSys>.Instance.GetHeroWithCfgID(107).data.m_hero_attr.m_total_value.Health, role.Heroes[3].iHP);
    }
}
