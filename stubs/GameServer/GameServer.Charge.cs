// Stand-in for the game server (not the server): the charge job. The charge history (801 -> 802)
// lists the role's past charges. Diamonds are granted only for an order that the billing stand-in
// has verified as paid (which it never does unless a test sets it): then the role gets the
// package's diamonds (first purchase of a package: plus its first-purchase bonus, else its normal
// bonus) and its game link the charge push (804).
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    /// <summary>The diamond item (TopBarWindow, SGameSDKMgr.Pay): currency index 20.</summary>
    private const int DiamondItem = (int)Goods.ResourceType.Diamonds;

    /// <summary>Each role's latest game link (set at login), told when one of the role's orders is paid.</summary>
    private static readonly Dictionary<uint, KeyValuePair<GameServer, ClientSession>> s_chargeLinks = new Dictionary<uint, KeyValuePair<GameServer, ClientSession>>();

    static GameServer()
    {
        BillingStandIn.OrderPaid += OnOrderPaid;
    }

    private void TrackChargeLink(ClientSession session, RoleState role)
    {
        lock (s_chargeLinks)
        {
            s_chargeLinks[role.Uid] = new KeyValuePair<GameServer, ClientSession>(this, session);
        }
    }

    [MsgHandler(801)]
    private void OnChargeHistory(ClientSession session, CSMsg req)
    {
        if (session.Role == null)
        {
            return;
        }
        CSMsg rsp = NewReply(req);
        ChargeMgr history = rsp.stBody.stChargeHistoryRsp.stChargeHistories;
        history.astChargeList = session.Role.Charges;
        history.iChargeListRef = session.Role.Charges.Count;
        Log("charge history of " + session.Role.Uid + ": " + session.Role.Charges.Count + " package(s) bought");
        session.Send(rsp);
    }

    /// <summary>A paid order of the account ezOpenID for the diamond package productID (its ResDiamond ID).</summary>
    private static void OnOrderPaid(string ezOpenID, string productID)
    {
        lock (s_chargeLinks)
        {
            foreach (KeyValuePair<GameServer, ClientSession> link in s_chargeLinks.Values)
            {
                RoleState role = link.Value.Role;
                if (role != null && role.Uid == link.Key.Roles.FindUid(ezOpenID))
                {
                    lock (link.Key.Roles)
                    {
                        link.Key.GrantCharge(link.Value, role, int.Parse(productID));
                    }
                    return;
                }
            }
        }
    }

    private void GrantCharge(ClientSession session, RoleState role, int packageID)
    {
        ResDiamond package = TableLoader.Instance.GetEntry<ResDiamondList>(packageID) as ResDiamond;
        Charge charge = role.Charges.Find(c => c.iid == packageID);
        if (charge == null)
        {
            charge = new Charge { iid = packageID };
            role.Charges.Add(charge);
        }
        int diamonds = package.diamond + (charge.inum == 0 ? package.fRewardnum : package.norRewardnum);
        charge.inum++;
        charge.uitimestamp = Now();
        AddItem(role, DiamondItem, diamonds);

        CSMsg msg = NewMsg(804, role.Uid);
        CSChargeItemRsp body = msg.stBody.stChargeItemRsp;
        body.stItem = charge;
        body.stGood.iUidGood = DiamondItem;
        body.stGood.iCfgID = DiamondItem;
        body.stGood.iCount = diamonds;
        Log("charge " + role.Uid + ": package " + packageID + " paid, +" + diamonds + " diamonds");
        session.Send(msg);
    }
}
