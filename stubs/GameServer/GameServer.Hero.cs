// Stand-in for the game server (not the server): the hero jobs. Recruit info (331 -> 332), the
// heroes a recruit type can give (333 -> 334) and a recruit (335 -> 336): the cost is read from
// ResBuildingRecruitList at the level of the role's recruit office and taken from the bag (push
// 170); the hero is the most likely one of the type's ResRatedropList pool that the role lacks (a
// hero it already has gives its soul stones instead) and joins the role with full health and stamina
// (RoleState.AddHero; push 171 with its HP and stamina). A recruit the
// role cannot pay, or a type with no draws left, is answered with hero 0 (refused).
// Star up (321 -> 322) pays the ResHeroWakeUpList cost of the hero's star; equip on (323), off (325)
// and switch all (327) change the hero's grooves. A refused request is answered with the hero as it
// stands (star unchanged, groove index -1).
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int RecruitGold = (int)HeroRecruitSys.RecruitType.GoldRecruit, RecruitDiamond = (int)HeroRecruitSys.RecruitType.DiamondRecruit,
        RecruitDiamondHalf = (int)HeroRecruitSys.RecruitType.DiamondHalf, RecruitDiamondFree = (int)HeroRecruitSys.RecruitType.DiamondFree;
    /// <summary>BagSys's driven data manager of the goods (DrivenDataManagers.Good).</summary>
    private const int GoodsDataType = (int)DrivenDataManagers.Good;

    private static List<RecruitInfo> RecruitsOf(RoleState role)
    {
        if (role.Recruits.Count == 0)
        {
            role.Recruits.Add(new RecruitInfo { iType = RecruitGold, iTotalRecruitTimes = 5, iRecruitTimes = 5 });
            role.Recruits.Add(new RecruitInfo { iType = RecruitDiamond });
            role.Recruits.Add(new RecruitInfo { iType = RecruitDiamondHalf, iTotalRecruitTimes = 1, iRecruitTimes = 1 });
            role.Recruits.Add(new RecruitInfo { iType = RecruitDiamondFree });
        }
        return role.Recruits;
    }

    private static ResBuildingRecruit RecruitRow(RoleState role)
    {
        MapBuilding office = role.Buildings.Find(b => b.GetBuildingCfgID() == (int)BuildingID.zhaomuchu);
        return TableLoader.Instance.GetEntry<ResBuildingRecruitList>(office == null ? 1 : office.iLevel) as ResBuildingRecruit;
    }

    private static List<RateDropItem> RecruitPool(RoleState role, int type)
    {
        ResBuildingRecruit row = RecruitRow(role);
        int drop = type == RecruitGold ? row.GoldRatedropID : row.DiamondRatedropID;
        ResRatedrop pool = TableLoader.Instance.GetEntry<ResRatedropList>(drop) as ResRatedrop;
        List<RateDropItem> items = new List<RateDropItem>(pool.items);
        items.Sort((a, b) => b.rate.CompareTo(a.rate));
        return items;
    }

    [MsgHandler((int)CSMsgCmd.CS_HERO_RECRUIT_INFO_REQ)]
    private void OnHeroRecruitInfo(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        CSHeroRecruitInfoRsp body = rsp.stBody.stHeroRecruitInfoRsp;
        body.astHeroRecruitInfo = RecruitsOf(session.Role);
        body.iHeroRecruitInfoRef = body.astHeroRecruitInfo.Count;
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgCmd.CS_HERO_RECRUIT_LIST_REQ)]
    private void OnHeroRecruitList(ClientSession session, CSMsg req)
    {
        CSMsg rsp = NewReply(req);
        CSHeroRecruitListRsp body = rsp.stBody.stHeroRecruitListRsp;
        foreach (RateDropItem item in RecruitPool(session.Role, req.stBody.stHeroRecruitListReq.iType))
        {
            body.aiHeroRecuritList.Add(item.id);
        }
        body.iHeroRecuritListRef = body.aiHeroRecuritList.Count;
        session.Send(rsp);
    }

    [MsgHandler((int)CSMsgCmd.CS_HERO_RECRUIT_REQ)]
    private void OnHeroRecruit(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        int type = req.stBody.stHeroRecruitReq.iType;
        CSMsg rsp = NewReply(req);
        CSHeroRecruitRsp body = rsp.stBody.stHeroRecruitRsp;
        RecruitInfo info = RecruitsOf(role).Find(r => r.iType == type);
        ResBuildingRecruit row = RecruitRow(role);
        int costItem = type == RecruitGold ? row.GoldMaterialId : row.DiamondMaterialId;
        int cost = type == RecruitGold ? row.GoldMaterialNum : type == RecruitDiamond ? row.DiamondMaterialNum
            : type == RecruitDiamondHalf ? row.DiamondMaterialNum / 2 : 0;
        bool drawsLeft = info != null && (type == RecruitDiamond || (type == RecruitDiamondFree ? info.uiNextRecruitTime <= Now() : info.iRecruitTimes > 0));
        if (!drawsLeft || ItemCount(role, costItem) < cost)
        {
            Log("recruit " + role.Uid + " type " + type + ": " + (drawsLeft ? "cannot pay " + cost + " of item " + costItem : "no draws left") + ", refused");
            session.Send(rsp);
            return;
        }

        if (type == RecruitDiamondFree)
        {
            info.uiNextRecruitTime = Now() + (uint)ConstantData.GetValue(10301) * 3600;
        }
        else if (type != RecruitDiamond)
        {
            info.iRecruitTimes--;
        }
        List<int> changed = new List<int>();
        if (cost > 0)
        {
            AddItem(role, costItem, -cost);
            changed.Add(costItem);
        }
        List<RateDropItem> pool = RecruitPool(role, type);
        RateDropItem drawn = pool.Find(i => role.Heroes.Find(h => h.iCfgID == i.id) == null) ?? pool[0];
        ResHero hero = TableLoader.Instance.GetEntry<ResHeroList>(drawn.id) as ResHero;
        body.iHeroRecurited = hero.ID;
        if (role.Heroes.Find(h => h.iCfgID == hero.ID) != null)
        {
            body.stSoulStone.iid = hero.Soul.id;
            body.stSoulStone.inum = hero.Soul.num;
            AddItem(role, hero.Soul.id, hero.Soul.num);
            changed.Add(hero.Soul.id);
        }
        else
        {
            AddHero(session, role, hero);
        }
        Log("recruit " + role.Uid + " type " + type + ": hero " + hero.ID + " (" + hero.Name + ")" + (cost > 0 ? ", paid " + cost + " of item " + costItem : ", free")
            + (body.stSoulStone.inum > 0 ? ", owned: " + body.stSoulStone.inum + " soul stones" : ""));
        session.Send(rsp);
        PushGoods(session, role, changed);
    }

    private static HeroEquipInfo EquipsOf(RoleState role, int heroUid)
    {
        HeroEquipInfo equips = role.HeroEquips.Find(e => e.iUidHero == heroUid);
        if (equips == null)
        {
            equips = new HeroEquipInfo { iUidHero = heroUid };
            for (int i = 0; i < 8; i++)
            {
                equips.astGrooveList.Add(new EquipGrooveInfo { iUidGroove = i });
                equips.astGrooveList2.Add(new EquipGrooveInfo { iUidGroove = i });
            }
            equips.iGrooveListRef = equips.iGrooveList2Ref = 8;
            role.HeroEquips.Add(equips);
        }
        return equips;
    }

    [MsgHandler((int)enMSGID.CS_MSGID_HERO_STARUPLEVEL_REQ)]
    private void OnHeroStarUp(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        int uid = req.stBody.stHeroStarUpLevelReq.iUidHero;
        HeroInfo hero = role.Heroes.Find(h => h.iUidHero == uid);
        CSMsg rsp = NewReply(req);
        CSHeroStarUpLevelRsp body = rsp.stBody.stHeroStarUpLevelRsp;
        body.iUidHero = uid;
        ResHeroWakeUp star = hero == null ? null : TableLoader.Instance.GetEntry<ResHeroWakeUpList>(hero.iCfgID * 10 + hero.iStarLevel) as ResHeroWakeUp;
        bool next = star != null && TableLoader.Instance.GetEntry<ResHeroWakeUpList>(hero.iCfgID * 10 + hero.iStarLevel + 1) != null;
        if (!next || hero.iLevel < star.UnlockLevel || star.Cost.Exists(c => ItemCount(role, c.id) < c.num))
        {
            body.iCurStarLevel = hero == null ? 0 : hero.iStarLevel;
            Log("star up " + uid + ": " + (!next ? "no next star" : "cost or level not met") + ", refused");
            session.Send(rsp);
            return;
        }
        List<int> changed = new List<int>();
        foreach (ResCost cost in star.Cost)
        {
            AddItem(role, cost.id, -cost.num);
            changed.Add(cost.id);
        }
        body.iCurStarLevel = ++hero.iStarLevel;
        Log("star up " + uid + ": star " + hero.iStarLevel + ", paid " + star.Cost[0].num + " of item " + star.Cost[0].id);
        session.Send(rsp);
        PushGoods(session, role, changed);
    }

    [MsgHandler((int)enMSGID.CS_MSGID_EQUIP_PUTON_REQ)]
    private void OnEquipPutOn(ClientSession session, CSMsg req)
    {
        CSEquipPutOnReq ask = req.stBody.stEquipPutOnReq;
        CSMsg rsp = NewReply(req);
        CSEquipPutOnRsp body = rsp.stBody.stEquipPutOnRsp;
        body.iUidHero = ask.iUidHero;
        body.iUidEquip = ask.iUidEquip;
        body.iEquipIdx = PutEquip(session.Role, ask.iUidHero, ask.iEquipIdx, ask.iUidEquip) ? ask.iEquipIdx : -1;
        session.Send(rsp);
    }

    [MsgHandler((int)enMSGID.CS_MSGID_EQUIP_PUTOFF_REQ)]
    private void OnEquipPutOff(ClientSession session, CSMsg req)
    {
        CSEquipPutOffReq ask = req.stBody.stEquipPutOffReq;
        CSMsg rsp = NewReply(req);
        CSEquipPutOffRsp body = rsp.stBody.stEquipPutOffRsp;
        body.iUidHero = ask.iUidHero;
        body.iUidEquip = ask.iUidEquip;
        body.iEquipIdx = PutEquip(session.Role, ask.iUidHero, ask.iEquipIdx, 0) ? ask.iEquipIdx : -1;
        session.Send(rsp);
    }

    [MsgHandler((int)enMSGID.CS_MSGID_EQUIP_SWITCHALL_REQ)]
    private void OnEquipSwitchAll(ClientSession session, CSMsg req)
    {
        CSEquipSwitchAllReq ask = req.stBody.stEquipSwitchAllReq;
        HeroInfo hero = session.Role.Heroes.Find(h => h.iUidHero == ask.iUidHero);
        CSMsg rsp = NewReply(req);
        CSEquipSwitchAllRsp body = rsp.stBody.stEquipSwitchAllRsp;
        body.iUidHero = ask.iUidHero;
        HeroEquipInfo equips = hero == null ? null : EquipsOf(session.Role, hero.iUidHero);
        if (equips != null && (ask.iSelContainerID == 0 || ask.iSelContainerID == 1))
        {
            equips.iSelContainerID = ask.iSelContainerID;
        }
        body.iSelContainerID = equips == null ? 0 : equips.iSelContainerID;
        Log("equip set of hero " + ask.iUidHero + ": " + body.iSelContainerID);
        session.Send(rsp);
    }

    /// <summary>Puts the equipment (0: none) in the groove of the hero's chosen set; false when the groove is locked at the hero's level, the equipment does not fit it or the role has none free.</summary>
    private bool PutEquip(RoleState role, int heroUid, int groove, int equipUid)
    {
        HeroInfo hero = role.Heroes.Find(h => h.iUidHero == heroUid);
        ResHero cfg = hero == null ? null : TableLoader.Instance.GetEntry<ResHeroList>(hero.iCfgID) as ResHero;
        ResEquipSlot slots = cfg == null ? null : TableLoader.Instance.GetEntry<ResEquipSlotList>(cfg.Slot) as ResEquipSlot;
        if (slots == null || groove < 0 || groove >= slots.Slot.Count || hero.iLevel < slots.Slot[groove].UnlockLevel)
        {
            Log("equip " + equipUid + " on hero " + heroUid + " groove " + groove + ": groove locked, refused");
            return false;
        }
        HeroEquipInfo equips = EquipsOf(role, heroUid);
        List<EquipGrooveInfo> grooves = equips.iSelContainerID == 0 ? equips.astGrooveList : equips.astGrooveList2;
        GoodInfo good = role.Goods.Find(g => g.iUidGood == equipUid);
        ResEquipment equip = good == null ? null : TableLoader.Instance.GetEntry<ResEquipmentList>(good.iCfgID) as ResEquipment;
        if (equipUid != 0 && (equip == null || !slots.Slot[groove].type.Contains(equip.type) || good.iRefCount >= good.iCount))
        {
            Log("equip " + equipUid + " on hero " + heroUid + " groove " + groove + ": " + (equip == null ? "no such equipment" : "does not fit or none free") + ", refused");
            return false;
        }
        GoodInfo old = role.Goods.Find(g => g.iUidGood == grooves[groove].iUidEquip);
        if (old != null)
        {
            old.iRefCount--;
        }
        if (good != null)
        {
            good.iRefCount++;
        }
        grooves[groove].iUidEquip = equipUid;
        Log("hero " + heroUid + " groove " + groove + ": " + (equipUid == 0 ? "emptied" : "equipment " + good.iCfgID));
        return true;
    }

    /// <summary>The new hero joins the role (RoleState.AddHero), and the client's HeroSys through the hero update push.</summary>
    private void AddHero(ClientSession session, RoleState role, ResHero cfg)
    {
        PushHero(session, role, role.AddHero(cfg.ID));
    }

    private void PushHero(ClientSession session, RoleState role, HeroInfo hero)
    {
        CSMsg msg = NewMsg((int)CSMsgCmd.CS_UPDATEOBJ_HEROINFO_RSP, role.Uid);
        CSUpdateObjHeroInfoRsp body = msg.stBody.stUpdateObjHeroInfoRsp;
        body.iUidRole = (int)role.Uid;
        ProHeroInfo pro = new ProHeroInfo { iUidHero = hero.iUidHero };
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_ROLE_CONFIG_ID, hero.iUidHero);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_CUR_ID, hero.iCfgID);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_LEVEL, hero.iLevel);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_STAR_LEVEL, hero.iStarLevel);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_EXP, hero.iExp);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_HP, hero.iHP);
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_VIT, hero.iVIT);
        body.astHeroList.Add(pro);
        body.iHeroListRef = 1;
        session.Send(msg);
    }

    private static void AddPro(ProList list, int id, int value)
    {
        list.astProInt.Add(new ProInt { iIDPro = id, iValInt = value });
        list.iProIntRef = list.astProInt.Count;
    }

    /// <summary>The currencies Money holds (BagSys.InitCurrency: item 10000 + i is Money[i]), up to the diamond; items above it,
    /// such as the potions 10030-10033, are goods of the bag.</summary>
    private static bool IsCurrency(int cfgID)
    {
        return cfgID >= (int)Goods.ResourceType.Coin && cfgID <= (int)Goods.ResourceType.Diamonds;
    }

    /// <summary>A currency or a good of the bag, less what is on sale or worn (iRefCount).</summary>
    private static int ItemCount(RoleState role, int cfgID)
    {
        if (IsCurrency(cfgID))
        {
            return cfgID - 10000 < role.Money.Count ? role.Money[cfgID - 10000] : 0;
        }
        GoodInfo good = role.Goods.Find(g => g.iCfgID == cfgID);
        return good == null ? 0 : good.iCount - good.iRefCount;
    }

    private static void AddItem(RoleState role, int cfgID, int delta)
    {
        if (IsCurrency(cfgID))
        {
            while (role.Money.Count <= cfgID - 10000)
            {
                role.Money.Add(0);
            }
            role.Money[cfgID - 10000] += delta;
            return;
        }
        GoodInfo good = role.Goods.Find(g => g.iCfgID == cfgID);
        if (good == null)
        {
            good = new GoodInfo { iUidGood = cfgID, iCfgID = cfgID };
            role.Goods.Add(good);
        }
        good.iCount += delta;
    }

    /// <summary>Adds (or with a negative count takes) goods and pushes the new count (push 170).</summary>
    private void AddGood(ClientSession session, RoleState role, int cfgID, int count)
    {
        if (cfgID <= 0)
        {
            return;
        }
        AddItem(role, cfgID, count);
        PushGoods(session, role, new List<int> { cfgID });
    }

    /// <summary>The bag items of these config ids as they stand now (push 170): an item to BagSys, equipment (with its count on sale or worn) to EquipMgr; a used-up good leaves the bag.</summary>
    private void PushGoods(ClientSession session, RoleState role, List<int> cfgIDs)
    {
        if (cfgIDs.Count == 0)
        {
            return;
        }
        CSMsg msg = NewMsg(170, role.Uid);
        CSUpdateGameObjeRsp body = msg.stBody.stUpdateGameObjeRsp;
        foreach (int cfgID in cfgIDs)
        {
            GoodInfo good = role.Goods.Find(g => g.iCfgID == cfgID);
            int uid = good == null ? cfgID : good.iUidGood;
            int count = good == null ? ItemCount(role, cfgID) : good.iCount;
            if (good != null && count <= 0)
            {
                role.Goods.Remove(good);
                bool equip = good.GetGoodType() == GoodInfo_Ext.GoodType.Equipment;
                body.astobjRemove.Add(new GameObjRemoveInfo { ieGameObjType = equip ? (int)AccountDrivenType.Equipment : GoodsDataType, iUidObject = uid });
                continue;
            }
            GameObjInfo obj = new GameObjInfo { ieGameObjType = GoodsDataType, iUidObject = uid };
            if (new GoodInfo { iCfgID = cfgID }.GetGoodType() == GoodInfo_Ext.GoodType.Equipment)
            {
                obj.ieGameObjType = (int)AccountDrivenType.Equipment;
                AddPro(obj.stProList, EquipmentAttributes.ConfigId, cfgID);
                AddPro(obj.stProList, EquipmentAttributes.Count, count);
                AddPro(obj.stProList, EquipmentAttributes.RefCount, good == null ? 0 : good.iRefCount);
            }
            else
            {
                AddPro(obj.stProList, GamePropertyNames.CfgId, cfgID);
                AddPro(obj.stProList, GamePropertyNames.CurrentCount, count);
            }
            body.astobjUpdate.Add(obj);
        }
        session.Send(msg);
    }
}
