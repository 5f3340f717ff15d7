/*
 * Keeps the top bar's gold, diamond and four resource counters in step with the bag. The bar
 * object is found under the window or built from a prefab, and then its add buttons and three
 * collect targets are looked up. Each open refreshes every counter, listens for currency change
 * events and registers the collect targets with ResourceCollectSys; each close undoes both.
 */
using UnityEngine;

public class TopBarRoot : BaseWindow
{
    Transform m_top_bar_root = null;

    private CurrencyCollectTarget m_goldCollectTarget;
    private CurrencyCollectTarget m_diamondCollectTarget;
    private CurrencyCollectTarget m_resourceCollectTarget;
    
   

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        // InitTopBar must run first, since the button setup and target lookups all read
        // m_top_bar_root.
        InitTopBar();
        AddBtnClickFunc();

        m_goldCollectTarget = m_top_bar_root.GetComponentFromChild<CurrencyCollectTarget>("gold");
        m_diamondCollectTarget = m_top_bar_root.GetComponentFromChild<CurrencyCollectTarget>("diamond");
        m_resourceCollectTarget = m_top_bar_root.GetComponentFromChild<CurrencyCollectTarget>("resource");
    }

    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
    }
    
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        
        // 刷新一下数值
        RefreshCurrency();
        RefreshResource();

        // 监听货币变化
        TCoreSystem<EventSys>.Instance.AddListener<CurrencyChangeEvt>(OnRefreshCurrency);

        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_goldCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_diamondCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(m_resourceCollectTarget);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<CurrencyChangeEvt>(OnRefreshCurrency);

        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_goldCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_diamondCollectTarget);
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(m_resourceCollectTarget);
    }


    private void InitTopBar()
    {
        m_top_bar_root = Find("TopBarRoot");
        if (m_top_bar_root == null)
        {
            // When no child named TopBarRoot exists, the prefab is instantiated under this window
            // with unit scale and zero local position, then renamed so a later Find by that name
            // matches it.
            GameObject res = TCoreSystem<ResourceManager>.Instance.LoadResource<GameObject>("Assets/XGame/Resources/UI/Window/TopBarRoot.prefab");
            GameObject go = Object.Instantiate(res) as GameObject;
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            m_top_bar_root = go.transform;
            m_top_bar_root.name = "TopBarRoot";
        }
    }       

    void OnRefreshCurrency(CurrencyChangeEvt evt)
    {
        // Refreshes only the group a changed item belongs to: 10000 and 10020 are the IDs
        // RefreshCurrency reads, and 10001 to 10004 those RefreshResource reads; other IDs are
        // ignored. A group can refresh more than once per event.
        if (evt.bag_change_list.Count <= 0)
            return;

        int id = 0;

        for (int i = 0; i < evt.bag_change_list.Count; i++)
        {
            id = evt.bag_change_list[i].m_id;

            if (id == 10000 || id == 10020)
            {
                RefreshCurrency();
            }
            else if (id == 10001 || id == 10002 || id == 10003 || id == 10004)
            {
                RefreshResource();
            }
        }
    }

    void RefreshCurrency()
    {
        RefreshCurrencyByID(m_top_bar_root.Find("gold"), 10000);
        RefreshCurrencyByID(m_top_bar_root.Find("diamond"), 10020);
    }

    void RefreshResource()
    {
        RefreshResByID(m_top_bar_root.Find("resources/crystals"), 10001);
        RefreshResByID(m_top_bar_root.Find("resources/iron"), 10002);
        RefreshResByID(m_top_bar_root.Find("resources/oil"), 10003);
        RefreshResByID(m_top_bar_root.Find("resources/alufer"), 10004);
    }

    void RefreshResByID(Transform trans, int id)
    {
        // Resources use the compact format from GetResShowNum, while RefreshCurrencyByID shows the
        // full count.
        zenrelin.ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResItemList>(id) as zenrelin.ResItem;

        SetLabel(trans.Find("num"), GetResShowNum(TCoreSystem<BagSys>.Instance.GetItemNumByID(id)));
    }

    void RefreshCurrencyByID(Transform trans, int id)
    {
        int num = TCoreSystem<BagSys>.Instance.GetItemNumByID(id);
        SetLabel(trans.Find("num"), num.ToString());
    }

    // 超过1K显示1.1K的格式，超过1M显示1.1M的格式
    string GetResShowNum(int num)
    {
        // Integer division truncates before the single decimal: 12345 / 100 = 123, then / 10f =
        // 12.3, giving 12.3K; 999999 gives 999.9K, and 2000000 gives 2M because the float prints
        // as 2.
        if (num < 1000)
            return num.ToString();
        else if (num < 1000000)
        {
            float temp = num / 100 / 10f;
            return temp.ToString() + "K";
        }
        else if (num < 1000000000)
        {
            float temp = num / 100000 / 10f;
            return temp.ToString() + "M";
        }
        else
        {
            float temp = num / 100000000 / 10f;
            return temp.ToString() + "B";
        }
    }


    #region click
    
    /// <summary>
    /// Guard so the two add buttons are registered at most once.
    /// </summary>
    bool m_btn_rsp_registed;
    void AddBtnClickFunc()
    {
        if (m_btn_rsp_registed)
            return;
        RegistBtnAction(m_top_bar_root.Find("gold/btn_add_gold"), OnClickAddGoldBtn);
        RegistBtnAction(m_top_bar_root.Find("diamond/btn_add_diamond"), OnClickAddDiamondBtn);

        m_btn_rsp_registed = true;
    }

    public void OnClickAddDiamondBtn(Transform trans)
    {
        // The add-diamond button leaves opening the charge window to ChargeSys.
        TCoreSystem<ChargeSys>.Instance.TryOpenChargeWindow();
    }

    public void OnClickAddGoldBtn(Transform trans)
    {
    }
    #endregion
}
