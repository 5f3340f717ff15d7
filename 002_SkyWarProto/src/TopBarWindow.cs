/*
 * Top bar that shows gold and diamond counts and four resource counts from BagSys. OnCreateWindow
 * caches the root, buttons and collect targets. OnOpenWindow fills the numbers, subscribes to
 * CurrencyChangeEvt and upgrade list changes, and registers the three collect targets with
 * ResourceCollectSys. OnCloseWindow undoes each of these subscriptions and registrations. Currency
 * changes after the first two label writes animate through NumberChangeEffect. Resource amounts
 * are abbreviated by GetResShowNum.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class TopBarWindow : BaseWindow
{
    private Transform m_top_bar_root;

    private CurrencyCollectTarget m_goldCollectTarget;
    private CurrencyCollectTarget m_diamondCollectTarget;
    private CurrencyCollectTarget m_resourceCollectTarget;

    /// <summary>
    /// Counts direct currency label writes across calls. It is never reset, so it spans reopenings
    /// of the window.
    /// </summary>
    int changeCount = 0;
    private bool m_btn_rsp_registed;
    /// <summary>
    /// While true, currency labels are set directly. It turns false after two writes, the gold and
    /// diamond writes of the first RefreshCurrency.
    /// </summary>
    private bool m_isInitCurrency = true;

    public TopBarWindow() { }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        // Must run before AddBtnClickFunc, which finds the buttons under m_top_bar_root.
        InitTopBar();
        AddBtnClickFunc();

        m_goldCollectTarget = this.GetComponentFromChild<CurrencyCollectTarget>("gold");
        m_diamondCollectTarget = this.GetComponentFromChild<CurrencyCollectTarget>("diamond");
        m_resourceCollectTarget = this.GetComponentFromChild<CurrencyCollectTarget>("resource");
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow();
        RefreshCurrency();
        RefreshResource();
        TCoreSystem<EventSys>.Instance.AddListener<CurrencyChangeEvt>(OnRefreshCurrency);

        //注册货币收取时候的目标对象
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_goldCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_diamondCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_resourceCollectTarget);

        //维护建筑升级队列列表
        var bsys = TCoreSystem<BuildingSys>.Instance;
        bsys.onUpgradeListChanged += RefreshUpgradeInfo;
        RefreshUpgradeInfo(bsys.GetUpgradingBuildingCount(), bsys.MaxUpgradeQueue);
    }

    void RefreshUpgradeInfo(int curr, int max)
    {
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<CurrencyChangeEvt>(OnRefreshCurrency);

        //取消注册货币收取时候的目标对象
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_goldCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_diamondCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_resourceCollectTarget);

        TCoreSystem<BuildingSys>.Instance.onUpgradeListChanged -= RefreshUpgradeInfo;
    }

    private void InitTopBar()
    {
        m_top_bar_root = this.transform;
    }

    private void OnRefreshCurrency(CurrencyChangeEvt evt)
    {
        // An empty change list causes no refresh.
        if (evt.bag_change_list.Count <= 0)
        {
            return;
        }

        int change_item_id = 0;
        // Each matching entry triggers a full refresh of its group, so two currency ids in one
        // event refresh both labels twice. Other ids are ignored.
        for (int i = 0; i < evt.bag_change_list.Count; ++i)
        {
            change_item_id = evt.bag_change_list[i].m_id;
            // 10000 and 10020 are the ids RefreshCurrency reads for gold and diamond. 10001 to
            // 10004 are the ids RefreshResource reads.
            if (change_item_id == 10000 || change_item_id == 10020)
            {
                RefreshCurrency();
            }
            else if (change_item_id == 10001 || change_item_id == 10002 || change_item_id == 10003 || change_item_id == 10004)
            {
                RefreshResource();
            }
        }
    }

    private void RefreshCurrency()
    {
        RefreshCurrencyByID(m_top_bar_root.Find("gold"), 10000);
        RefreshCurrencyByID(m_top_bar_root.Find("diamond"), 10020);
    }

    private void RefreshResource()
    {
        RefreshResByID(m_top_bar_root.Find("resources/crystals"), 10001);
        RefreshResByID(m_top_bar_root.Find("resources/iron"), 10002);
        RefreshResByID(m_top_bar_root.Find("resources/oil"), 10003);
        RefreshResByID(m_top_bar_root.Find("resources/alufer"), 10004);
    }

    private void RefreshResByID(Transform trans, int id)
    {
        var item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(id) as ResItem;
        SetLabel(trans.Find("num"), GetResShowNum(TCoreSystem<BagSys>.Instance.GetItemNumByID(id)));
    }

    private void RefreshCurrencyByID(Transform trans, int id)
    {
        int count = TCoreSystem<BagSys>.Instance.GetItemNumByID(id);
        // First open: the gold call sets changeCount to 1 and the diamond call sets it to 2, which
        // ends direct writes.
        if (m_isInitCurrency)
        {
            SetLabel(trans.Find("num"), count.ToString());
            changeCount += 1;
            if (changeCount >= 2)
            {
                m_isInitCurrency = false;
            }
        }
        else
        {
            // Later updates need a NumberChangeEffect on the "num" node, which animates to the new
            // count.
            NumberChangeEffect nce = trans.Find("num").GetComponent<NumberChangeEffect>();
            nce.EnableEffect(count);
        }
        
    }

    /// <summary>
    /// 返回资源显示数量
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    string GetResShowNum(int num)
    {
        // Truncates rather than rounds to one decimal. 1999 gives 19 / 10 = 1.9, shown as "1.9K".
        // 2000 gives "2K". 1500000 gives "1.5M". The int maximum gives "2.1B". Negative values are
        // returned unchanged.
        if (num < 1000)
        {
            return num.ToString();
        }
        else if (num < 1000000)
        {
            float thousand = ((float)((int)num / 100)) / 10;
            return (thousand.ToString() + "K");
        }
        else if (num < 1000000000)
        {
            float millions = ((float)((int)num / 100000)) / 10;
            return (millions.ToString() + "M");
        }
        else
        {
            float billions = ((float)((int)num / 100000000)) / 10;
            return billions.ToString() + "B";
        }
    }

    private void AddBtnClickFunc()
    {
        // The flag stops a second call from registering the same buttons again.
        if (m_btn_rsp_registed)
        {
            return;
        }
        RegistBtnAction(m_top_bar_root.Find("gold/btn_add_gold"), OnClickAddGoldBtn);
        RegistBtnAction(m_top_bar_root.Find("diamond/btn_add_diamond"), OnClickAddDiamondBtn);
        RegistBtnAction(m_top_bar_root.Find("resource/ico"), OnClickShowResourceBtn);
        m_btn_rsp_registed = true;
    }

    void OnClickShowUpgradingInfo()
    {
        // Confirm dialog showing the number of upgrading buildings over the maximum upgrade queue.
        TCoreSystem<UISys>.Instance.ShowConfirm("正在使用的队列\n" + TortaDorTools.LinkStr(TCoreSystem<BuildingSys>.Instance.GetUpgradingBuildingCount(), "/", TCoreSystem<BuildingSys>.Instance.MaxUpgradeQueue), null, null, "Common/confirm_ui_window", true);
    }

    public void OnClickAddDiamondBtn(Transform trans)
    {
        TCoreSystem<ChargeSys>.Instance.TryOpenChargeWindow();

        // Published after the charge window request.
        var evt = GameEvents.Get<OpenWindowCancelBuildOrEditStateEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public void OnClickAddGoldBtn(Transform trans)
    {
    }

    public void OnClickShowResourceBtn()
    {
        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/resource_ui_window", UILayer.Dynamic);
    }
}
