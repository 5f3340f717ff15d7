/*
 * Keeps a purchase count for each diamond entry and shows the charge windows. Opening the charge
 * window first fills the list from the ResDiamondList table with zero counts. It then requests the
 * charge history once, which overwrites the counts. A server push on message 0x324 updates a
 * single count, opens the result window and publishes ChargeSuccessEvent. Counts are only written
 * to entries that the table load has already created.
 */
using zenrelin;
using ProtoBuf;
using SkyWarProto;
using System;
using System.Collections.Generic;
using UnityEngine;

[RegisterSystem(typeof(ChargeSys))]
public class ChargeSys : TCoreSystem<ChargeSys>, IInitializeable
{
    /// <summary>
    /// Holds one Charge per diamond table row. WriteChargeCount only updates entries already in
    /// this list, so any id missing from the list is dropped.
    /// </summary>
    public List<Charge> m_charge_record_list = new List<Charge>();
    private bool m_has_inited;
    /// <summary>
    /// Becomes true only after a valid history response. After that, SendGetChargeRecord skips the
    /// network and runs the callback at once.
    /// </summary>
    private bool m_requested;

    public void Initialize()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(0x324, new MsgProcessCallback(this.NotifyChargeSuccess), NetConnectionType.GameServer);
    }

    private void InitAllChargeRecords()
    {
        // The flag stops the table from being added a second time, which would create duplicate
        // ids.
        if (!this.m_has_inited)
        {
            this.m_has_inited = true;
            Dictionary<object, IExtensible> table = TCoreSystem<TableLoader>.Instance.GetTable<ResDiamondList>();
            foreach (KeyValuePair<object, IExtensible> pair in table)
            {
                ResDiamond res = pair.Value as ResDiamond;
                // The count starts at zero until the history response or a charge push overwrites
                // it.
                Charge item = new Charge {
                    iid = res.ID,
                    inum = 0
                };
                this.m_charge_record_list.Add(item);
            }
        }
    }

    private void NotifyChargeSuccess(CSMsgResult result, CSMsg msg)
    {
        // If any part of the reply is missing, the push is dropped without updating a count or
        // opening a window.
        if (((result != CSMsgResult.kSucceed) || (msg == null)) || ((msg.stBody == null) || (msg.stBody.stChargeItemRsp == null)) || (msg.stBody.stChargeItemRsp.stItem == null))
        {
            return;
        }
        this.WriteChargeCount(msg.stBody.stChargeItemRsp.stItem.iid, msg.stBody.stChargeItemRsp.stItem.inum);
        TCoreSystem<UISys>.Instance.OpenWindow("chongzhi/charge_result_ui_window", UILayer.Forground, new object[] { msg.stBody.stChargeItemRsp.stItem, msg.stBody.stChargeItemRsp.stGood });
        TCoreSystem<EventSys>.Instance.Publish(GameEvents.Get<ChargeSuccessEvent>());
    }

    public override void Reset()
    {
        this.m_charge_record_list.Clear();
    }

    public void SendGetChargeRecord(Action callback = null)
    {
        if (this.m_requested)
        {
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            CSMsg request = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(0x321);
            TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(request, delegate (CSMsgResult result, CSMsg recv_msg) {
                // On failure or a missing list, m_requested stays false and the callback never
                // runs, so the window stays closed and the next call sends the request again.
                if ((result == CSMsgResult.kSucceed) && ((recv_msg.stBody.stChargeHistoryRsp != null) && ((recv_msg.stBody.stChargeHistoryRsp.stChargeHistories != null) && (recv_msg.stBody.stChargeHistoryRsp.stChargeHistories.astChargeList != null))))
                {
                    this.m_requested = true;
                    List<Charge> list = recv_msg.stBody.stChargeHistoryRsp.stChargeHistories.astChargeList;
                    for (int i = 0; i < list.Count; i++)
                    {
                        this.WriteChargeCount(list[i].iid, list[i].inum);
                    }
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }, this, NetConnectionType.GameServer);
        }
    }

    public void TryOpenChargeWindow()
    {
        // The list must be filled before the history arrives, or WriteChargeCount finds no entries
        // to update.
        this.InitAllChargeRecords();
        this.SendGetChargeRecord(delegate {
            TCoreSystem<UISys>.Instance.OpenWindow("chongzhi/charge_ui_window", true, UILayer.Dynamic, new object[0]);
        });
    }

    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(0x324, new MsgProcessCallback(this.NotifyChargeSuccess), NetConnectionType.GameServer);
    }

    private void WriteChargeCount(int id, int num)
    {
        // Uses a linear search on iid, so the first match wins. For example, id 3 with num 2 sets
        // inum to 2 on the entry whose iid is 3.
        Charge charge = this.m_charge_record_list.Find(delegate (Charge info) {
            return info.iid == id;
        });
        if (charge != null)
        {
            charge.inum = num;
        }
    }
}
