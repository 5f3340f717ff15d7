// Stand-in for the game server (not the server): using an item (129 -> 130). A potion (ResItemList
// attr0 = the HP one restores) used on a hero (target type 1, the hero's uid) takes the count from
// the bag (push 170) and heals the hero up to its max HP, the Health the client computes and shows
// for it now (RoleState.ClientHero, with what it wears; push CS_UPDATEOBJ_HEROINFO_RSP). Using more
// than the bag holds, an item with no effect or an unknown hero is refused: the reply comes alone and
// nothing changes.
using System;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int UseOnHero = 1;

    [MsgHandler(129)]
    private void OnUseGood(ClientSession session, CSMsg req)
    {
        RoleState role = session.Role;
        CSGoodUSEReq body = req.stBody.stGoodUSEReq;
        // PotionCell sends the config id; a good's uid here is its config id.
        GoodInfo good = role.Goods.Find(g => g.iUidGood == body.iUidGood);
        ResItem item = TableLoader.Instance.GetEntry<ResItemList>(body.iUidGood) as ResItem;
        HeroInfo hero = body.iObjectType == UseOnHero ? role.Heroes.Find(h => h.iUidHero == body.iUidObject) : null;
        // The reply (130) has no body in the codec: the pushes before it carry the result.
        CSMsg rsp = NewReply(req);
        int held = good == null ? 0 : good.iCount;
        string refusal = body.iUseCount <= 0 || held < body.iUseCount ? "the bag holds " + held
            : item == null || item.attr0 <= 0 ? "no effect" : hero == null ? "no hero " + body.iUidObject : null;
        if (refusal != null)
        {
            Log("use " + body.iUseCount + " x " + body.iUidGood + " refused: " + refusal);
            session.Send(rsp);
            return;
        }

        AddGood(session, role, good.iCfgID, -body.iUseCount);

        hero.iHPMax = role.ClientHero(hero).m_hero_attr.m_total_value.Health;
        hero.iHP = Math.Min(hero.iHPMax, hero.iHP + item.attr0 * body.iUseCount);
        CSMsg heroMsg = NewMsg((int)CSMsgCmd.CS_UPDATEOBJ_HEROINFO_RSP, role.Uid);
        CSUpdateObjHeroInfoRsp heroBody = heroMsg.stBody.stUpdateObjHeroInfoRsp;
        heroBody.iUidRole = (int)role.Uid;
        ProHeroInfo pro = new ProHeroInfo { iUidHero = hero.iUidHero };
        AddPro(pro.stProList, (int)enPROPERTY_TYPE.PRO_HERO_HP, hero.iHP);
        heroBody.astHeroList.Add(pro);
        heroBody.iHeroListRef = 1;
        session.Send(heroMsg);

        Log("used " + body.iUseCount + " x " + item.name + " on hero " + hero.iUidHero + ": HP " + hero.iHP + "/" + hero.iHPMax + ", " + good.iCount + " left");
        session.Send(rsp);
    }
}
