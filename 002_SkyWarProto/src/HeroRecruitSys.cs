/*
 * Keeps the client's copy of the recruit state for each recruit type and exchanges it with the
 * game server. SafeOpenRecruitWindow requests the state, and InitHeroRecruitSys stores each
 * received entry in m_data, replacing any earlier entry of the same type. The query methods read
 * m_data to choose the current diamond recruit mode, compute the free-draw cooldown and build
 * countdown text. SendRecruit sends a recruit request; on a valid response it adjusts the cached
 * counters through OnRecruitSuc and opens the result window. Queries made before the info response
 * has been stored log an error and return a neutral value.
 */
using System;
using System.Collections.Generic;

[RegisterSystem(typeof(HeroRecruitSys))]
public class HeroRecruitSys : TCoreSystem< HeroRecruitSys >, IInitializeable
{
    public enum RecruitType
    {
        none,           //无
        
        GoldRecruit,    //金币招募
        DiamondRecruit, //钻石单抽
        DiamondHalf,    //钻石招募(增值)
        DiamondFree,    //钻石免费
    }

    /// <summary>
    /// One entry per recruit type; the values are the objects from the server response, and
    /// OnRecruitSuc edits them in place.
    /// </summary>
    private Dictionary<RecruitType, SkyWarProto.RecruitInfo> m_data = new Dictionary<RecruitType, SkyWarProto.RecruitInfo>();

    public void Initialize()
    {
    }

    public void UnInitialize()
    {
        Reset();
    }

    public override void Reset()
    {
    }

    //安全打开英雄招募界面(检查数据的正确性)
    public void SafeOpenRecruitWindow(Action call_back)
    {
        SkyWarProto.CSMsg msg = NetworkSys.Instance.BuildCSMsg((uint)CSMsgCmd.CS_HERO_RECRUIT_INFO_REQ);
        NetworkSys.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, SkyWarProto.CSMsg recv_msg)
        {
            // The caller's callback runs even when parsing rejects the response, so the caller
            // cannot tell whether m_data was refreshed.
            this.InitHeroRecruitSys(result, recv_msg);
            if (call_back != null)
            {
                call_back();
            }
        }, this, NetConnectionType.GameServer);
    }

    //安全打开英雄列表展示界面(检查数据的正确性)
    public void SafeOpenRecruitListWindow(RecruitType type, Action<SkyWarProto.CSHeroRecruitListRsp> call_back)
    {
        SkyWarProto.CSMsg msg = NetworkSys.Instance.BuildCSMsg((uint)CSMsgCmd.CS_HERO_RECRUIT_LIST_REQ);

        msg.stBody.stHeroRecruitListReq.iType = (int)type;

        NetworkSys.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, SkyWarProto.CSMsg recv_msg)
        {
            // The callback fires only when the response carries a non-empty hero list. Otherwise
            // only an error is logged and the caller is not called back.
            if (recv_msg != null && recv_msg.stBody != null && recv_msg.stBody.stHeroRecruitListRsp != null
                && recv_msg.stBody.stHeroRecruitListRsp.aiHeroRecuritList != null && recv_msg.stBody.stHeroRecruitListRsp.aiHeroRecuritList.Count > 0)
            {
                if (call_back != null)
                {
                    call_back(recv_msg.stBody.stHeroRecruitListRsp);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("CS_HERO_RECRUIT_LIST_REQ get wrong data!!!");
            }
        }, this, NetConnectionType.GameServer);
    }
    
    //解析英雄招募数据
    public void InitHeroRecruitSys(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        if (result != CSMsgResult.ECR_OK || msg == null || msg.stBody == null || msg.stBody.stHeroRecruitInfoRsp == null
                || msg.stBody.stHeroRecruitInfoRsp.astHeroRecruitInfo == null)
        {
            UnityEngine.Debug.LogError("CS_HERO_RECRUIT_INFO_RSP get null data");
            return;
        }

        // Each entry's iType is cast straight to RecruitType, so every entry is stored under that
        // cast key, even a value outside the enum.
        for (int i = 0; i < msg.stBody.stHeroRecruitInfoRsp.astHeroRecruitInfo.Count; i++)
        {
            UpdateRecruitInfo((RecruitType)msg.stBody.stHeroRecruitInfoRsp.astHeroRecruitInfo[i].iType, msg.stBody.stHeroRecruitInfoRsp.astHeroRecruitInfo[i]);
        }
    }

    //更新英雄招募数据
    private void UpdateRecruitInfo(RecruitType type, SkyWarProto.RecruitInfo info)
    {
        // Overwrites rather than adds, so a later info response for the same type replaces the
        // cached entry instead of throwing on a duplicate key.
        if (m_data.ContainsKey(type))
        {
            m_data[type] = info;
        }
        else
        {
            m_data.Add(type, info);
        }
    }

    //获取指定招募类型数据
    public SkyWarProto.RecruitInfo GetRecruitInfo(RecruitType type)
    {
        if (m_data.ContainsKey(type))
        {
            return m_data[type];
        }

        // Null means no info for this type has been received yet.
        return null;
    }

    //获取钻石当前抽取类型
    public RecruitType GetCurDiamondRecruitType()
    {
        // All three diamond entries must be present; otherwise the result is none.
        if (!m_data.ContainsKey(RecruitType.DiamondFree)
                || !m_data.ContainsKey(RecruitType.DiamondHalf)
                || !m_data.ContainsKey(RecruitType.DiamondRecruit))
        {
            UnityEngine.Debug.LogError("Recruit data is wrong!!!");
            return RecruitType.none;
        }

        uint cur_time = TimerSys.Instance.GetCurrentDateTime();

        // Priority order is: a free draw whose cooldown has passed, then a remaining discounted
        // draw, else the paid single draw. For example, with the next free time 1000 and now 1200,
        // the result is DiamondFree even when discounted draws remain.
        if (m_data[RecruitType.DiamondFree].uiNextRecruitTime <= cur_time)
        {
            return RecruitType.DiamondFree;
        }
        else if (m_data[RecruitType.DiamondHalf].iRecruitTimes > 0)
        {
            return RecruitType.DiamondHalf;
        }
        else
        {
            return RecruitType.DiamondRecruit;
        }
    }

    //获取钻石免费剩余冷却时间
    public int GetDiamondFreeLeftTime()
    {
        if (!m_data.ContainsKey(RecruitType.DiamondFree))
        {
            UnityEngine.Debug.LogError("Recruit data is wrong!!!");
            return 0;
        }

        uint cur_time = TimerSys.Instance.GetCurrentDateTime();

        // Only a future next-free time gives a positive count: next 5000 and now 4400 give 600. A
        // past or current time gives 0, which also keeps the unsigned subtraction from
        // underflowing.
        if (m_data[RecruitType.DiamondFree].uiNextRecruitTime > cur_time)
        {
            return (int)(m_data[RecruitType.DiamondFree].uiNextRecruitTime - cur_time);
        }

        return 0;
    }

    //获取钻石倒计时文字
    public string GetDiamondCountDownStr()
    {
        int left_time = GetDiamondFreeLeftTime();

        // A left time of zero, including when data is missing, yields an empty string rather than
        // a countdown.
        if (left_time > 0)
        {
            return TextData.GetText(201606, GameUtils.FormatLeftTimeStr(left_time, 2));                                                                //! 下次免费招募时间:{ 0 }
        }
        else
        {
            return string.Empty;
        }
    }

    //获取金币倒计时文字
    public string GetGoldCountDownStr()
    {
        if (!m_data.ContainsKey(RecruitType.GoldRecruit))
        {
            UnityEngine.Debug.LogError("Recruit data is wrong!!!");
            return string.Empty;
        }

        // Fills the text with the gold entry's remaining count and its total count.
        return TextData.GetText(201605, m_data[RecruitType.GoldRecruit].iRecruitTimes.ToString(), m_data[RecruitType.GoldRecruit].iTotalRecruitTimes.ToString());      //! 剩余次数:{ 0 }/{ 1 }
    }

    //检查金币招募是否可用
    private bool CheckGoldRecruitAvailable()
    {
        if (!m_data.ContainsKey(RecruitType.GoldRecruit))
        {
            UnityEngine.Debug.LogError("Recruit data is wrong!!!");
            return false;
        }

        return (m_data[RecruitType.GoldRecruit].iRecruitTimes > 0);
    }

    //招募成功后的回调函数
    private void OnRecruitSuc(RecruitType type)
    {
        // Uses the indexer, which throws KeyNotFoundException if the type was never stored.
        // DiamondRecruit and none change nothing locally.
        if (type == RecruitType.DiamondHalf || type == RecruitType.GoldRecruit)
        {
            m_data[type].iRecruitTimes--;
        }
        else if (type == RecruitType.DiamondFree)
        {
            // The cooldown restarts from the local clock: the configured constant times 3600 is
            // added to now, so a constant of 24 gives now + 86400.
            m_data[type].uiNextRecruitTime = (uint)((long)TimerSys.Instance.GetCurrentDateTime() + ConstantData.GetValue(10301)*3600);
        }
    }

    //向server发消息,请求招募英雄
    public void SendRecruit(RecruitType type, Action call_back)
    {
        // Only gold recruits are checked locally before sending; other types are left to the
        // server.
        if (type == RecruitType.GoldRecruit && !CheckGoldRecruitAvailable())
        {
            UISys.Instance.ShowTip(TextData.GetText(201610));                                                                                        //! 招募次数不足!
            return;
        }

        SkyWarProto.CSMsg msg = NetworkSys.Instance.BuildCSMsg((uint)CSMsgCmd.CS_HERO_RECRUIT_REQ);

        msg.stBody.stHeroRecruitReq.iType = (int)type;
        NetworkSys.Instance.SendCSMsgWithCallback(msg, delegate (CSMsgResult result, SkyWarProto.CSMsg recv_msg)
        {
            if (result != CSMsgResult.ECR_OK || recv_msg == null || recv_msg.stBody == null || recv_msg.stBody.stHeroRecruitRsp == null)
            {
                UnityEngine.Debug.LogError("CS_HERO_RECRUIT_RSP get null data");
                return;
            }
            UnityEngine.Debug.Log("CS_HERO_RECRUIT_REQ success");
            // The local counters change only on a successful response.
            OnRecruitSuc(type);
			// Passes the server's recruit response to the result window as its data.
			UISys.Instance.OpenWindow("hero/hero_recruited_window", UILayer.Dynamic, recv_msg.stBody.stHeroRecruitRsp);
            if (call_back != null)
            {
                call_back();
            }
        }, this, NetConnectionType.GameServer);
    }
}
