using SkyWarProto;
using UnityEngine;
using Xunit;
using zenderix.unity3d;

// Charge: the top bar's diamond button opens the package list (ResDiamondList, with the role's
// charge history from the server, 801); buying goes ChargeCardCellView -> SGameSDKMgr -> BELNELIOMgr.Pay
// through the billing stand-in and stays unpaid (no diamonds, no result window) unless the test
// itself makes billing answer paid: then the server grants the package (804) and the result shows.
public class ChargeTests
{
    [Fact]
    public void PackagesShowTheHistoryBonusAndOnlyAPaidOrderGrantsDiamonds()
    {
        GameSession.Login(100827);
        HttpStandIn.Start(6680);
        BillingStandIn.PaidForTest = false;
        // Package 2 was bought once before: it shows its normal bonus, package 1 its first-purchase bonus.
        lock (GameSession.Roles)
            GameSession.Roles.Find(GameSession.Uid).Charges.Add(new Charge { iid = 2, inum = 1 });
        System.Func<string, bool> open = path => { var w = TCoreSystem<UISys>.Instance.GetWindow(path); return w != null && w.m_open; };
        int diamonds = TCoreSystem<BagSys>.Instance.GetItemNumByID(10020);

        GameSession.Run("click TopBarWindow(Clone)/diamond/btn_add_diamond");
        Assert.True(EngineLoop.RunUntil(() => open("chongzhi/charge_ui_window"), 5), "no charge window");
        string tree = GameSession.Run("tree charge_ui_window(Clone)/Scroller");
        Assert.Contains("product_name \"60 Diamonds\"", tree);
        Assert.Contains("bonus \"60\"", tree);
        Assert.Contains("product_name \"300 Diamonds\"", tree);
        Assert.Contains("bonus \"30\"", tree);
        // Only the packages stand in the list: its cells come from their own view.
        Assert.Equal(TCoreSystem<TableLoader>.Instance.GetTable<zenrelin.ResDiamondList>().Count, System.Text.RegularExpressions.Regex.Matches(tree, "ChargeCard\\(Clone\\)").Count);

        Assert.Contains("call sdk pay", GameSession.Run("click charge_ui_window(Clone)/Scroller/ChargeCard(Clone)") + GameSession.Run("wait 2"));
        Assert.False(open("chongzhi/charge_result_ui_window"));
        Assert.Equal(diamonds, TCoreSystem<BagSys>.Instance.GetItemNumByID(10020));
        GameSession.Run("click charge_ui_window(Clone)/background/btn_close");
        Assert.False(open("chongzhi/charge_ui_window"));

        // An SDK account is needed to order: log in again through the login window's SDK button, as a guest.
        TCoreSystem<LoginMgr>.Instance.PreviousLoginChannel = LoginChannel.Visitor;
        var login = GameSession.OpenLogin();
        GameSession.Run("click login_ui_window(Clone)/DebugSwitch");
        GameSession.Run("click login_ui_window(Clone)/DebugPanel/SDK_Login");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<GameDataMgr>.Instance.IsDataReady && !login.m_open, 15), "no SDK login");
        EngineLoop.RunUntil(() => TCoreSystem<UISys>.Instance.GetWindow("zhuchangjing/TopBarWindow")?.m_open == true, 5);
        GameSession.Run("click TopBarWindow(Clone)/diamond/btn_add_diamond");
        EngineLoop.RunFor(1);
        var codes = new System.Collections.Generic.List<eResultInfo>();

        GameSession.Run("click charge_ui_window(Clone)/Scroller/ChargeCard(Clone)");
        // The debug channel's store cancels; the store's later success report is checked with billing.
        var game = BELNELIOMgr.Instance.m_onPay;
        BELNELIOMgr.Instance.m_onPay = d => { codes.Add(d.m_eErrorCode); game(d); };
        GameSession.Run("wait 2");
        BELNELIOMgr.Instance.SendMessage("PayCallBack", "1;1;param;1;serial1");
        EngineLoop.RunUntil(() => codes.Count > 1, 5);
        Assert.DoesNotContain("charge_result_ui_window", GameSession.Run("tree"));
        BillingStandIn.PaidForTest = true;
        try
        {
            BELNELIOMgr.Instance.SendMessage("PayCallBack", "1;1;param;1;serial2");
            EngineLoop.RunUntil(() => codes.Count > 2, 5);
            EngineLoop.RunFor(1);
        }
        finally { BillingStandIn.PaidForTest = false; }

        Assert.Equal(new[] { eResultInfo.Result_Pay_Cancel, eResultInfo.Result_Pay_Server_Fail, eResultInfo.Result_Success }, codes);
        // 60 diamonds and, for a first purchase of the package, its 60 bonus.
        GameSession.Shows("num \"120\"", "charge_result_ui_window(Clone)");
    }
}
