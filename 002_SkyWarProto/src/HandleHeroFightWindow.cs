/*
 * Shows a battle in progress: team names and health bars for both sides, skill callouts, round
 * titles, and a button that cycles game speed. OnOpenWindow expects a BattleMgrSnapshoot as its
 * first parameter, whose troops at index 0 and 1 are the player's and the enemy's. Listeners for
 * team health, skill yells and round changes are added on create and removed on destroy, so they
 * stay live across opens and rely on m_self_team and m_enemy_team having been set by an open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine.EventSystems;
using zenrelin;

public class HandleHeroFightWindow:BaseWindow {
    /// <summary>
    /// Number of speed values cycled by OnClickMultiple.
    /// </summary>
    const int Multiple_Levels = 3;
    /// <summary>
    /// Filled lazily on the first click from ConstantData keys 10622, 10623 and 10624.
    /// </summary>
    private List<int> m_multiple_list = new List<int>();
    private BattleMgrSnapshoot m_data;
    private BatTroops m_self_team;
    private BatTroops m_enemy_team;
    private int m_multiple_index;

    public HandleHeroFightWindow() {}

    protected override void OnAwake() {
        base.OnAwake();
    }

    protected override void OnStart() {
        base.OnStart();
    }

    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);
        InitWindowData(theParams);
        InitWindowdetail();
    }

    public override void OnCloseWindow() {
        base.OnCloseWindow();
    }

    public override void RefreshWindow(params object[] theParams) {
        base.RefreshWindow(theParams);
    }

    public override void OnCreateWindow() {
        base.OnCreateWindow();
        TCoreSystem<EventSys>.Instance.AddListener<SyncTeamHp>(OnSyncTeamHp);
        TCoreSystem<EventSys>.Instance.AddListener<YellSkill>(OnYellSkill);
        TCoreSystem<EventSys>.Instance.AddListener<RoundChange>(OnRoundChange);
    }

    public override void OnDestroyWindow() {
        base.OnDestroyWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<SyncTeamHp>(OnSyncTeamHp);
        TCoreSystem<EventSys>.Instance.RemoveListener<YellSkill>(OnYellSkill);
        TCoreSystem<EventSys>.Instance.RemoveListener<RoundChange>(OnRoundChange);
    }

    private void InitWindowData(params object[] theParams) {
        if(theParams != null && theParams.Length > 0) {
            m_data = (BattleMgrSnapshoot)theParams[0];
        }
    }

    private void InitWindowdetail() {
        m_multiple_index = 0;

        // The title, speed label and speed icon are reset before the null check, so they reset
        // even when the data is missing; the label starts at "1" with the icoItem/1 icon.
        SetActive(Find("top/title"), false);
        SetLabel(Find("bottom/btn_multiple/Text"), TextData.GetText(203003, "1"));
        Image _icon = Find("bottom/btn_multiple/icoItem/1").GetComponent<Image>();
        LoadIcon(Find("bottom/btn_multiple/ico"), _icon.sprite);
        

        if(m_data == null) {
            Debug.LogError("HanldeHeroFightWindow get null data!!!");
            return;
        }

        // In later events team id 0 refers to asttroops[0] and any other id to asttroops[1].
        m_self_team = m_data.asttroops[0];
        m_enemy_team = m_data.asttroops[1];

        InitTeamInfo(Find("top/top_left"), 0, m_self_team);
        InitTeamInfo(Find("top/top_right"), 1, m_enemy_team);

        StartCoroutine(DelayShowFightIcon());
    }

    private void InitTeamInfo(Transform root, int teamp_uid, BatTroops troop) {
        SetTeamHp(teamp_uid, troop.ihp);
        // Shows the name of the first player in the troop.
        SetLabel(root.Find("name/text"), troop.astplayers[0].szname);
    }

    private void OnSyncTeamHp(SyncTeamHp team_hp) {
        SetTeamHp(team_hp.team_uid, team_hp.curr_hp);
    }

    private void SetTeamHp(int team_uid, int hp) {
        Transform root = null;
        int max_hp, max_recover_hp;
        // Team 0 updates the left bar, every other id the right bar.
        if(team_uid == 0) {
            max_hp = m_self_team.ihpMax;
            max_recover_hp = m_self_team.ihpMax;
            root = Find("top/top_left/blood");
        } else {
            max_hp = m_enemy_team.ihpMax;
            max_recover_hp = m_enemy_team.ihpMax;
            root = Find("top/top_right/blood");
        }
        // Float division: hp 300 of ihpMax 1200 gives 0.25.
        HeroHpBar.SetHpBar(root.Find("blood_reduce"), (float)(hp) / (float)(max_hp));
    }

    private void OnYellSkill(YellSkill skill_info) {
        Transform troot = null;
        if(skill_info.team_id == 0) {
            troot = Find("hero/self_tip");
            SetActive(troot, true);
        } else {
            troot = Find("hero/enemy_tip");
            SetActive(troot, true);
        }
        SetLabel(troot.Find("bg/label"), skill_info.name);
        LoadIcon(troot.Find("ico"), "Hero/HeroIcons/", skill_info.hero_icon);
        // Each yell starts its own two-second coroutine that hides the tip.
        StartCoroutine(DelayPlayBack(troot, skill_info.team_id));
    }

    IEnumerator DelayPlayBack(Transform trans, int camp_id) {
        yield return new WaitForSeconds(2.0f);
        SetActive(trans, false);
    }

    private void OnRoundChange(RoundChange round_info) {
        SetActive(Find("top/title"), true);
        SetLabel(Find("top/title/text"), TextData.GetText(203004, round_info.round.ToString()));
    }

    IEnumerator DelayShowFightIcon() {
        // The constant is scaled by 0.001, so a value of 1500 waits 1.5 seconds before the fight
        // icon shows.
        yield return new WaitForSeconds(ConstantData.GetValue(10608) * 0.001f);
        SetActive(Find("top/fight"), true);
    }

    public override void OnPointerClick(PointerEventData eventData,GameObject sender,object data) {
        string name = sender.name;
        switch (name)
        {
            case "btn_multiple":
                OnClickMultiple();
                break;
            case "btn_close":
                OnClickClose();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides both skill tips and stops playback on the fight display manager without calling the
    /// base close.
    /// </summary>
    public override void OnClickClose() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        SetActive(Find("hero/self_tip"), false);
        SetActive(Find("hero/enemy_tip"), false);
        FightingState.Instance.GetFightDisplayMgr().StopPlay();
    }

    private void OnClickMultiple() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if(m_multiple_list.Count <= 0) {
            for(int i = 0; i < Multiple_Levels; i++) {
                m_multiple_list.Add(ConstantData.GetValue(10622 + i));
            }
        }
        m_multiple_index++;
        // The index starts at 0 and is incremented first, so clicks pick entries 1, 2, 0, 1 and so
        // on: the first click uses the second constant.
        int _multiple = m_multiple_list[(m_multiple_index % Multiple_Levels)];
        SetLabel(Find("bottom/btn_multiple/Text"), TextData.GetText(203003, _multiple.ToString()));

        // Needs a child under icoItem named after each speed value, such as "2".
        Image _icon = Find("bottom/btn_multiple/icoItem/" + _multiple).GetComponent<Image>();
        LoadIcon(Find("bottom/btn_multiple/ico"), _icon.sprite);

        // Sets Unity's global time scale, which affects every time-scaled update, not just this
        // window.
        Time.timeScale = _multiple;
    }
}
