/*
 * The client side of auction trading. Each Request method builds a CSMsg through NetworkSys, sends
 * it on the game-server connection, and handles the reply in a callback that turns server records
 * into TradeInfo objects and updates this system's shared fields. MySellCapactiy and ExpandCost
 * come from the role-listing and expand replies. MySellInfoList is replaced by RequestMyTradeItems
 * and then changed in place when items are listed or delisted. m_curAuctionItemIndex carries the
 * browse query from one RequestTradeItems reply into the next call. RequestTradeOff expects
 * MySellInfoList to be filled already and to be given a TradeInfo taken from that list.
 */
using SkyWarProto;
using UnityEngine;
using System;
using System.Collections.Generic;
using zenrelin;

[RegisterSystemAttribute(typeof(TradeSys))]
public class TradeSys : TCoreSystem<TradeSys>
{
    private Dictionary<EquipMajorType, int> m_tradeInfos = new Dictionary<EquipMajorType, int>();
    /// <summary>
    /// 我的挂卖条数
    /// </summary>
    public int MySellCapactiy;

    /// <summary>
    /// The player's own listings. This stays null until RequestMyTradeItems succeeds;
    /// RequestTradeOn adds to it and RequestTradeOff removes from it.
    /// </summary>
    public List<TradeInfo> MySellInfoList;

    /// <summary>
    /// The browse query cursor. When it is non-null, RequestTradeItems sends it unchanged and
    /// ignores majorType; each reply overwrites it with the index the server returns.
    /// </summary>
    private SkyWarProto.AuctionItemsIndex m_curAuctionItemIndex;

	/// <summary>
	/// The cost to expand the listing queue, refreshed from the role-listing and expand replies.
	/// </summary>
	public int ExpandCost;

    /// <summary>
    /// Calling this with no argument clears the cursor, so the next RequestTradeItems builds a
    /// fresh default query for the given major type.
    /// </summary>
    public void SetAuctionItemIndex(SkyWarProto.AuctionItemsIndex index = null)
    {
        m_curAuctionItemIndex = index;
    }


    public void RequestTradeItems(int majorType, Action<bool, string, List<TradeInfo>> callback)
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionItemsReq);
        var req = reqMsg.stBody.stAuctionItemsReq;

        // A stored cursor takes priority; the default query is built only when none is held.
        if (m_curAuctionItemIndex != null)
        {
            req.stIndex = m_curAuctionItemIndex;
        }
        else
        {
            // The level filter is the role's level plus a configured offset. The offset starts at
            // 0 and the quality field is set to 10.
            req.stIndex.iLevel = RoleSys.Instance.RoleLevel + ConstantData.GetValue(10512);
            req.stIndex.iMajorType = majorType;
            req.stIndex.iOffset = 0;
            req.stIndex.iQuality = 10;
        }

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionItemsRsp;
            // The returned index is kept so the following request continues from where the server
            // left off.
            m_curAuctionItemIndex = rspBody.stIndex;
            var itemList = rspBody.astAuctionItems;
            List<TradeInfo> tradeInfo = new List<TradeInfo>();
            // Each server item becomes a TradeInfo that holds the price and the equipment looked
            // up by config id. Index and RawData are left unset, unlike the player's own listings.
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = itemList[i];
                TradeInfo trade = new TradeInfo();
                trade.Price = item.iPrice;
                Goods goods = new Goods();
                UserEquipment equip = new UserEquipment();
                equip.Count = item.iCount;
                equip.Equip =
                    TableLoader.Instance.GetEntry<ResEquipmentList>(item.stItemKey.iEquipCfgID) as
                        ResEquipment;
                goods.Count = equip.Count;
                goods.Equip = equip;
                trade.GoodsInfo = goods;

                tradeInfo.Add(trade);
            }

            Debug.Log("receive trade item:" + tradeInfo.Count);

            if (callback != null)
            {
                // The callback always receives true together with the built list, which may be
                // empty.
                callback(true, null, tradeInfo);
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Sends the buy-item message with a count of 0, keyed by the equipment's config id. The
    /// reply's item total supplies the price and count returned as a TradeInfo.
    /// </summary>
    public void RequestTradeInfoForEquip(UserEquipment userEquip, Action<bool, string, TradeInfo> callback)
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionBuyItemReq);
        var req = reqMsg.stBody.stAuctionBuyItemReq;
        SkyWarProto.AuctionItemTotal item = new SkyWarProto.AuctionItemTotal();
        item.iCount = 0;
        SkyWarProto.AuctionItemTotalKey key = new SkyWarProto.AuctionItemTotalKey();
        key.iEquipCfgID = userEquip.Equip.ID;
        item.stItemKey = key;
        req.stAuctionItem = item;

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionBuyItemRsp;
            if (rspBody.iStatus == 0)
            {
                var item2 = rspBody.stAuctionItemTotal;

                TradeInfo trade = new TradeInfo();
                trade.Price = item2.iPrice;
                Goods goods = new Goods();
                UserEquipment equip = new UserEquipment();
                equip.Count = item2.iCount;
                equip.Equip =
                    TableLoader.Instance.GetEntry<ResEquipmentList>(item2.stItemKey.iEquipCfgID) as
                        ResEquipment;
                goods.Count = equip.Count;
                goods.Equip = equip;
                trade.GoodsInfo = goods;

                // The callback is invoked without a null check, so this method requires a non-null
                // callback.
                callback(true, null, trade);
            }
            else
            {
                callback(false, "error while get price", null);
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestMyTradeItems(Action<bool, string> callback)
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionRoleItemsReq);
        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionRoleItemsRsp;
            // Capacity and expand cost are overwritten before the status check, so they update
            // even when the reply reports an error.
            this.MySellCapactiy = rspBody.iCapacity;
			this.ExpandCost = rspBody.stExpandCost.iCount;
            bool isSuccess = rspBody.iStatus == 0;
            if (!isSuccess)
            {
                if (callback != null)
                {
                    callback(isSuccess, "request my trade error");
                }
            }
            else
            {
                // On success the whole list is rebuilt rather than merged. Each entry keeps its
                // server record in RawData so RequestTradeOff can send it back.
                var itemList = rspBody.stRoleItems.astAuctionList;
                List<TradeInfo> tradeInfo = new List<TradeInfo>();
                for (int i = 0; i < itemList.Count; i++)
                {
                    var item = itemList[i];
                    TradeInfo trade = new TradeInfo();
                    trade.Price = item.iPrice;
                    trade.Index = item.iIndex;
                    trade.GoodsInfo = item.stGood.GetGoods();
                    trade.RawData = item;

                    tradeInfo.Add(trade);
                }

                this.MySellInfoList = tradeInfo;

                if (callback != null)
                {
                    callback(isSuccess, null);
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// 上架
    /// </summary>
    /// <param name="userEquip"></param>
    /// <param name="price"></param>
    /// <param name="callback"></param>
	public void RequestTradeOn(UserEquipment userEquip, int count ,int price, Action<bool, string, SkyWarProto.AuctionInfo> callback)
    {
        var reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionRoleOnReq);
        var req = reqMsg.stBody.stAuctionRoleOnReq;
        SkyWarProto.AuctionInfo auctionItem = new SkyWarProto.AuctionInfo();
        SkyWarProto.GoodInfo goodInfo = new SkyWarProto.GoodInfo();
        // The listing names the specific owned item by UID as well as its config id, with the
        // quantity and unit price chosen by the caller.
        goodInfo.iUidGood = userEquip.UID;
        goodInfo.iCfgID = userEquip.Equip.ID;
        goodInfo.iCount = count;
        auctionItem.stGood = goodInfo;
        auctionItem.iPrice = price;
        req.stAuctionItem = auctionItem;

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result,rspMsg) => 
        {
            var rspBody = rspMsg.stBody.stAuctionRoleOnRsp;
            if (rspBody.iStatus == 0)
            {
                // The new listing is recorded locally only when a callback is supplied and
                // MySellInfoList has already been loaded; otherwise the local list stays as it was
                // until the next RequestMyTradeItems.
                if (callback != null)
                {
                    var returnInfo = rspBody.stAuctionItem;
                    TradeInfo trade = new TradeInfo();
                    trade.Price = returnInfo.iPrice;
                    trade.Index = returnInfo.iIndex;
                    trade.GoodsInfo = returnInfo.stGood.GetGoods();
                    trade.RawData = returnInfo;

                    if (MySellInfoList != null)
                    {
                        MySellInfoList.Add(trade);
                    }

                    callback(true, null, returnInfo);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(false, "error when on an equip", null);
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestTradeOff(TradeInfo tradeInfo, Action<bool, string> callback)
    {
        var reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionRoleOffReq);
        var req = reqMsg.stBody.stAuctionRoleOffReq;
        // The server record kept from the listing is sent back as-is to identify which listing to
        // withdraw.
        req.stAuctionItem = tradeInfo.RawData;

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionRoleOffRsp;
            if (rspBody.iStatus == 0)
            {
                // List.Remove matches TradeInfo by reference, because TradeInfo does not override
                // equality, so only an instance held in MySellInfoList is removed.
                MySellInfoList.Remove(tradeInfo);

                if (callback != null)
                {
                    callback(true, null);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(false, "error when on en equip");
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestExpandTradeQueue(Action<bool, string> callback)
    {
        var reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionRoleExpandReq);
        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionRoleExpandRsp;
            if (rspBody.iStatus == 0)
            {
                // The new capacity and cost are stored only when a callback is supplied; without
                // one, a successful expansion leaves both fields stale.
                if (callback != null)
                {
                    this.MySellCapactiy = rspBody.iCapacity;
					this.ExpandCost = rspBody.stExpandCost.iCount;
                    callback(true, null);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(false, "error when on en equip");
                }
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestBuyTradeItem(TradeInfo trade, int count, 
        Action<bool, string> callback)
    {
        SkyWarProto.CSMsg reqMsg = NetworkSys.Instance.BuildCSMsg((uint)SkyWarProto.eTypeID.eType_CSAuctionBuyItemReq);
        var req = reqMsg.stBody.stAuctionBuyItemReq;
        // The buy is keyed by equipment config id and carries the quoted unit price and the
        // requested count. No local list is updated on success.
        SkyWarProto.AuctionItemTotal item = new SkyWarProto.AuctionItemTotal();
        item.iPrice = trade.Price;
        item.iCount = count;
        SkyWarProto.AuctionItemTotalKey key = new SkyWarProto.AuctionItemTotalKey();
        key.iEquipCfgID = trade.GoodsInfo.Equip.Equip.ID;
        item.stItemKey = key;
        req.stAuctionItem = item;

        NetworkSys.Instance.SendCSMsgWithCallback(reqMsg, (result, rspMsg) =>
        {
            var rspBody = rspMsg.stBody.stAuctionBuyItemRsp;
            if (rspBody.iStatus == 0)
            {
                if (callback != null)
                {
                    callback(true, null);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(false, "error when on en equip");
                }
            }
        }, this, NetConnectionType.GameServer);
    }
}
