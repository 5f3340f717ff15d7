/*
 * Fills the header cell of the fight record. It sets both teams' HP bars, names and HP text, the
 * result badge, and the hero icons in each position slot. SetData drives every step from the row's
 * battle data. Icon prefabs are created under the slot transforms only on the first call, because
 * the scroller can reuse this cell view; later calls only show, hide and re-fill them. Troop 0
 * always fills the left side and the "mine" icon row, and troop 1 the right side and the "enemy"
 * row.
 */
using System;
using EZFun;
using zenrelin;
using SkyWarProto;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class FightRecordMainInfoCellView : FightRecordCellView
{
    private FightRecordData m_data;
    /// <summary>
    /// Set after the first icon creation so that a reused cell does not stack extra icons.
    /// </summary>
    private bool m_icon_gb_instantiateed = false;
    public FightRecordMainInfoCellView() : base()
    {

    }

    public override void SetData(FightRecordData data)
    {
        m_data = data;
        SetActive(transform, true);
        InitTeamInfo(Find("head/top_left"), 0);
        InitTeamInfo(Find("head/top_right"), 1);
        InitBattleResult();
        InitHeroIcons();
    }

    /// <summary>
    /// Uses team_uid to pick the left or right header, and fills it from end-of-battle troop data
    /// and from the first player of that troop.
    /// </summary>
    private void InitTeamInfo(Transform root, int team_uid)
    {
        Transform root2 = null;
        BatEndTroops bEndT = null;
        BatTroops data_info = null;
        BatPlayer data_player = null;
        if (team_uid == 0)
        {
            root2 = Find("head/top_left");
            bEndT = m_data.m_total_data.stbattleData.astBatEndTroops[0];
            data_info = m_data.m_total_data.stbattleData.asttroops[0];
            data_player = data_info.astplayers[0];
        }
        else
        {
            root2 = Find("head/top_right");
            bEndT = m_data.m_total_data.stbattleData.astBatEndTroops[1];
            data_info = m_data.m_total_data.stbattleData.asttroops[1];
            data_player = data_info.astplayers[0];
        }
        //血条
        HeroHpBar.SetHpBar(root2.Find("blood/blood_reduce"), (float)bEndT.ihp / (float)bEndT.ihpMax);
        SetLabel(root2.Find("name"), data_player.szname);
        SetLabel(root2.Find("guild"), string.Empty);
        SetLabel(root2.Find("hp"), (bEndT.ihp) + "/" + (bEndT.ihpMax));
        return;
    }

    /// <summary>
    /// The win camp uid indexes the troop list, and -1 shows a draw. Otherwise the badge shows
    /// Victory or Defeat, depending on whether that troop's first player is the local player. A
    /// value at or past the troop count only logs an error and leaves the badge as it was.
    /// </summary>
    private void InitBattleResult()
    {
        if (m_data.m_total_data.stbattleData.asttroops.Count > m_data.m_total_data.stbattleData.cwinCampUid)
        {
            if (m_data.m_total_data.stbattleData.cwinCampUid == -1)
            {
                UIUtility.ShowChild(Find("result/battle_result"), "Draw");
            }
            else if (m_data.m_total_data.stbattleData.asttroops[(int)m_data.m_total_data.stbattleData.cwinCampUid].astplayers[0].iuidRole == TCoreSystem<GameDataMgr>.Instance.UID)
            {
                UIUtility.ShowChild(Find("result/battle_result"), "Victory");
            }
            else
            {
                UIUtility.ShowChild(Find("result/battle_result"), "Defeat");
            }
        }
        else
        {
            Debug.LogError("BattleLog stbattleData.iwinCampUid = " + m_data.m_total_data.stbattleData.cwinCampUid);
        }
    }

    //预先实例化icon资源
    private void InstantiateAllIconGb()
    {
        // Creates one icon for each position up to HeroPosLimit, in both the mine row and the
        // enemy row.
        for (int i = 0; i < (int)BatHeroPosition.HeroPosLimit; i++)
        {
            InstantiateIconGb(Find("hero_icons/mine/pos_" + i));
        }
        for (int i = 0; i < (int)BatHeroPosition.HeroPosLimit; i++)
        {
            InstantiateIconGb(Find("hero_icons/enemy/pos_" + i));
        }
    }

    private void InstantiateIconGb(Transform trans)
    {
        GameObject tmp_go = null;
        tmp_go = GameUtils.InstantiateGameObject("UI/Item/hero/battle/fight_record_hero_icon.prefab", null);
        UIUtility.SetParent(trans, tmp_go.transform);
    }

    /// <summary>
    /// Slots past the length of the first player's hero list are hidden. Each shown slot gets the
    /// end-of-battle hero whose uid matches the list entry; when none matches, List.Find gives the
    /// default value to InitData.
    /// </summary>
    private void InitHeroIcons()
    {
        if (!m_icon_gb_instantiateed)
        {
            InstantiateAllIconGb();
            m_icon_gb_instantiateed = true;
        }
        BatTroops attack_troop = m_data.m_total_data.stbattleData.asttroops[0];
        BatTroops defense_troop = m_data.m_total_data.stbattleData.asttroops[1];
        HeroIconComponent tmp_iic = null;
        Transform trans = null;
        for (int i = 0; i < (int)BatHeroPosition.HeroPosLimit; i++)
        {
            trans = Find("hero_icons/mine/pos_" + i);
            if (i < attack_troop.astplayers[0].aibatHeroList.Count)
            {
                SetActive(trans, true);
                tmp_iic = trans.GetComponentInChildren<HeroIconComponent>();
                if (tmp_iic != null)
                {
                    var init_hero = m_data.m_total_data.stbattleData.astBatEndHeros.Find((match_hero) => { return match_hero.iuidBatHero == attack_troop.astplayers[0].aibatHeroList[i]; });
                    tmp_iic.InitData(init_hero);
                }
            }
            else
            {
                SetActive(trans, false);
            }
        }
        for (int i = 0; i < (int)BatHeroPosition.HeroPosLimit; i++)
        {
            trans = Find("hero_icons/enemy/pos_" + i);
            if (i < defense_troop.astplayers[0].aibatHeroList.Count)
            {
                SetActive(trans, true);
                tmp_iic = trans.GetComponentInChildren<HeroIconComponent>();
                if (tmp_iic != null)
                {
                    var init_hero = m_data.m_total_data.stbattleData.astBatEndHeros.Find((match_hero) => { return match_hero.iuidBatHero == defense_troop.astplayers[0].aibatHeroList[i]; });
                    tmp_iic.InitData(init_hero);
                }
            }
            else
            {
                SetActive(trans, false);
            }
        }
    }
}
