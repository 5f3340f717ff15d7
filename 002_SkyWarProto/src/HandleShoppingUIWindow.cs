/*
 * Shows a building shop window that lists config entries for the selected tab: entries the player
 * can build come first, and entries above the role level come after them as locked cells.
 * OnCreateWindow caches the shared config list and wires up the scroller. OnOpenWindow subscribes
 * to tap and upgrade events, sets the red-dot tip on each of the four tabs, and loads the current
 * tab. FilterDataWithType returns the unlocked entries and also refills m_lockShopItem as a side
 * effect, so the cell count and GetCellView follow the most recent filter call. Picking an
 * affordable item publishes a build event and closes the window.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using zenrelin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleShoppingUIWindow : BaseWindow 
	,IEnhancedScrollerDelegate
{
    public GameObject         loadingTipObj;
    public GameObject         scrollViewObj;
    public EnhancedScroller   m_scroller;
    
    private ShoppingItemViewComponent   m_itemPrefab;
    private List<ResBuildingShop>       m_dataList;
    /// <summary>
    /// Static, so every window instance shares it. It is filled from GameDataMgr only while it is
    /// still null.
    /// </summary>
    private static List<ResBuildingShop> buildingShopList;
    
    /// <summary>
    /// Updated only at the end of ReloadItems, after the list has been loaded for that tab. Tab
    /// handlers compare against it to skip reloading the tab already shown.
    /// </summary>
    private BuildingShopTab             _currentType = BuildingShopTab.Production;
    /// <summary>
    /// Holds the locked entries from the last FilterDataWithType call, sorted by sortId. Any call
    /// for another tab replaces them.
    /// </summary>
    private List<ResBuildingShop>       m_lockShopItem = new List<ResBuildingShop>();

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        if (buildingShopList == null)
        {
            buildingShopList = TCoreSystem<GameDataMgr>.Instance.cfg_buildingList;
        }
        scrollViewObj.SetActive(true);
        loadingTipObj.SetActive(false);

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(transform, UIAniType.Shop);
        
        m_scroller.Delegate = this;
        // The recycle action clears a cell's click callback, so a reused cell cannot fire a
        // handler bound to older data.
        m_scroller.AttachCellviewAction(OnRecycleCell, OnActiveCell);
        
        m_itemPrefab = this.GetComponentFromChild <ShoppingItemViewComponent>("prefabs/BuildingShopItem");
    }

    public override void OnOpenWindow(params System.Object[] theParams)
    {
        base.OnOpenWindow(theParams);

        TCoreSystem<EventSys>.Instance.AddListener<TapSceneEvent>(OnTapEmptyEvent);
        TCoreSystem<EventSys>.Instance.AddListener<BuildingUpgradeCompletedEvent>(OnBuildingUpgradeCompletedEvent);

        OpenShopWindowEvent e = GameEvents.Get<OpenShopWindowEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);

        InitMenuTip(BuildingShopTab.Production);
        InitMenuTip(BuildingShopTab.Resource);
        InitMenuTip(BuildingShopTab.Miscellaneous);
        InitMenuTip(BuildingShopTab.Ornamental);
        
        // Must follow the InitMenuTip calls, because each of them filters another tab and
        // overwrites m_lockShopItem. Reloading last leaves the locked list matching the current
        // tab.
        ReloadItems(_currentType);

        _HighlightMenuButton(_currentType);
        _HideMenuTip(_currentType);
    }

    /// <summary>
    /// Sets the red dot of the one menu child whose 1-based position equals the enum's int value.
    /// If no child matches, nothing changes.
    /// </summary>
    private void InitMenuTip(BuildingShopTab type)
    {
        var count = this.Find("menu").childCount;
        for (var i = 0; i < count; i++)
        {
            var index = i + 1;
            if (index != (int) type)
            {
                continue;
            }

            var redPoint = this.Find(string.Format("menu/menu_{0}/red_point", index));
            var data = FilterDataWithType(type);
            this.SetActive(redPoint, TCoreSystem<BuildingSys>.Instance.IsShowTip(data));
        }
    }

    /// <summary>
    /// A tap on empty scene space closes the shop and announces the close to listeners.
    /// </summary>
    private void OnTapEmptyEvent(TapSceneEvent evt)
    {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        TCoreSystem<UISys>.Instance.CloseWindow(this);

        CloseShopWindowEvent e = GameEvents.Get<CloseShopWindowEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    /// <summary>
    /// Only a home base upgrade matters here. GetCellView reads building limits at the home base
    /// level, so the current tab is reloaded to show the new maximums.
    /// </summary>
    private void OnBuildingUpgradeCompletedEvent(BuildingUpgradeCompletedEvent evt)
    {
        Building homeBase = TCoreSystem<BuildingSys>.Instance.GetHomeBase();
        if (evt.Building.m_SerialID == homeBase.m_SerialID)
        {
            ReloadItems(_currentType);
        }
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        // Removes the same two listeners that OnOpenWindow adds, so repeated open and close cycles
        // do not stack handlers.
        TCoreSystem<EventSys>.Instance.RemoveListener<TapSceneEvent>(OnTapEmptyEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<BuildingUpgradeCompletedEvent>(OnBuildingUpgradeCompletedEvent);

        EnhanceScrollerExtend.NotifyVisibleCellHided(m_scroller);
    }

    private void ReloadItems(BuildingShopTab type)
    {
        m_dataList = FilterDataWithType(type);
        SortDataByShopId(m_dataList);
        
        m_scroller.ReloadData(false);
        _currentType = type;
    }

    /// <summary>
    /// An entry belongs to the tab when shopTab equals the tab's int. It is locked when lockLevel
    /// is above RoleLevel. For example, lockLevel 5 is locked at role level 4 and unlocked at role
    /// level 5.
    /// </summary>
    private List<ResBuildingShop> FilterDataWithType(BuildingShopTab type)
    {
        m_lockShopItem.Clear();
        var list = new List<ResBuildingShop>();
        for (var i = 0; i < buildingShopList.Count; i++)
        {
            var shopItemData = buildingShopList[i];
            if (shopItemData.shopTab == ((int) type))
            {
                if (shopItemData.lockLevel > TCoreSystem<RoleSys>.Instance.RoleLevel)
                {
                    m_lockShopItem.Add(shopItemData);
                }
                else
                {
                    list.Add(shopItemData);                    
                }
            }
        }

        SortDataByShopId(m_lockShopItem);
        return list;
    }

    /// <summary>
    /// In-place exchange sort, ascending by sortId. With [3,1,2], pass 0 swaps to [1,3,2], then
    /// pass 1 swaps to [1,2,3].
    /// </summary>
    private void SortDataByShopId(List<ResBuildingShop> shopDatas)
    {
        for (var a = 0; a < shopDatas.Count; a++)
        {
            for (var b = a + 1; b < shopDatas.Count; b++)
            {
                if (shopDatas[b].sortId < shopDatas[a].sortId)
                {
                    var temp = shopDatas[b];
                    shopDatas[b] = shopDatas[a];
                    shopDatas[a] = temp;
                }
            }
        }
    }

    public override void OnBeginDrag(PointerEventData eventData, GameObject sender, object data)
    {
    }

    public override void OnDrag(PointerEventData eventData, GameObject sender, object data)
    {
    }

    public override void OnEndDrag(PointerEventData eventData, GameObject sender, object data)
    {
    }

    private void OnSelectBuildingShopItem(ResBuildingShop shop)
    {
        // When BuildingSys refuses the build, the click is ignored and no tip is shown.
        if (!TCoreSystem<BuildingSys>.Instance.CheckCanBuild(shop.ID))
        {
            return;
        }
        
        var has = TCoreSystem<BagSys>.Instance.GetItemNumByID(shop.pricetype);
        // The price is compared with the bag count of the item named by pricetype. Currency id
        // 10000 gets one tip text, and any other currency gets another.
        if (shop.price > has)
        {
            if (shop.pricetype == 10000)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100009));
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(100010));
            }

            return;
        }

        // The window closes only after a successful check, once the build request has been
        // published.
        PrepareBuildEvent evt = GameEvents.Get<PrepareBuildEvent>();
        evt.Info = shop;
        TCoreSystem<EventSys>.Instance.Publish(evt);

        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    private Vector3 ScreenToUIWorldPosition(Vector2 screenPos)
    {
        var uiCamera = TCoreSystem<MainLandSys>.Instance.UICamera;
        return uiCamera.ScreenToWorldPoint(screenPos);
    }

    public void OnSelectManufactoryBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        // Clicking the tab already shown only plays the sound.
        if (_currentType != BuildingShopTab.Production)
        {
            ReloadItems(BuildingShopTab.Production);
            _HighlightMenuButton(BuildingShopTab.Production);
            _HideMenuTip(BuildingShopTab.Production);
        }
    }

    public void OnSelectResourceBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (_currentType != BuildingShopTab.Resource)
        {
            ReloadItems(BuildingShopTab.Resource);
            _HighlightMenuButton(BuildingShopTab.Resource);
            _HideMenuTip(BuildingShopTab.Resource);
        }
    }

    public void OnSelectStorageBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (_currentType != BuildingShopTab.Miscellaneous)
        {
            ReloadItems(BuildingShopTab.Miscellaneous);
            _HighlightMenuButton(BuildingShopTab.Miscellaneous);
            _HideMenuTip(BuildingShopTab.Miscellaneous);
        }
    }

    public void OnSelectDecorationBtn()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (_currentType != BuildingShopTab.Ornamental)
        {
            ReloadItems(BuildingShopTab.Ornamental);
            _HighlightMenuButton(BuildingShopTab.Ornamental);
            _HideMenuTip(BuildingShopTab.Ornamental);
        }
    }

    /// <summary>
    /// Turns on the "select" marker of only the menu child whose 1-based position equals the tab's
    /// int, and turns off all the others.
    /// </summary>
    private void _HighlightMenuButton(BuildingShopTab type)
    {
        var count = this.Find("menu").childCount;
        for (var i = 0; i < count; i++)
        {
            var index = i + 1;
            this.SetActive(this.Find(string.Format("menu/menu_{0}/select", index)), (int)type == index);
        }
    }

    private void _HideMenuTip(BuildingShopTab type)
    {
        var count = this.Find("menu").childCount;
        for (int i = 0; i < count; i++)
        {
            var index = i + 1;
            if (index != (int) type)
            {
                continue;
            }

            // When the red dot is already hidden, the loop stops and no tip hiding or refresh
            // event happens.
            var redPoint = this.Find(string.Format("menu/menu_{0}/red_point", index));
            if (!redPoint.gameObject.activeSelf)
            {
                break;
            }

            this.SetActive(redPoint, false);
            // Filters the same tab that was just reloaded, so m_lockShopItem stays consistent with
            // the list on screen.
            var data = FilterDataWithType(type);
            TCoreSystem<BuildingSys>.Instance.HideTipByBuildingType(data);
            RefreshShopTipEvent evt = GameEvents.Get<RefreshShopTipEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        }
    }

    /// <summary>
    /// Unlocked entries plus locked ones. For example, 3 unlocked and 2 locked give 5 cells.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        var cnt1 = m_dataList != null ? m_dataList.Count : 0;
        var cnt2 = m_lockShopItem != null ? m_lockShopItem.Count : 0;
        return cnt1 + cnt2;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell uses the same fixed size.
        return 194;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The home base level selects the building limit used for the count shown on each unlocked
        // cell.
        var homeBase = TCoreSystem<BuildingSys>.Instance.GetHomeBase();
        var homeBaseBuilding = homeBase.GetActorComponent<HomeBaseBuilding>();

        var cellView = scroller.GetCellView(m_itemPrefab, dataIndex) as ShoppingItemViewComponent;

        // Cells below the unlocked count render as buildable. Later cells map into the locked
        // list: with 3 unlocked entries, cellIndex 4 reads m_lockShopItem[1].
        if (cellIndex < m_dataList.Count)
        {
            var dt = m_dataList[dataIndex];
            var existingNumber = TCoreSystem<BuildingSys>.Instance.GetExistingNumberOfBuildingCfgId(dt.ID);
            var buildingLimit = homeBaseBuilding.GetBuildingLimit(dt.ID, homeBase.Info.Level);
            var maxNumber = buildingLimit.num;

            cellView.Render(dt, existingNumber, maxNumber);
            cellView.onSelectBuildingItem = OnSelectBuildingShopItem;
        }
        else
        {
            var shopData = m_lockShopItem[cellIndex - m_dataList.Count];
            cellView.Render(shopData);
            // Locked cells get no callback, so clicking them only plays the click sound.
            cellView.onSelectBuildingItem = null;
        }

        return cellView;
    }

    private void OnRecycleCell(EnhancedScrollerCellView c)
	{
		var cellview = c as ShoppingItemViewComponent;
        cellview.onSelectBuildingItem = null;
	}

	private void OnActiveCell(EnhancedScrollerCellView cell, int index)
	{
	}
}
