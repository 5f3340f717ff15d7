/*
 * Shows the player's own sell listings in a scroll view and runs the sell, remove and
 * slot-expansion flows from it. Opening the window asks the trade system for the player's
 * listings, and the request callback then reads the trade system's sell list and capacity and
 * rebuilds every cell. A listing cell opens the edit window, whose removal callback rebuilds the
 * cells. A free slot opens the equipment store and then the sell-setting window, whose
 * confirmation lists the item and rebuilds. The add cell pays to expand capacity and requests the
 * list again. Every rebuild reads the list and capacity from the trade system instance after a
 * request has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;
using System.Linq;
using UnityEngine.Events;

/// <summary>
/// 交易行中，我的交易界面（包括匹配网侧数据为每一个出售商品创建对应的UI元素）
/// </summary>
public class HandleMyTradeWindow : BaseWindow, IStackableWindow
{
    /// <summary>
    /// Prefabs are loaded once on creation: a listed item, an empty slot and the expand-slots cell.
    /// LayoutCells clones them under the scroll content on every rebuild.
    /// </summary>
    private GameObject m_tradeItemPrefab;
    private GameObject m_tradeItemFreePrefab;
    private GameObject m_tradeItemAddPrefab;

    public ScrollRect scrollView;

    /// <summary>
    /// Upper bound on slot capacity, read from constant data. The expand cell is shown only while
    /// the current capacity is below it.
    /// </summary>
    private int m_maxPosCount;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        m_tradeItemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/Trade/TradeItemOnShelf.prefab");
        m_tradeItemFreePrefab = GameUtils.LoadResource<GameObject>("UI/Item/Trade/TradeItemFree.prefab");
        m_tradeItemAddPrefab = GameUtils.LoadResource<GameObject>("UI/Item/Trade/TradeItemAdd.prefab");

        m_maxPosCount = ConstantData.GetValue(10504);

        this.SetLabel("panel/right/title", TextData.GetText(1319));

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(base.Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // Listings are fetched again on every opening, so the cells come from the latest request
        // and not from a previous layout.
        this.RefreshTradeItems();
    }

    private void RefreshTradeItems()
    {
        var tradeSys = TCoreSystem<TradeSys>.Instance;
        // Layout happens inside the callback, after the request has finished and the trade
        // system's MySellInfoList and MySellCapactiy can be read. On failure the existing cells
        // stay as they are.
        tradeSys.RequestMyTradeItems(((succ, errmsg) =>
        {
            // 出错，展示出错原因
            if (!succ)
            {
                Debug.LogError(errmsg);
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }

            var tradeInfoList = tradeSys.MySellInfoList;
            var capacity = tradeSys.MySellCapactiy;
            this.LayoutCells(tradeInfoList, capacity);
        }));
    }

    /// <summary>
    /// Rebuilds the scroll content from scratch in three steps. It adds a listing cell for each
    /// tradeList entry, then empty-slot cells up to capacity, then an expand cell if capacity is
    /// still below m_maxPosCount. Example: 3 listings, capacity 5 and maximum 8 give 3 listing
    /// cells, 2 free slots and one expand cell. At capacity 8 the expand cell is left out. A list
    /// longer than capacity is only logged, and the old cells stay.
    /// </summary>
    private void LayoutCells(List<TradeInfo> tradeList, int capacity)
    {
        // 交易数量不应该超过格子数量，超过了则表示数据出错
        if (tradeList.Count > capacity)
        {
            Debug.LogError("tradeList.Count > capacity");
            return;
        }

        // 清空已有的格子
        GameUtils.RemoveChildren(this.scrollView.content);

        // 自动生成出售物品的格子
        for (var index = 0; index < capacity; ++index)
        {
            // 空位
            if (index >= tradeList.Count)
            {
                // Indices past the end of the list are free slots, so listings always fill the
                // first positions. Clicking a free slot starts the sell flow.
                var go = GameUtils.InstantiateGameObject(this.m_tradeItemFreePrefab, this.scrollView.content);
                var button = go.GetComponent<Button>();
                var textContent = go.transform.FindChild("title/name");
                UIUtility.SetLabel(textContent, TextData.GetText(1320));
                button.onClick.AddListener(this.OnSelectSellItem);
                continue;
            }

            var tradeInfo = tradeList[index];
            var tradeItemGo = GameUtils.InstantiateGameObject(this.m_tradeItemPrefab, this.scrollView.content);
            var tradeItemCell = tradeItemGo.GetComponent<TradeItemCell>();
            // Render fills the cell from the listing, and the select listener hands that TradeInfo
            // to OnSelectCell.
            tradeItemCell.Render(tradeInfo);
            tradeItemCell.SetOnSelectListener(this.OnSelectCell);
        }

        // 格子未达上限
        if (capacity < m_maxPosCount)
        {
            var addGo = GameUtils.InstantiateGameObject(this.m_tradeItemAddPrefab, this.scrollView.content);
            var addButton = addGo.GetComponent<Button>();
            addButton.onClick.AddListener(this.OnSelectAddItem);

            // 钻石价格
            var cost_txt = addGo.transform.FindChild("price/label").GetComponent<Text>();
            // Shows the trade system's current ExpandCost, the same value that OnSelectAddItem
            // checks before asking for confirmation.
            cost_txt.text = this.GetExpandCost().ToString();

            var title_text = addGo.transform.FindChild("label").GetComponent<Text>();
            title_text.text = TextData.GetText(1326);
        }
    }

    /// <summary>
    /// 获得交易行扩容的花费
    /// </summary>
    private int GetExpandCost()
    {
        var cost = TCoreSystem<TradeSys>.Instance.ExpandCost;
        return cost;
    }

    /// <summary>
    /// Opens the edit window for a listing, passing OnDidRemoveTradeInfo as its callback so that
    /// removing the listing there rebuilds these cells.
    /// </summary>
    private void OnSelectCell(BaseSelectableCellView<TradeInfo> cell, TradeInfo data)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        var p = new HandleTradeEditWindow.OpenParams();
        p.tradeInfo = data;
        p.callback = this.OnDidRemoveTradeInfo;
        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_edit_ui_window", true, UILayer.Dynamic, new object[] { p });
    }

    /// <summary>
    /// Ignores the info argument and rebuilds from whatever list and capacity the trade system
    /// holds when the edit window calls back.
    /// </summary>
    private void OnDidRemoveTradeInfo(TradeInfo info)
    {
        var tradeSys = TCoreSystem<TradeSys>.Instance;
        var tradeInfoList = tradeSys.MySellInfoList;
        var capacity = tradeSys.MySellCapactiy;
        this.LayoutCells(tradeInfoList, capacity);
    }

    /// <summary>
    /// 选择自由格子，弹窗开始选择要出售的物品
    /// </summary>
    private void OnSelectSellItem()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        Debug.Log("Sell an equip");
        // Selling needs the equipment store building. Without it, only a tip is shown and nothing
        // opens.
        var equipStoreBuilding = TCoreSystem<BuildingSys>.Instance.GetEquipmentStore();
        if (equipStoreBuilding == null)
        {
            TCoreSystem<UISys>.Instance.ShowTip("There is no Armory");
            return;
        }
        var p = new HandleEquipmentStoreWindow.OpenParams();
        // The store opens unfiltered over all equipment types, and picking an item calls
        // OnDidSelectedEquipToSell.
        p.NeedFilter = false;
        p.MajorType = EquipMajorType.All;
        p.callBack = this.OnDidSelectedEquipToSell;
        TCoreSystem<UISys>.Instance.OpenWindow("cangku/equipment_cangku_ui_window", true, UILayer.Dynamic, new object[] { equipStoreBuilding, p });
    }

    /// <summary>
    /// 选择增加格子
    /// </summary>
    private void OnSelectAddItem()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        Debug.Log("add item");
        int cost = this.GetExpandCost();

        // 钻石不足
        if (cost > TCoreSystem<BagSys>.Instance.GetItemNumByID(10020))
        {
            TCoreSystem<UISys>.Instance.ShowTip("Insufficient diamond");
            return;
        }

        var str = TextData.GetText(1333, cost.ToString());

        // The expansion is requested only after the player confirms. On success, RefreshTradeItems
        // runs a fresh request so that the new capacity comes from the trade system.
        TCoreSystem<UISys>.Instance.ShowConfirm(str, () =>
            {
                var ts = TCoreSystem<TradeSys>.Instance;
                ts.RequestExpandTradeQueue(((succ, errmsg) =>
                {
                    if (succ)
                    {
                        this.RefreshTradeItems();
                    }
                    else
                    {
                        Debug.LogError(errmsg);
                        TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                    }
                }));
            });
    }

    /// <summary>
    /// Chains to the sell-setting window, whose confirmation arrives in OnDidConfirmSellEquip. The
    /// method returns true in every case.
    /// </summary>
    private bool OnDidSelectedEquipToSell(UserEquipment equip)
    {
        var p = new HandleSellSettingWindow.OpenParams();
        p.userEquip = equip;
        p.callback = this.OnDidConfirmSellEquip;
        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_shangjia_ui_window", true, UILayer.Dynamic, new object[] { p });

        return true;
    }

    /// <summary>
    /// Looks up the equipment by uid and requests the listing. On success it rebuilds the cells
    /// from the trade system's updated list and publishes a trade-edited event and a hero-tip
    /// refresh event. On failure it only shows the error tip.
    /// </summary>
    private void OnDidConfirmSellEquip(int equipUid, int count, int price)
    {
        var tradeSys = TCoreSystem<TradeSys>.Instance;
        var userEquip = TCoreSystem<EquipmentSys>.Instance.GetUserEquip(equipUid);
        tradeSys.RequestTradeOn(userEquip, count, price, ((succ, errmsg, auctionInfo) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }

            var tradeInfoList = tradeSys.MySellInfoList;
            var capacity = tradeSys.MySellCapactiy;
            this.LayoutCells(tradeInfoList, capacity);

            var ev = GameEvents.Get<TradeItemEditedEvent>();
            TCoreSystem<EventSys>.Instance.Publish(ev);

            var ev2 = GameEvents.Get<RefreshHeroTipEvent>();
            TCoreSystem<EventSys>.Instance.Publish(ev2);
        }));
    }

    public string GetStackKey()
    {
        return "Trade";
    }

}
