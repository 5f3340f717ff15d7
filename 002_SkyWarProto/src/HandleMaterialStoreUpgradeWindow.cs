/*
 * Shows the upgrade panel for a material store building, opened with that Building as the first
 * parameter. Each open caches the building's info plus table rows for its shop entry, its current
 * level, its next level and its upgrade cost, then fills the name, capacity and cost labels from
 * them. InitData must run before InitWindowdetail because every label method reads those cached
 * rows. The upgrade button hands the work to BuildingSys.Upgrade, whose callback raises resource
 * capacity in ResOutputSys by the level difference and closes this window and the store window.
 */
using UnityEngine;
using zenrelin;

public class HandleMaterialStoreUpgradeWindow : BaseWindow
{
    [System.Serializable]
    public class MaterailStoreUpgradeWindowParam
    {
        public UnityEngine.UI.Text Current;
        public UnityEngine.UI.Text Increase;
        public UnityEngine.UI.Text Current2;
        public UnityEngine.UI.Text CostTime;
        public UnityEngine.UI.Text CostCoin;
        public UnityEngine.UI.Image CostIcon;

        public UnityEngine.UI.Text Capacity;
    }

    public MaterailStoreUpgradeWindowParam UsedUI;

    private Building m_currentBuilding ;
    private BuildingInfo m_data ;
    private ResBuildingShop m_build_info;
    private ResMaterialStore m_curLv_info;
    private ResMaterialStore m_nextLv_info;
    private ResBuildingUpgrade m_upgrade_cfg;

    /// <summary>
    /// AddUITrigger runs on every open, so this flag stops the two buttons from being registered
    /// again when the window is reopened.
    /// </summary>
    private bool m_addedUITrigger;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(this.Find("panel"),UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // The first parameter must be a Building; if it is not, the cast yields null and InitData
        // fails on the first field access.
        m_currentBuilding = theParams[0] as Building;
        AddUITrigger();
        InitData();
        InitWindowdetail();
    }

    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);

    }

    private void InitWindowdetail()
    {
        InitName();

        InitCapacity();

        InitCost();
     }

    private void InitData()
    {
        m_data = m_currentBuilding.Info;
        m_build_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(m_currentBuilding.Config.ID) as ResBuildingShop;
        m_curLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResMaterialStoreList>(m_data.Level) as ResMaterialStore;
        // At the highest level this row may be null; InitCapacity checks for that and leaves the
        // capacity label empty.
        m_nextLv_info = TCoreSystem<TableLoader>.Instance.GetEntry<ResMaterialStoreList>(m_data.Level + 1) as ResMaterialStore;
        // BuildingSys turns the building config ID and the current level into the key of the
        // upgrade cost row, which InitCost reads.
        m_upgrade_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(m_currentBuilding.Config.ID, m_data.Level)) as ResBuildingUpgrade;
    }

    void AddUITrigger()
    {
        if (m_addedUITrigger) return;
        m_addedUITrigger = true;
        this.RegistBtnAction(this.Find("panel/upgrade_btn"), ClickUpgrade);
        this.RegistBtnAction(this.Find("panel/close_btn"), ClickClose);
    }

    void ClickClose(Transform trans)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    void ClickUpgrade(Transform trans)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Capacity is added and both windows are closed only inside this callback, when
        // BuildingSys invokes it, not when the button is clicked.
        TCoreSystem<BuildingSys>.Instance.Upgrade(this.gameObject, m_currentBuilding, () =>
        {
            AddIncreasedCapacity();
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            // Also closes the store window by its path, the same window that opened this one.
            TCoreSystem<UISys>.Instance.CloseWindow("cangku/MaterialStore_ui_window");
        });
    }

    private void InitName()
    {
        this.SetLabel(UsedUI.Current, TextData.GetText(100044, EZFunTools.LinkStr("Lv", m_data.Level)));//el interfaz de la izq muestra - Lv.2
        this.SetLabel(UsedUI.Current2, EZFunTools.LinkStr(m_build_info.name, " ", "Lv", m_data.Level));//el interfaz de la der muestra - Lv.2 Tienda de materiales
        this.SetLabel(UsedUI.Increase, "Lv" + (m_data.Level + 1));//el interfaz de la der muestra - Lv.3
    }

    private void InitCost()
    {
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_upgrade_cfg.cost[0].id) as ResItem;

        this.LoadIcon(UsedUI.CostIcon, "ResourceItem/", item.icon);

        // The base upgrade time is reduced by the decoration buff fraction and rounded up, e.g. 95
        // seconds with a 0.1 buff gives 85.5, shown as 86.
        float tmp_cost_time = Mathf.Ceil(m_upgrade_cfg.upgrade_time * (1 - TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33)));
        this.SetLabel(UsedUI.CostTime, TextData.GetText(100007, GameUtils.FormatLeftTimeStr((int)tmp_cost_time, 2)));

        string tmp_cost_coin;
        // Only the first cost entry is shown; if the bag holds fewer of item 10000 than it needs,
        // the number is wrapped in text template 100081.
        if (m_upgrade_cfg.cost[0].num <= TCoreSystem<BagSys>.Instance.GetItemNumByID(10000))
            tmp_cost_coin = m_upgrade_cfg.cost[0].num.ToString();
        else
            tmp_cost_coin = TextData.GetText(100081, m_upgrade_cfg.cost[0].num.ToString());

        this.SetLabel(UsedUI.CostCoin, tmp_cost_coin);
    }

    void InitCapacity()
    {
        System.Text.StringBuilder tmp_builder = new System.Text.StringBuilder();
        // At most three capacity rows are written; the newline goes only before rows after the
        // first, so there is no leading blank line.
        for (int i = 0; i < 3; i++)
        {
            if (m_nextLv_info != null && m_nextLv_info.capacity.Count > i)
            {
                if (i > 0) tmp_builder.Append('\n');
                tmp_builder.Append(GetSingleCapacityStr(i));
            }
        }
        this.SetLabel(UsedUI.Capacity, tmp_builder.ToString());
    }
    
    string GetSingleCapacityStr(int index)
    {
        ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(m_nextLv_info.capacity[index].id) as ResItem;

        System.Text.StringBuilder tmp_build = new System.Text.StringBuilder();

        // If the current level has a matching entry, it shows current plus increase: 500 now and
        // 800 next gives template 201804 with 500 and 300, while no increase uses 201805 with 500
        // only.
        if (m_curLv_info.capacity.Count > index)
        {
            int tmp_increase_num = m_nextLv_info.capacity[index].num - m_curLv_info.capacity[index].num;
            if (tmp_increase_num > 0)
            {
                tmp_build.Append(TextData.GetText(201804, item.name, m_curLv_info.capacity[index].num.ToString(), tmp_increase_num.ToString()));
            }
            else
            {
                tmp_build.Append(TextData.GetText(201805, item.name, m_curLv_info.capacity[index].num.ToString()));
            }
        }
        else
        {
            // An item that is new at the next level is shown with 0 and 0.
            tmp_build.Append(TextData.GetText(201804, item.name, "0", "0"));
        }
        return tmp_build.ToString();
    }

    void AddIncreasedCapacity()
    {
        // Entries are paired by index and the difference goes under the current level's item id,
        // e.g. 500 to 800 adds 300; items only present at the next level are not added.
        for (int i = 0; i < m_curLv_info.capacity.Count; i++)
        {
            int tmp_increase_num = m_nextLv_info.capacity[i].num - m_curLv_info.capacity[i].num;
            TCoreSystem<ResOutputSys>.Instance.AddResourceCapacity(m_curLv_info.capacity[i].id, tmp_increase_num);
        }
    }
}
