/*
 * Shows auction listings for one equipment category at a time (weapons, equipment or decorations),
 * fetching each category from TradeSys and caching it per category. Server results are merged into
 * m_tradeInfoDic by equip ID. _ReloadWithMajorType then filters the cached list through the
 * current tab's EquipmentFilter into m_filteredTradeinfoList, which the scroller delegate methods
 * read to build rows of several items each. Tabs, race toggles and slot toggles all end in that
 * reload; race choices carry across tabs while slot choices stay per tab. OnOpenWindow clears the
 * cache and subscribes to trade events, which OnWindowClosed removes.
 */
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HandleTradeWindow : BaseWindow, IEnhancedScrollerDelegate, IExecuteLastWindowFunc, IStackableWindow
{
    public class OpenParams
    {
        public EquipMajorType MajorType;
        public EquipRaceType RaceType;
        public List<int> FilterTypes;
        public Action<int> callBack;
    }

    private ScrollRect m_scrollView = null;
    private EnhancedScroller m_enhancedScroller = null;
    /// <summary>
    /// Each instance of this prefab is one scroller row, and its child count is the number of
    /// listings per row used by GetNumberOfCells and GetCellView.
    /// </summary>
    private TradeItemCellEnhanceComponent m_tradeItemPrefab;
    private GameObject m_filterTogglePrefab;

    private Toggle m_terranToggle;
    private Toggle m_mechanicalToggle;
    
    private Transform m_filterTogglesParentTr = null;
    /// <summary>
    /// Always points at one of the three tab filters below; the reload, race toggle and slot toggle
    /// handlers all read and edit it.
    /// </summary>
    private EquipmentFilter m_currentFilter = null;
    /// <summary>
    /// One filter per tab, so slot selections made on a tab survive switching away and back.
    /// </summary>
    private EquipmentFilter m_weaponTypeFilter = null;
    private EquipmentFilter m_equipTypeFilter = null;
    private EquipmentFilter m_decorationTypeFilter = null;

    private Transform tr = null;
    private Transform m_tabsParentTr = null;
    
    /// <summary>
    /// Cached listings per category, merged by FiltDataList and cleared on every open.
    /// </summary>
    private Dictionary<EquipMajorType, List<TradeInfo>> m_tradeInfoDic;
    /// <summary>
    /// Equip IDs kept parallel to m_tradeInfoDic: position i here holds the ID of entry i there,
    /// which lets FiltDataList find an existing listing with IndexOf.
    /// </summary>
    private Dictionary<EquipMajorType, List<int>> m_tradeInfoIndexDic;
    /// <summary>
    /// Set false on open and true after a successful data response; OnClickMyTrade checks it.
    /// </summary>
    private bool m_canConnectAuction = true;
    private EquipMajorType m_currentMajorType = EquipMajorType.Weapon;
    /// <summary>
    /// What the scroller shows: the current category's cached listings that pass the current filter
    /// and have a positive count.
    /// </summary>
    private List<TradeInfo> m_filteredTradeinfoList = new List<TradeInfo>();

    // 控制是否请求数据
    private bool m_isSelectWeapon;
    private bool m_isSelectEquipment;
    private bool m_isSelectDecoration;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        tr = transform;
        m_weaponTypeFilter = new EquipmentFilter();
        m_equipTypeFilter = new EquipmentFilter();
        m_decorationTypeFilter = new EquipmentFilter();
        // Weapon is the starting tab, matching the initial m_currentMajorType.
        m_currentFilter = m_weaponTypeFilter;

        m_tradeInfoDic = new Dictionary<EquipMajorType, List<TradeInfo>>();
        m_tradeInfoIndexDic = new Dictionary<EquipMajorType, List<int>>();

        m_terranToggle = UIUtility.GetComponentFromChild<Toggle>(tr, "panel/right/choose/Terran");
        m_mechanicalToggle = UIUtility.GetComponentFromChild<Toggle>(tr, "panel/right/choose/Mechanical");

        m_filterTogglesParentTr = tr.FindChild("panel/right/choose/TypeToggleContainer");
        m_tabsParentTr = tr.FindChild("panel/menu");
        // Race toggles only edit the current filter and re-filter cached data; they make no server
        // request.
        m_terranToggle.onValueChanged.AddListener(OnToggle_Tarran);
        m_mechanicalToggle.onValueChanged.AddListener(OnToggle_Mechanical);

        // line
        m_scrollView = UIUtility.GetComponentFromChild<ScrollRect>(tr, "panel/right/Scroll View");
        m_enhancedScroller = m_scrollView.GetComponent<EnhancedScroller>();
        m_enhancedScroller.Delegate = this;
        
        // AddNextPage, handed to this scroller hook, re-requests the current category and relies
        // on FiltDataList to merge, so overlapping results do not duplicate rows.
        m_enhancedScroller.scrollerOut = AddNextPage;

        m_tradeItemPrefab = GameUtils.LoadResource<TradeItemCellEnhanceComponent>("UI/Item/Trade/TradeItem.prefab");
        m_filterTogglePrefab = GameUtils.LoadResource<GameObject>("UI/Item/EquipmentStore/FilterToggle.prefab");

        RegistBtnAction("panel/menu/weapon", OnSelect_ShowWeapon);
        RegistBtnAction("panel/menu/equipment", OnSelect_ShowEquipment);
        RegistBtnAction("panel/menu/jewelry", OnSelect_ShowDecoration);

        SetLabel("panel/right/title", TextData.GetText(1304));
        SetLabel("panel/menu/weapon/label", TextData.GetText(1305));
        SetLabel("panel/menu/weapon/select/label", TextData.GetText(1305));
        SetLabel("panel/menu/equipment/label", TextData.GetText(1306));
        SetLabel("panel/menu/equipment/select/label", TextData.GetText(1306));
        SetLabel("panel/menu/jewelry/label", TextData.GetText(1307));
        SetLabel("panel/menu/jewelry/select/label", TextData.GetText(1307));
        SetLabel("panel/right/choose/Terran/Label", TextData.GetText(1308));
        SetLabel("panel/right/choose/Mechanical/Label", TextData.GetText(1309));
        // UE-4057
        SetLabel("panel/entrance/label", TextData.GetText(1319));
        
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }
    
    /// <summary>
    /// Builds the default filter state: the current filter is reset and given the races whose
    /// toggles are on, then each of the three tab filters is passed to
    /// HandleEquipmentStoreWindow.FillFilterSubTypes with its category.
    /// </summary>
    private void InitFilter()
    {
        m_currentFilter.Reset();
        if (m_mechanicalToggle.isOn) { m_currentFilter.RaceTyps.Add((int) EquipRaceType.Mechanical);}
        if (m_terranToggle.isOn) { m_currentFilter.RaceTyps.Add((int) EquipRaceType.Terran);}
       
        HandleEquipmentStoreWindow.FillFilterSubTypes(m_weaponTypeFilter, EquipMajorType.Weapon);
        HandleEquipmentStoreWindow.FillFilterSubTypes(m_equipTypeFilter, EquipMajorType.Equip);
        HandleEquipmentStoreWindow.FillFilterSubTypes(m_decorationTypeFilter, EquipMajorType.Decoration);
    }

    /// <summary>
    /// Clearing both caches and setting all three request flags makes each open fetch fresh data
    /// for whichever tab is shown. If the first parameter is a
    /// HandleEquipmentStoreWindow.OpenParams, the filter is narrowed to that item's race and slot
    /// and its category is fetched directly; otherwise the weapon tab opens using the race toggles'
    /// current state.
    /// </summary>
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // Stays false until RequestTradeData succeeds, so until then the own-trades button only
        // shows a tip.
        m_canConnectAuction = false;

        m_tradeInfoDic.Clear();
        m_tradeInfoIndexDic.Clear();
        m_isSelectWeapon = true;
        m_isSelectEquipment = true;
        m_isSelectDecoration = true;

        HandleEquipmentStoreWindow.OpenParams openParams = null;
        // A missing first argument, or one of another type, leaves openParams null and takes the
        // default branch.
        if (theParams.Length >= 1)
        {
            openParams = theParams[0] as HandleEquipmentStoreWindow.OpenParams;
        }
        if (openParams != null)
        {
            InitFilter(openParams);
            _LayoutSlotToggles(openParams.MajorType, m_currentFilter.FilterTypes);

            SetTabSelected(openParams.MajorType);
            RequestTradeData(openParams.MajorType, list =>
            {
                _ReloadWithMajorType(openParams.MajorType);
            });
        }
        else
        {
            InitFilter();
            OnSelect_ShowWeapon(null);
        }

        // Paired with the RemoveListener calls in OnWindowClosed.
        TCoreSystem<EventSys>.Instance.AddListener<TradeItemEditedEvent>(OnTradeItemEditedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<TradeBuySuccessEvent>(OnTradeBuySuccessEvent);
    }

    /// <summary>
    /// Routes a category to its tab handler; All has no tab of its own and shows weapons, and any
    /// other value does nothing.
    /// </summary>
    void ShowEquipByEquipType(EquipMajorType type)
    {
        switch (type)
        {
            case EquipMajorType.All:
            case EquipMajorType.Weapon:
                OnSelect_ShowWeapon(null);
                break;
            case EquipMajorType.Equip:
                OnSelect_ShowEquipment(null);
                break;
            case EquipMajorType.Decoration:
                OnSelect_ShowDecoration(null);
                break;
        }
    }

    /// <summary>
    /// Fills every tab's slots, then makes the clicked item's tab filter current and resets it to
    /// that item's single race and slot. Any race toggles left on are dropped from this filter.
    /// </summary>
    void InitFilter(HandleEquipmentStoreWindow.OpenParams openParams)
    {
        InitFilter();
        // 固定只显示所点击装备的分类
        m_currentFilter = openParams.MajorType == EquipMajorType.Equip ? m_equipTypeFilter
            : openParams.MajorType == EquipMajorType.Decoration ? m_decorationTypeFilter : m_weaponTypeFilter;
        m_currentFilter.Reset();
        m_currentFilter.RaceTyps.Add((int) openParams.RaceType);
        m_currentFilter.FilterTypes.Add(openParams.FilterType);
    }

    void OnTradeItemEditedEvent(TradeItemEditedEvent evt)
    {
        // A listing edited elsewhere triggers a re-fetch of the current category.
        RefreshCurrentData();
    }

    void OnTradeBuySuccessEvent(TradeBuySuccessEvent evt)
    {
        // Fetches fresh info for the bought equip only and swaps it into the current category's
        // cache at the entry with the same equip ID; because the ID is unchanged,
        // m_tradeInfoIndexDic stays aligned. A failed request only logs, and a listing not found
        // in the current category causes no reload.
        TCoreSystem<TradeSys>.Instance.RequestTradeInfoForEquip(evt.userEquip, (succ, errmsg, tradeInfo) =>
        {
            if (!succ)
            {
                Debug.LogError(errmsg);
                return;
            }
            var tradeInfoList = m_tradeInfoDic[m_currentMajorType];
            for (int i = 0; i < tradeInfoList.Count; i++)
            {
                if (tradeInfo.GoodsInfo.Equip.Equip.ID == tradeInfoList[i].GoodsInfo.Equip.Equip.ID)
                {
                    tradeInfoList[i] = tradeInfo;
                    
                    // UE-3637
                    // 刷新一下列表, 因为卖出的已经没有了, 查看出数量限制, 装备升级了也影响
                    _ReloadWithMajorType(m_currentMajorType, false);
                    return;
                }
            }
        });
    }

    // 刷新当前数据
    // UE-3889
    void RefreshCurrentData()
    {
        // Re-fetched listings are merged into the cache, so edited entries replace their old rows
        // instead of being appended.
        RequestTradeData(m_currentMajorType, list =>
        {
            _ReloadWithMajorType(m_currentMajorType, true);
        });
    }

    /// <summary>
    /// Requests go per category and the cache is keyed by category, so All is rejected. On success
    /// the results are merged into the cache before the callback runs, letting the callback reload
    /// straight from m_tradeInfoDic; on failure it only logs and the callback is not called.
    /// </summary>
    void RequestTradeData(EquipMajorType majorType, Action<List<TradeInfo>> callback = null)
    {
        if (majorType == EquipMajorType.All)
        {
            Debug.LogError("major type: All not supported");
            return;
        }

        TCoreSystem<TradeSys>.Instance.RequestTradeItems((int) majorType, (succ, errmsg, itemList) =>
        {
            if (!succ)
            {
                Debug.LogError(errmsg);
                return;
            }

            FiltDataList(majorType, itemList);

            // Set after any successful response, even one with an empty list.
            m_canConnectAuction = true;
            callback(itemList);
        });
    }

    /// <summary>
    /// Keeps one list and one ID list per type in step. A listing whose equip ID is already cached
    /// replaces the cached entry, so repeated pages or refreshes never duplicate rows.
    /// </summary>
    void FiltDataList(EquipMajorType type, List<TradeInfo> list)
    {
        if (!m_tradeInfoDic.ContainsKey(type))
        {
            m_tradeInfoDic.Add(type, new List<TradeInfo>());
        }
        if (!m_tradeInfoIndexDic.ContainsKey(type))
        {
            m_tradeInfoIndexDic.Add(type, new List<int>());
        }

        for (int i = 0; i < list.Count; i++)
        {
            // Linear search of the ID list: with cached IDs [5, 9], an incoming listing with ID 9
            // gives index 1 and overwrites entry 1, while ID 12 gives -1 and is appended to both
            // lists.
            int index = m_tradeInfoIndexDic[type].IndexOf(list[i].GoodsInfo.Equip.Equip.ID);
            if (index >= 0)
            {
                m_tradeInfoDic[type][index] = list[i];
                continue;
            }
            m_tradeInfoIndexDic[type].Add(list[i].GoodsInfo.Equip.Equip.ID);
            m_tradeInfoDic[type].Add(list[i]);
        }
    }

    /// <summary>
    /// Switching tabs clears TradeSys's auction item index, marks the tab, swaps in the weapon
    /// filter while keeping the race selection, and rebuilds slot toggles from that filter's saved
    /// types. The first visit since open fetches from the server; later visits reload from the
    /// cache.
    /// </summary>
    public void OnSelect_ShowWeapon(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<TradeSys>.Instance.SetAuctionItemIndex(null);
        SetTabSelected(EquipMajorType.Weapon);
        SetCurrentFilter(m_weaponTypeFilter);
        _LayoutSlotToggles(EquipMajorType.Weapon, m_currentFilter.FilterTypes);
        if (m_isSelectWeapon)
        {
            RequestTradeData(EquipMajorType.Weapon, list => _ReloadWithMajorType(EquipMajorType.Weapon));
            m_isSelectWeapon = false;
        }
        else
        {
            _ReloadWithMajorType(EquipMajorType.Weapon);
        }
    }

    /// <summary>
    /// Same steps as the weapon tab; it fetches whenever m_isSelectEquipment is set and otherwise
    /// reloads from the cache.
    /// </summary>
    public void OnSelect_ShowEquipment(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<TradeSys>.Instance.SetAuctionItemIndex(null);
        SetTabSelected(EquipMajorType.Equip);
        SetCurrentFilter(m_equipTypeFilter);
        _LayoutSlotToggles(EquipMajorType.Equip, m_currentFilter.FilterTypes);
        if (m_isSelectEquipment)
        {
            RequestTradeData(EquipMajorType.Equip, list => _ReloadWithMajorType(EquipMajorType.Equip));
        }
        else
        {
            _ReloadWithMajorType(EquipMajorType.Equip);
        }
    }

    /// <summary>
    /// Same steps as the weapon tab; it fetches whenever m_isSelectDecoration is set and otherwise
    /// reloads from the cache.
    /// </summary>
    public void OnSelect_ShowDecoration(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<TradeSys>.Instance.SetAuctionItemIndex(null);
        SetTabSelected(EquipMajorType.Decoration);
        SetCurrentFilter(m_decorationTypeFilter);
        _LayoutSlotToggles(EquipMajorType.Decoration, m_currentFilter.FilterTypes);
        if (m_isSelectDecoration)
        {
            RequestTradeData(EquipMajorType.Decoration, list => _ReloadWithMajorType(EquipMajorType.Decoration));
        }
        else
        {
            _ReloadWithMajorType(EquipMajorType.Decoration);
        }
    }

    /// <summary>
    /// Moves the race selection from the old filter onto the new one, so race toggle state follows
    /// the user across tabs while each tab keeps its own slot types.
    /// </summary>
    private void SetCurrentFilter(EquipmentFilter filter)
    {
        var raceTypes = m_currentFilter.RaceTyps;
        m_currentFilter = filter;
        m_currentFilter.RaceTyps = raceTypes;
    }

    /// <summary>
    /// Menu child i (counting from 0) gets its select marker when the category's numeric value is i
    /// + 1, so the menu's children must be ordered by enum value starting at 1, and each must have
    /// a child named select.
    /// </summary>
    private void SetTabSelected(EquipMajorType type)
    {
        var count = m_tabsParentTr.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tab = m_tabsParentTr.GetChild(i);
            GameObject selectGo = tab.Find("select").gameObject;
            if (i + 1 == (int) type)
            {
                selectGo.SetActive(true);
            }
            else
            {
                selectGo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the slot toggles from scratch. Old toggles are removed after Clean is called on
    /// their view; then one toggle is created per filter type of the category, checked when its
    /// type is in selectedFilterTypeSet and wired to OnTypeFilterChanged. All has no slot toggles
    /// and just hides the container.
    /// </summary>
    private void _LayoutSlotToggles(EquipMajorType type, HashSet<int> selectedFilterTypeSet)
    {
        if (type == EquipMajorType.All)
        {
            m_filterTogglesParentTr.gameObject.SetActive(false);
        }
        else
        {
            m_filterTogglesParentTr.gameObject.SetActive(true);
            GameUtils.RemoveChildren(m_filterTogglesParentTr, childGo =>
            {
                var ftv = childGo.GetComponent<TypeFilterToggleView>();
                if (ftv != null)
                {
                    ftv.Clean();
                }
            });
            var types = HandleEquipmentStoreWindow.GetFilterTypes(type);
            for (int i = 0; i < types.Count; i++)
            {
                EquipFilterType ft = types[i];
                GameObject childGo = GameUtils.InstantiateGameObject(m_filterTogglePrefab, m_filterTogglesParentTr);
                TypeFilterToggleView v = childGo.GetComponent<TypeFilterToggleView>();
                v.Type = ft;
                v.Render(HandleEquipmentStoreWindow.GetTextForFilterType(ft), selectedFilterTypeSet.Contains((int) ft));
                v.SetListener(OnTypeFilterChanged);
            }
        }
    }

    void OnTypeFilterChanged(TypeFilterToggleView v, bool value)
    {
        // UE-3556
        int filterType = ((int) v.Type);
        // Only the current tab's filter is changed; other tabs keep their own slot selections.
        if (value)  
        {
            if (!m_currentFilter.FilterTypes.Contains(filterType))
            {
                m_currentFilter.FilterTypes.Add(filterType);
            }
        }
        else
        {
            m_currentFilter.FilterTypes.Remove(filterType);
        }
        // 这里是在当前加载过后的信息里面进行筛选, 服务器有类型filter
        _ReloadWithMajorType(m_currentMajorType);
    }

    void OnSelectTradeItem(BaseSelectableCellView<TradeInfo> cell, TradeInfo data)
    {
        // Opens the buy window on the dynamic layer with the selected listing as its argument.
        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_buy_window", true, UILayer.Dynamic, data);
    }

    public void OnClickMyTrade()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Opens the own-trades window only after a successful trade data response since this
        // window opened.
        if (m_canConnectAuction)
        {
            TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_oneself_ui_window", true, UILayer.Dynamic);
        }
        else
        {
            TCoreSystem<UISys>.Instance.ShowTip("fail to connect Auction");
        }
    }

    /// <summary>
    /// Constant key for window stacking, the same for every instance.
    /// </summary>
    public string GetStackKey()
    {
        return "Trade";
    }

    /// <summary>
    /// Adds or removes Terran in the current filter's race set, which SetCurrentFilter carries
    /// across tabs, then re-filters cached data without a request.
    /// </summary>
    public void OnToggle_Tarran(bool selected)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        var raceType = (int) EquipRaceType.Terran;
        if (selected)
        {
            if (!m_currentFilter.RaceTyps.Contains(raceType))
            {
                m_currentFilter.RaceTyps.Add(raceType);
            }
        }
        else
        {
            if (m_currentFilter.RaceTyps.Contains(raceType))
            {
                m_currentFilter.RaceTyps.Remove(raceType);
            }
        }
        _ReloadWithMajorType(m_currentMajorType);
    }

    /// <summary>
    /// Mechanical counterpart of OnToggle_Tarran.
    /// </summary>
    public void OnToggle_Mechanical(bool selected)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        var raceType = (int) EquipRaceType.Mechanical;
        if (selected)
        {
            if (!m_currentFilter.RaceTyps.Contains(raceType))
            {
                m_currentFilter.RaceTyps.Add(raceType);
            }
        }
        else
        {
            if (m_currentFilter.RaceTyps.Contains(raceType))
            {
                m_currentFilter.RaceTyps.Remove(raceType);
            }
        }
        _ReloadWithMajorType(m_currentMajorType);
    }

    /// <summary>
    /// Records the category as current even if nothing is cached for it, in which case it returns
    /// before touching the filtered list or the scroller. Otherwise it rebuilds
    /// m_filteredTradeinfoList from the cache, dropping listings with a count of zero or less; All
    /// is checked by race only, other categories by the full filter. flag is passed through to the
    /// scroller's ReloadData.
    /// </summary>
    private void _ReloadWithMajorType(EquipMajorType type, bool flag = false)
    {
        m_currentMajorType = type;
        List<TradeInfo> listToLayout = null;
        if (m_tradeInfoDic.ContainsKey(type))
        {
            listToLayout = m_tradeInfoDic[type];
        }
        if (listToLayout == null)
        {
            return;
        }
        m_filteredTradeinfoList.Clear();
        // 重新加载数据
        for (int i = 0; i < listToLayout.Count; ++i)
        {
            var tradeInfo = listToLayout[i];
            var equip = tradeInfo.GoodsInfo.Equip;

            if (equip.Count <= 0)
            {
                continue;
            }

            if (m_currentMajorType != EquipMajorType.All)
            {
                if (!m_currentFilter.IsSatisfy(equip))
                {
                    continue;
                }
            }
            else
            {
                if (!m_currentFilter.IsRaceSatisfy(equip))
                {
                    continue;
                }
            }
            m_filteredTradeinfoList.Add(tradeInfo);
        }
        m_enhancedScroller.ReloadData(flag);
    }

    public override void OnWindowClosed()
    {
        base.OnWindowClosed();

        // Removes the two trade event listeners added in OnOpenWindow.
        TCoreSystem<EventSys>.Instance.RemoveListener<TradeItemEditedEvent>(OnTradeItemEditedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<TradeBuySuccessEvent>(OnTradeBuySuccessEvent);
    }

    void AddNextPage()
    {
        // Merged results keep existing rows in place and append only new equip IDs.
        RequestTradeData(m_currentMajorType, list => { _ReloadWithMajorType(m_currentMajorType, true); });
    }

    #region implementations of IEnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Rows needed to hold every filtered listing, with the row prefab's child count as items
        // per row, rounded up: 7 listings and 3 slots per row give 7 / 3 = 2 remainder 1, so 3
        // rows.
        var res = m_filteredTradeinfoList.Count / m_tradeItemPrefab.transform.childCount;
        var mod = m_filteredTradeinfoList.Count % m_tradeItemPrefab.transform.childCount;
        return (mod != 0) ? res + 1 : res; //* 除不尽加一个
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row gets the same fixed size.
        return 258;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Row dataIndex starts at listing childCount * dataIndex, one listing per child slot: with
        // 3 slots, row 2 shows listings 6, 7 and 8, and with only 7 listings the slots for 7 and 8
        // are hidden. TradeItemCell is added to a slot the first time it is needed, and the
        // listener is set on each render because the scroller reuses row views.
        TradeItemCellEnhanceComponent cellView = scroller.GetCellView(m_tradeItemPrefab, dataIndex) as TradeItemCellEnhanceComponent;
        var childCount = cellView.transform.childCount;
        var baseIndex = childCount * dataIndex;

        for (int i = 0; i < childCount; i++)
        {
            Transform child = cellView.transform.GetChild(i);
            TradeItemCell cell = child.GetOrAddComponent<TradeItemCell>();
            if (baseIndex + i < m_filteredTradeinfoList.Count)
            {
                child.gameObject.SetActive(true);
                TradeInfo itemData = m_filteredTradeinfoList[baseIndex + i];
                cell.SetOnSelectListener(OnSelectTradeItem);
                cell.Render(itemData);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        return cellView;
    } 
    #endregion

    public void WindowOpenFunc()
    {
        // Publishes the last-window open event through EventSys; WindowCloseFunc does the same for
        // the close event.
        var open = GameEvents.Get<LastWindowOpenEvent>();
        TCoreSystem<EventSys>.Instance.Publish(open);
    }

    public void WindowCloseFunc()
    {
        var close = GameEvents.Get<LastWindowCloseEvent>();
        TCoreSystem<EventSys>.Instance.Publish(close);
    }
}
