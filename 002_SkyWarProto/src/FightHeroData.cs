/*
 * Per-hero battle display data: standing and hit positions plus the server snapshot, with HP
 * getters that return 0 when there is no snapshot. The two static middle points are set per scene
 * by FightDisplayMgr.InitMiddlePos and shared by all heroes.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

public class FightHeroData
{
    public static Vector3 m_self_mid = Vector3.zero;
    public static Vector3 m_enemy_mid = Vector3.zero;
    public BatHeroSnapshoot m_net_data;
    public Vector3 m_self_pos = Vector3.zero;
    public Vector3 m_hit_pos = Vector3.zero;


    public FightHeroData(Vector3 self_pos, Vector3 hit_pos, BatHeroSnapshoot net_data)
    {
        m_self_pos = self_pos;
        m_hit_pos = hit_pos;
        m_net_data = net_data;
    }
    
    public int GetMaxHp()
    {
        if (m_net_data != null)
        {
            return m_net_data.iMaxHP;
        }
        else
        {
            return 0;
        }
    }

    public int GetCurHp()
    {
        if (m_net_data != null)
        {
            return m_net_data.iCurHP;
        }
        else
        {
            return 0;
        }
    }

    public int GetMaxRecovHp()
    {
        if (m_net_data != null)
        {
            return m_net_data.iMaxRecoverHp;
        }
        else
        {
            return 0;
        }
    }

    // 战斗中血量的变化会在HeroHpProccessFightEvent中更新，在这里也更新一下（例如英雄死后，该数值要为0，以免影响后面的构造。目前暂时不用判断雇佣兵）
    public void UpdateCurHP(int value)
    {
        if (m_net_data != null)
        {
            // Writes into the snapshot object itself, so anything holding the same
            // BatHeroSnapshoot sees the new HP.
            m_net_data.iCurHP = value;
        }
        
    }
}
