// Stand-in for the game server (not the server): the trade job. The market holds offers of every
// role's stalls and, so that there is something to buy, of a trader (seller 0) who offers each
// equipment of the table three times at its base price. Items (701) lists the cheapest offer per
// equipment of a major type; buy (703) moves the equipment to the buyer and the gold to the seller
// (count 0 only asks the price); role items (705), on (707), off (709) and expand (711) keep the
// role's stalls; role info (713) tells the free stalls. A refusal answers iStatus 1.
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private class Offer
    {
        public RoleState Seller;
        public AuctionInfo Info;
    }

    private const int GoldItem = (int)Goods.ResourceType.Coin, StallsAtStart = 2, StallExpandDiamonds = 50, PageSize = 10;
    private static List<Offer> s_market;

    private static List<Offer> Market
    {
        get
        {
            if (s_market == null)
            {
                s_market = new List<Offer>();
                foreach (ResEquipment e in (System.Collections.IEnumerable)TableLoader.Instance.GetTableList<ResEquipmentList>())
                {
                    s_market.Add(new Offer { Info = new AuctionInfo { stGood = new GoodInfo { iUidGood = e.ID, iCfgID = e.ID, iCount = 3 }, iPrice = e.basePrice } });
                }
            }
            return s_market;
        }
    }

    [MsgHandler((int)eTypeID.eType_CSAuctionItemsReq)]
    private void OnAuctionItems(ClientSession session, CSMsg req)
    {
        AuctionItemsIndex index = req.stBody.stAuctionItemsReq.stIndex;
        CSMsg rsp = NewReply(req);
        CSAuctionItemsRsp body = rsp.stBody.stAuctionItemsRsp;
        List<AuctionItemTotal> all = new List<AuctionItemTotal>();
        foreach (Offer offer in Market)
        {
            ResEquipment e = TableLoader.Instance.GetEntry<ResEquipmentList>(offer.Info.stGood.iCfgID) as ResEquipment;
            if (offer.Seller != session.Role && e.majortype == index.iMajorType && e.level <= index.iLevel)
            {
                AuctionItemTotal total = all.Find(t => t.stItemKey.iEquipCfgID == e.ID);
                if (total == null)
                {
                    all.Add(Total(e.ID, session.Role));
                }
            }
        }
        body.astAuctionItems = all.GetRange(System.Math.Min(index.iOffset, all.Count), System.Math.Min(PageSize, System.Math.Max(0, all.Count - index.iOffset)));
        body.iAuctionItemsRef = body.astAuctionItems.Count;
        body.stIndex = index;
        index.iOffset += body.astAuctionItems.Count;
        Log("auction items of major type " + index.iMajorType + ": " + body.iAuctionItemsRef);
        session.Send(rsp);
    }

    /// <summary>The count on sale of an equipment (not counting the asking role's stalls) and its lowest price.</summary>
    private static AuctionItemTotal Total(int cfgID, RoleState asker)
    {
        AuctionItemTotal total = new AuctionItemTotal { stItemKey = new AuctionItemTotalKey { iEquipCfgID = cfgID } };
        foreach (Offer offer in Market)
        {
            if (offer.Seller != asker && offer.Info.stGood.iCfgID == cfgID)
            {
                total.iPrice = total.iCount == 0 ? offer.Info.iPrice : System.Math.Min(total.iPrice, offer.Info.iPrice);
                total.iCount += offer.Info.stGood.iCount;
            }
        }
        return total;
    }

    [MsgHandler((int)eTypeID.eType_CSAuctionBuyItemReq)]
    private void OnAuctionBuy(ClientSession session, CSMsg req)
    {
        AuctionItemTotal want = req.stBody.stAuctionBuyItemReq.stAuctionItem;
        RoleState role = session.Role;
        int cfgID = want.stItemKey.iEquipCfgID;
        CSMsg rsp = NewReply(req);
        CSAuctionBuyItemRsp body = rsp.stBody.stAuctionBuyItemRsp;
        Offer cheapest = null;
        foreach (Offer offer in Market)
        {
            if (offer.Seller != role && offer.Info.stGood.iCfgID == cfgID && (cheapest == null || offer.Info.iPrice < cheapest.Info.iPrice))
            {
                cheapest = offer;
            }
        }
        if (want.iCount == 0)
        {
            body.stAuctionItemTotal = Total(cfgID, role);
            body.iStatus = cheapest == null ? 1 : 0;
        }
        else if (cheapest == null || cheapest.Info.iPrice > want.iPrice || ItemCount(role, GoldItem) < cheapest.Info.iPrice)
        {
            body.iStatus = 1;
            Log("buy " + cfgID + ": refused (" + (cheapest == null ? "none on sale" : "price " + cheapest.Info.iPrice + ", gold " + ItemCount(role, GoldItem)) + ")");
        }
        else
        {
            int price = cheapest.Info.iPrice;
            AddGood(session, role, GoldItem, -price);
            AddGood(session, role, cfgID, 1);
            if (cheapest.Seller != null)
            {
                cheapest.Seller.Money[0] += price;
                GoodInfo sold = cheapest.Seller.Goods.Find(g => g.iCfgID == cfgID);
                sold.iCount--;
                sold.iRefCount--;
            }
            if (--cheapest.Info.stGood.iCount == 0)
            {
                Market.Remove(cheapest);
                if (cheapest.Seller != null)
                {
                    cheapest.Seller.Stalls.Remove(cheapest.Info);
                }
            }
            body.stAuctionItem = cheapest.Info;
            Log("bought " + cfgID + " for " + price + ": gold " + ItemCount(role, GoldItem) + ", " + ItemCount(role, cfgID) + " in the bag");
        }
        session.Send(rsp);
    }

    [MsgHandler((int)eTypeID.eType_CSAuctionRoleItemsReq)]
    private void OnAuctionRoleItems(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        CSAuctionRoleItemsRsp body = rsp.stBody.stAuctionRoleItemsRsp;
        body.iCapacity = StallsAtStart + session.Role.BoughtStalls;
        body.stExpandCost = new GoodInfo { iUidGood = DiamondItem, iCfgID = DiamondItem, iCount = StallExpandDiamonds };
        body.stRoleItems.astAuctionList = session.Role.Stalls;
        session.Send(rsp);
    }

    /// <summary>Puts equipment of the bag on sale at a price within its table range (minPrice to maxPrice, as the sell window keeps it), in a free stall.</summary>
    [MsgHandler((int)eTypeID.eType_CSAuctionRoleOnReq)]
    private void OnAuctionRoleOn(ClientSession session, CSMsg req)
    {
        AuctionInfo info = req.stBody.stAuctionRoleOnReq.stAuctionItem;
        RoleState role = session.Role;
        ResEquipment e = TableLoader.Instance.GetEntry<ResEquipmentList>(info.stGood.iCfgID) as ResEquipment;
        CSMsg rsp = NewReply(req);
        CSAuctionRoleOnRsp body = rsp.stBody.stAuctionRoleOnRsp;
        if (e == null || info.stGood.iCount <= 0 || ItemCount(role, e.ID) < info.stGood.iCount || info.iPrice < e.minPrice || info.iPrice > e.maxPrice
            || role.Stalls.Count >= StallsAtStart + role.BoughtStalls)
        {
            body.iStatus = 1;
            Log("on sale " + info.stGood.iCfgID + " x" + info.stGood.iCount + " at " + info.iPrice + ": refused");
        }
        else
        {
            info.iIndex = role.Stalls.Count == 0 ? 0 : role.Stalls[role.Stalls.Count - 1].iIndex + 1;
            role.Stalls.Add(info);
            Market.Add(new Offer { Seller = role, Info = info });
            role.Goods.Find(g => g.iCfgID == e.ID).iRefCount += info.stGood.iCount;
            AddGood(session, role, e.ID, 0);
            body.stAuctionItem = info;
            Log("on sale " + e.name + " x" + info.stGood.iCount + " at " + info.iPrice + " in stall " + info.iIndex);
        }
        session.Send(rsp);
    }

    [MsgHandler((int)eTypeID.eType_CSAuctionRoleOffReq)]
    private void OnAuctionRoleOff(ClientSession session, CSMsg req)
    {
        int index = req.stBody.stAuctionRoleOffReq.stAuctionItem.iIndex;
        RoleState role = session.Role;
        AuctionInfo info = role.Stalls.Find(s => s.iIndex == index);
        CSMsg rsp = NewReply(req);
        rsp.stBody.stAuctionRoleOffRsp.iStatus = info == null ? 1 : 0;
        if (info != null)
        {
            role.Stalls.Remove(info);
            Market.RemoveAll(o => o.Info == info);
            role.Goods.Find(g => g.iCfgID == info.stGood.iCfgID).iRefCount -= info.stGood.iCount;
            AddGood(session, role, info.stGood.iCfgID, 0);
            rsp.stBody.stAuctionRoleOffRsp.stAuctionItem = info;
            Log("off sale " + info.stGood.iCfgID + " from stall " + index);
        }
        session.Send(rsp);
    }

    [MsgHandler((int)eTypeID.eType_CSAuctionRoleExpandReq)]
    private void OnAuctionRoleExpand(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSMsg rsp = NewReply(req);
        CSAuctionRoleExpandRsp body = rsp.stBody.stAuctionRoleExpandRsp;
        if (ItemCount(role, DiamondItem) < StallExpandDiamonds || StallsAtStart + role.BoughtStalls >= ConstantData.GetValue(10504))
        {
            body.iStatus = 1;
        }
        else
        {
            AddGood(session, role, DiamondItem, -StallExpandDiamonds);
            role.BoughtStalls++;
        }
        body.iCapacity = StallsAtStart + role.BoughtStalls;
        body.stExpandCost = new GoodInfo { iUidGood = DiamondItem, iCfgID = DiamondItem, iCount = StallExpandDiamonds };
        body.stRoleItems.astAuctionList = role.Stalls;
        Log("expand stalls: " + (body.iStatus == 0 ? "now " + body.iCapacity : "refused"));
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgBodyChoice._CSAUCTIONROLEINFOREQ)]
    private void OnAuctionRoleInfo(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        rsp.stBody.stAuctionRoleInfoRsp.iLeftCapacity = StallsAtStart + session.Role.BoughtStalls - session.Role.Stalls.Count;
        rsp.stBody.stAuctionRoleInfoRsp.stExpandCost = new GoodInfo { iUidGood = DiamondItem, iCfgID = DiamondItem, iCount = StallExpandDiamonds };
        session.Send(rsp);
    }
}
