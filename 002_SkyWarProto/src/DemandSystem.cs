/*
 * Keeps the player's demand list and refreshes it from the server. InitWithData fills the manager
 * from a full list and schedules the next refresh. When that countdown ends, or the server sends
 * the GenerateDemandCompleted RPC, a new-list request goes out; its demands are added, the next
 * countdown is scheduled and a NewDemandCreatedEvent is published. Refusing or submitting a demand
 * removes it, returns it to the pool and triggers the same generation request. Initialize must run
 * first, since the manager it fetches is used throughout.
 */
using System;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

[RegisterSystem(typeof(DemandSystem))]
public class DemandSystem : TCoreSystem<DemandSystem>, IInitializeable
{
    /// <summary>
    /// This is the same manager instance DrivenDataSystem holds for the demand type, and this
    /// system adds and removes demands in it directly.
    /// </summary>
    DemandDataMgr m_demandMgr;

    /// <summary>
    /// Holds the last registered refresh timer. RefreshNextUpdateCountDown unregisters and clears
    /// it first, and leaves it null when the next time is 0 or already past.
    /// </summary>
    CountDown m_nextUpdateCountDown;

    public void Initialize()
    {
        m_demandMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<DemandDataMgr>((int)DataType.Data_Demand);


        TCoreSystem<RpcSystem>.Instance.RegisterRpcCall((int)RpcCallID.GenerateDemandCompleted, new SimpleRpcCall(TriggerGenerateNextDemandCompleted));
    }

    public void UnInitialize()
    {
        TCoreSystem<RpcSystem>.Instance.UnRegisterRpcCall((int)RpcCallID.GenerateDemandCompleted);
    }

    public Demand GetDemand(int id)
    {
        return m_demandMgr.Get(id);
    }

    public List<Demand> GetAllDemands()
    {
        List<Demand> list = m_demandMgr.GetList();

        Debug.Log("demand list count:" + list.Count);
        return list;
    }

    public void InitWithData(List<DemandUnit> demandsData, uint nextUpdateTime)
    {
        if (demandsData == null)
        {
            Debug.LogError("demands data is null");
            return;
        }

        // Clearing first makes this a full replacement. Cleared demands are not returned to the
        // pool or announced through onRemoveData.
        m_demandMgr.Clear();
        for (int i = 0; i < demandsData.Count; ++i)
        {
            DemandUnit unitData = demandsData[i];
            // Demands come from the manager's pool, keyed by hero uid. Add logs and skips any
            // repeated uid.
            Demand obj = m_demandMgr.Create(unitData.iUidHero);
            obj.InitWithData(unitData);
            m_demandMgr.Add(obj);
        }

        RefreshNextUpdateCountDown(nextUpdateTime);
    }

    void RefreshNextUpdateCountDown(uint nextUpdateTime)
    {
        if (m_nextUpdateCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_nextUpdateCountDown);
            m_nextUpdateCountDown = null;
        }


        // A value of 0 means the server has no refresh pending, so no timer is set.
        if (nextUpdateTime == 0)
            return;

        uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();

        if (currentTime < nextUpdateTime)
        {
            // Example: a current time of 1000 and a next time of 1060 give a countdown of 60.
            float leftTime = nextUpdateTime - currentTime;
            Debug.Log("Next Update Left Time:" + leftTime);
            
            m_nextUpdateCountDown = TCoreSystem<CountdownSys>.Instance.Register(leftTime, 1, null);
            m_nextUpdateCountDown.onComplete += OnComplete_NextUpdateCountDown;
        }
        else
        {
            // A time already reached requests new demands at once instead of waiting.
            TriggerGenerateNextDemandCompleted();
        }
    }

    public void TriggerGenerateNextDemandCompleted()
    {
        // The RPC and the submit paths reuse the countdown handler, which ignores its context
        // argument.
        OnComplete_NextUpdateCountDown(null);
    }

    void OnComplete_NextUpdateCountDown(object context)
    {
        RequestGenerateNewDemand(delegate(bool succ, string errmsg, List<Demand> newDemandList, uint nextUpdateTime)
        {
            // On failure nothing is added and no new timer is set.
            if (!succ || newDemandList == null)
            {
                return;
            }

            for (int i = 0; i < newDemandList.Count; ++i) {
                // Add fires OnAdd and onAddData for each demand; a uid already present is logged
                // and skipped.
                m_demandMgr.Add(newDemandList[i]);
            }

            RefreshNextUpdateCountDown(nextUpdateTime);

            // The event is published after the timer is rescheduled, carrying the same list that
            // was added.
            NewDemandCreatedEvent evt = GameEvents.Get<NewDemandCreatedEvent>();
            evt.Demands = newDemandList;
            TCoreSystem<EventSys>.Instance.Publish(evt);
        });
    }

    /// <summary>
    /// Builds pooled Demand objects from the response but does not add them to the manager; the
    /// callback decides what to do with them. On failure the callback gets null and a next time of
    /// 0.
    /// </summary>
    public void RequestGenerateNewDemand(Action<bool, string, List<Demand>, uint> cb)
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)SkyWarProto.CSMsgId.EN_MSGID_DEMAND_NEW_LIST_REQ);

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate(CSMsgResult result, CSMsg rsp)
        {
            if (result == CSMsgResult.SUCCESS)
            {
                CSDemandNewListRsp demandListRsp = rsp.stBody.stDemandNewListRsp;
                List<DemandUnit> demands = demandListRsp.astDemandList;
                List<Demand> demandList = new List<Demand>();
                for (int i = 0; i < demands.Count; ++i)
                {
                    DemandUnit unit = demands[i];
                    Demand d = m_demandMgr.Create(unit.iUidHero);
                    d.InitWithData(unit);
                    demandList.Add(d);
                }

                if (cb != null)
                {
                    cb(true, null, demandList, demandListRsp.uiNextUpdateTime);
                }
            }
            else
            {
                if(cb != null)
                {
                    cb(false, "error", null, 0);
                }
            }
        }, this);
    }

    // 请求放弃需求
    //  param demand : 需求
    //  param cb : 放弃需求结果回调
    public void RequestRefuseDemand(Demand demand, Action<bool, string> cb)
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgId.EN_MSGID_DEMAND_SUBMIT_REQ);
        CSDemandSubmitReq req = msg.stBody.stDemandSubmitReq;
        req.iUidHero = demand.Id;
        req.iSubmitType = (int)DemandSubmitType.Refuse;

        // The callback runs before the demand is removed and released to the pool. Because Remove
        // hands the object back to the pool, any reference kept past the callback points to an
        // object that may be reused.
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate(CSMsgResult result, CSMsg rsp)
        {
            if (result == CSMsgResult.SUCCESS)
            {
                if (cb != null)
                {
                    cb(true, null);
                }

                m_demandMgr.Remove(demand);
                // This asks the server for a new demand. The reply arrives later, so the check
                // below sees the timer state from before it.
                TriggerGenerateNextDemandCompleted();

                // If no countdown now, update the dekmand countdown
                if (m_nextUpdateCountDown == null)
                {
                    // The submit reply's next time schedules a timer only when none exists; an
                    // existing timer is kept.
                    CSDemandSubmitRsp submitRsp = rsp.stBody.stDemandSubmitRsp;
                    uint nextUpdateTime = submitRsp.uiNextUpdateTime;

                    RefreshNextUpdateCountDown(nextUpdateTime);
                }
            }
            else
            {
                if (cb != null)
                {
                    cb(false, "error");
                }
            }
        }, this);
    }

    // 请求提交需求
    //  param demand : 需求
    //  param cb : 提交需求结果回调
    public void RequestSubmitDemand(Demand demand, Action<bool, string, List<Goods>> cb)
    {
        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg((int)CSMsgId.EN_MSGID_DEMAND_SUBMIT_REQ);
        CSDemandSubmitReq req = msg.stBody.stDemandSubmitReq;
        req.iUidHero = demand.Id;
        req.iSubmitType = (int)DemandSubmitType.Submit;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate(CSMsgResult result, CSMsg rsp)
        {
            if (result == CSMsgResult.SUCCESS)
            {
                // The response's packet lists the goods obtained, and each one is converted to a
                // client Goods for the callback.
                BackPacketMgr backPacket = rsp.stBody.stDemandSubmitRsp.stDemandList;
                List<GoodInfo> goodList = backPacket.astObjGoodList;
                List<Goods> obtainedGoodsList = new List<Goods>();

                for (int i = 0; i < goodList.Count; ++i) {
                    GoodInfo good = goodList[i];
                    Goods goodsObj = SkyWarProto.GoodInfo_Ext.GetGoods(good);
                    obtainedGoodsList.Add(goodsObj);
                }
                
                if (cb != null)
                {
                    cb(true, null, obtainedGoodsList);
                }

                // Same order as refusing: callback, remove and release, regeneration request, then
                // the timer fallback.
                m_demandMgr.Remove(demand);
                TriggerGenerateNextDemandCompleted();

                // If no countdown now, update the dekmand countdown
                if (m_nextUpdateCountDown == null)
                {
                    CSDemandSubmitRsp submitRsp = rsp.stBody.stDemandSubmitRsp;
                    uint nextUpdateTime = submitRsp.uiNextUpdateTime;

                    RefreshNextUpdateCountDown(nextUpdateTime);
                }
            }
            else
            {
                if (cb != null)
                {
                    cb(false, "error", null);
                }
            }
        }, this);
    }
}
