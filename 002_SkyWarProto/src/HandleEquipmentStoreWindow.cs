/*
 * Runs the equipment store window. It lists the player's equipment with a nonzero available count
 * in a recycling scroller, narrowed by a major-type tab, slot toggles and two race toggles. Each
 * tab owns an EquipmentFilter of slot values, while the race set is handed from filter to filter
 * so the race choice survives tab switches. Every tab, toggle or trade change calls
 * _ReloadWithMajorType, which sorts, refilters and reloads the scroller; the scroller then builds
 * rows whose children are item cards. Opened with OpenParams, the window becomes a picker that
 * pins race and slot and hands the chosen item to a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EnhancedUI;

using EnhancedUI.EnhancedScroller;



public class HandleEquipmentStoreWindow : BuildingWindowBase , EnhancedUI.EnhancedScroller.IEnhancedScrollerDelegate
{
    /// <summary>
    /// Passed as the second open argument to switch the window into picking mode. A HeroLevel above
    /// zero flags items of higher level, FilterType is the single slot shown, and NeedFilter false
    /// skips pinning race and slot.
    /// </summary>
    public class OpenParams
    {
        public EquipMajorType MajorType;
        public EquipRaceType RaceType;
        public int HeroLevel;
        public int FilterType;

        public EquipmentStoreWindowCallBack callBack;
        public bool NeedFilter = true;
        public bool HideLeftUI = true;
    }
    /// <summary>
    /// Returning true accepts the pick and closes the window; false leaves it open for another
    /// pick.
    /// </summary>
    public delegate bool EquipmentStoreWindowCallBack(UserEquipment ueq);
    /// <summary>
    /// Tab last loaded; reloads from the toggles and from trade events reuse it.
    /// </summary>
    public EquipMajorType _currentMajorType = EquipMajorType.All;

    /// <summary>
    /// All player equipment, fetched once at creation and sorted in place on every reload.
    /// m_filteredEquipList is rebuilt on each reload and is what the scroller reads.
    /// </summary>
    List<UserEquipment> m_equipList;
    List<UserEquipment> m_filteredEquipList = new List<UserEquipment>();

    ScrollRect m_scrollView;
    EnhancedScroller m_enhancedScroller;

    Transform itemsParentTr;
    /// <summary>
    /// Row prefab whose child count sets how many item cards each scroller row holds.
    /// </summary>
    EquipmentStoreItemViewComponent itemPrefab;

    /// <summary>
    /// The reload tests items against _currentFilter, which is swapped to one of the three per-tab
    /// filters when a tab is chosen.
    /// </summary>
    EquipmentFilter _currentFilter;
    EquipmentFilter _weaponTypeFilter;
    EquipmentFilter _equipTypeFilter;
    EquipmentFilter _decorationTypeFilter;

    Toggle terranToggle;
    Toggle mechanicalToggle;


    Transform filterTogglesParentTr;
    GameObject filterTogglePrefab;

    Transform tabsParentTr;

    OpenParams m_params ;
    /// <summary>
    /// Runs once per window instance. It caches widgets, loads both prefabs, sets the localized
    /// labels, becomes the scroller delegate and creates the four empty filters. The race toggles
    /// are wired here, so their handlers stay attached across open and close.
    /// </summary>
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        m_equipList = TCoreSystem<EquipmentSys>.Instance.GetAllUserEquipments();

        m_scrollView = this.GetComponentFromChild<ScrollRect>("panelRight/right/Scroll View");
        itemsParentTr = m_scrollView.content;

        // The scroller calls back into GetNumberOfCells, GetCellViewSize and GetCellView.
        m_enhancedScroller = m_scrollView.GetComponent<EnhancedScroller>();
        m_enhancedScroller.Delegate = this;

        


        itemPrefab = GameUtils.LoadResource<EquipmentStoreItemViewComponent>("UI/Item/EquipmentStore/EquipStoreItem.prefab");


        terranToggle = this.GetComponentFromChild<Toggle>("panelRight/right/choose/Terran");
        mechanicalToggle = this.GetComponentFromChild<Toggle>("panelRight/right/choose/Mechanical");

        //步兵系 机械系

        filterTogglesParentTr = this.Find("panelRight/right/choose/TypeToggleContainer");


        // Each tab label exists in a normal and a selected state, so both are set.
        SetLabel("panelRight/right/menu/all/label", TextData.GetText(1324));
        SetLabel("panelRight/right/menu/all/select/label",  TextData.GetText(1324));

        SetLabel("panelRight/right/menu/weapon/label", TextData.GetText(1305));
        SetLabel("panelRight/right/menu/weapon/select/label", TextData.GetText(1305));
        SetLabel("panelRight/right/menu/equipment/label", TextData.GetText(1306));
        SetLabel("panelRight/right/menu/equipment/select/label", TextData.GetText(1306));
        SetLabel("panelRight/right/menu/jewelry/label", TextData.GetText(1307));
        SetLabel("panelRight/right/menu/jewelry/select/label",TextData.GetText(1307));
        SetLabel("panelRight/right/choose/Terran/Label", TextData.GetText(1308));
        SetLabel("panelRight/right/choose/Mechanical/Label", TextData.GetText(1309));

        // The children of this menu are the tab buttons that SetTabSelected walks by index.
        tabsParentTr = this.transform.FindChild("panelRight/right/menu");


        //just for filter
        _weaponTypeFilter = new EquipmentFilter();
        _equipTypeFilter = new EquipmentFilter();
        _decorationTypeFilter = new EquipmentFilter();

        _currentFilter = new EquipmentFilter();
        



        //Init Event
        terranToggle.onValueChanged.AddListener(OnToggle_Tarran);
        mechanicalToggle.onValueChanged.AddListener(OnToggle_Mechanical);


        filterTogglePrefab = GameUtils.LoadResource<GameObject>("UI/Item/EquipmentStore/FilterToggle.prefab");
    }

    /// <summary>
    /// A non-null second argument selects picking mode: the window stores the OpenParams, hides the
    /// left panel and shifts the right panel. Otherwise it shows the left panel and restores the
    /// offset. Filters are built before the toggles are laid out and the list is loaded, because
    /// the layout reads the filter's slot set and the reload reads the current filter.
    /// </summary>
    public override void OnOpenWindow(params object[] theParams)
    {
        m_currentBuilding = TCoreSystem<BuildingSys>.Instance.GetEquipmentStore();

        if (theParams.Length > 1 && theParams[1] != null)
        {
            BaseOnOpenWindow(theParams);
            // A second argument of any other type throws InvalidCastException here.
            m_params = (OpenParams)theParams[1];

            SetActive(Find("panelLeft/left"), false);
             
            var rightT = Find("panelRight/right") as RectTransform;
            rightT.anchoredPosition = new Vector2(-167.0f, rightT.anchoredPosition.y);
        }
        else
        {
            base.OnOpenWindow(theParams);


            SetActive(Find("panelLeft/left"), true);
            var rightT = Find("panelRight/right") as RectTransform;
            rightT.anchoredPosition = new Vector2(5.4f, rightT.anchoredPosition.y);
        }
        InitWindowdetail();
        if (m_params != null)
        {
            if(m_params.NeedFilter)
            {
                InitFilter(m_params);
            }
            else
            {
                InitFilter();
            }
            // In picking mode the tab and toggles follow MajorType from the parameters rather than
            // the last tab used.
            _LayoutSlotToggles(m_params.MajorType, _currentFilter.FilterTypes);
            _ReloadWithMajorType(m_params.MajorType);
            this.SetTabSelected(m_params.MajorType);
        }
        else
        {
            InitFilter();
            _LayoutSlotToggles(_currentMajorType, _currentFilter.FilterTypes);
            _ReloadWithMajorType(_currentMajorType);
            this.SetTabSelected(_currentMajorType);
        }

        ShowBuildingIconIfNeeds();

        // Paired with the removal in OnCloseWindow; each edited trade item reloads the list with
        // the current tab.
        TCoreSystem<EventSys>.Instance.AddListener<TradeItemEditedEvent>(this.OnTradeItemEditedEvent);
    }

    //提交物品之后事件响应
    void OnTradeItemEditedEvent( TradeItemEditedEvent evt)
    {
        //刷新界面
        _ReloadWithMajorType(_currentMajorType);
    }
    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        // Cleared so that a later open without parameters does not keep picking mode or the old
        // callback.
        m_params = null;
        TCoreSystem<EventSys>.Instance.RemoveListener<TradeItemEditedEvent>(OnTradeItemEditedEvent);
    }

    /// <summary>
    /// Resets the current filter, seeds its race set from the two race toggles, and makes sure each
    /// per-tab filter holds every slot of its type. Reset also clears the race set, which may be
    /// shared with a per-tab filter after SetCurrentFilter.
    /// </summary>
    void InitFilter()
    {
        _currentFilter.Reset();
        if (mechanicalToggle.isOn)
        {
            _currentFilter.RaceTyps.Add((int)EquipRaceType.Mech);
        }

        if (terranToggle.isOn)
        {
            _currentFilter.RaceTyps.Add((int)EquipRaceType.Human);
        }

        //wepaon filter
        FillFilterSubTypes(this._weaponTypeFilter, EquipMajorType.Weapon);
        FillFilterSubTypes(this._equipTypeFilter, EquipMajorType.Equip);
        FillFilterSubTypes(this._decorationTypeFilter, EquipMajorType.Decoration);


    }

    /// <summary>
    /// Adds any missing slot values for the major type and keeps those already present; All adds
    /// nothing. Equip, for example, adds Hat, Clothing, Trousers and Boots.
    /// </summary>
    public static void FillFilterSubTypes(EquipmentFilter filter,EquipMajorType type )
    {
        if (type == EquipMajorType.All)
            return;
        List<EquipFilterType> list = GetFilterTypes(type);
        for(int i=0;i<list.Count;++i)
        {
            EquipFilterType e = list[i];
            int ee = (int)e;
            if(! filter.FilterTypes.Contains ( ee))
            {
                filter.FilterTypes.Add((int)e);
            }
        }

    }

    /// <summary>
    /// Picking mode shows exactly one race and one slot, ignoring the race toggles; the other tabs
    /// keep all their slots.
    /// </summary>
    void InitFilter(OpenParams openParams)
    {
        InitFilter();
        // Resetting the chosen tab filter drops the slots that InitFilter() just added, so it
        // holds only the pinned slot and race until the next InitFilter() refills it.
        _currentFilter = openParams.MajorType == EquipMajorType.Equip ? _equipTypeFilter
            : openParams.MajorType == EquipMajorType.Decoration ? _decorationTypeFilter : _weaponTypeFilter;
        _currentFilter.Reset();
        _currentFilter.RaceTyps.Add((int)openParams.RaceType);
        _currentFilter.FilterTypes.Add(openParams.FilterType);
    }

    /// <summary>
    /// Rebuilds the slot toggle row for a tab. All hides the row and returns early, so the null set
    /// passed by OnSelect_ShowAll is never read. Otherwise the old toggles are cleaned and removed,
    /// and one toggle is created per slot, checked when that slot is in the given set.
    /// </summary>
    void _LayoutSlotToggles(EquipMajorType type , HashSet<int> selectedFilterTypeSet) 
    {
        if(type == EquipMajorType.All)
        {
            this.filterTogglesParentTr.gameObject.SetActive(false);
            return;
        }
        this.filterTogglesParentTr.gameObject.SetActive(true);
        // Remove Children
        GameUtils.RemoveChildren(this.filterTogglesParentTr,(GameObject childGo)=>{
            TypeFilterToggleView v =childGo.GetComponent<TypeFilterToggleView>();
            if(v != null)
            {
                v.Clean();
            }
        },false);

        List<EquipFilterType> list = GetFilterTypes(type);
        for(int i=0;i<list.Count ;++i)
        {
            EquipFilterType slot = list[i];
            GameObject childGo = GameUtils.InstantiateGameObject(this.filterTogglePrefab,this.filterTogglesParentTr);
            TypeFilterToggleView v =childGo.GetComponent<TypeFilterToggleView>();
            v.Type = slot ;
            // The checked state comes from the filter's slot set, so the toggles mirror what
            // IsSatisfy will test.
            v.Render(GetTextForFilterType(slot), selectedFilterTypeSet.Contains((int)slot));
            v.SetListener(OnTypeFilterChanged);
        }
    }

    /// <summary>
    /// Adds or removes the toggled slot in the current filter and reloads. If every slot is
    /// unchecked, the set is empty and IsSatisfy rejects every item on that tab.
    /// </summary>
    void OnTypeFilterChanged(TypeFilterToggleView v, bool value)
    {
        int type = (int)v.Type;
        if (value)
        {
            if (!_currentFilter.FilterTypes.Contains(type))
            {
                _currentFilter.FilterTypes.Add(type);
            }
        }
        else
        {
            _currentFilter.FilterTypes.Remove(type);
        }
        _ReloadWithMajorType(_currentMajorType);     
    }


    /// <summary>
    /// Both tables are built lazily on first use and are shared by all instances.
    /// </summary>
    static Dictionary<EquipMajorType, List<EquipFilterType>> MAJOR_TYPE_2_FILTER_TYPE_DICT = null;
    static Dictionary<EquipFilterType, string> FILTER_TYPE_NAME_DICT = null;
    /// <summary>
    /// Returns the cached slot list for a major type, or null for All; a type missing from the
    /// table throws KeyNotFoundException. Callers receive the cached list itself, so any change to
    /// it affects later calls.
    /// </summary>
    public static List<EquipFilterType> GetFilterTypes(EquipMajorType majorType)
    {
        if (majorType == EquipMajorType.All)
        {
            return null;
        }
        if(MAJOR_TYPE_2_FILTER_TYPE_DICT == null)
        {
            MAJOR_TYPE_2_FILTER_TYPE_DICT = new Dictionary<EquipMajorType, List<EquipFilterType>>();
            MAJOR_TYPE_2_FILTER_TYPE_DICT.Add(EquipMajorType.Weapon,new List<EquipFilterType>{
                    EquipFilterType.NearWeapon,
                    EquipFilterType.RemoteWeapon
                });
            MAJOR_TYPE_2_FILTER_TYPE_DICT.Add(EquipMajorType.Equip, new List<EquipFilterType>{
                    EquipFilterType.Hat,
                EquipFilterType.Clothing,
                EquipFilterType.Trousers,
			EquipFilterType.Boots,
            });

            MAJOR_TYPE_2_FILTER_TYPE_DICT.Add(EquipMajorType.Decoration, new List<EquipFilterType>
            {
                EquipFilterType.Necklace,
                    EquipFilterType.Medal,
                    EquipFilterType.Bracelet
                });
        }


        return MAJOR_TYPE_2_FILTER_TYPE_DICT[majorType];
    }

    /// <summary>
    /// Localized slot names are looked up on the first call and cached; a slot missing from the
    /// table throws KeyNotFoundException.
    /// </summary>
    public static string GetTextForFilterType(EquipFilterType filterType)
    {
        if(FILTER_TYPE_NAME_DICT == null)
        {
		    FILTER_TYPE_NAME_DICT = new Dictionary<EquipFilterType, string>();
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.NearWeapon, TextData.GetText(1310));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Necklace, TextData.GetText(1317));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Medal, TextData.GetText(1318));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Bracelet, TextData.GetText(1316));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Hat, TextData.GetText(1312));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Clothing, TextData.GetText(1313));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Trousers, TextData.GetText(1314));
		    FILTER_TYPE_NAME_DICT.Add(EquipFilterType.Boots, TextData.GetText(1315));
            FILTER_TYPE_NAME_DICT.Add(EquipFilterType.RemoteWeapon , TextData.GetText(1311));
		}

        return FILTER_TYPE_NAME_DICT[filterType];
    }
    

    /// <summary>
    /// Records the tab, sorts the full list, rebuilds the filtered list and reloads the scroller.
    /// When the equipment list is null, it only records the tab.
    /// </summary>
    void _ReloadWithMajorType(EquipMajorType type)
    {
        _currentMajorType = type;

      

        if (m_equipList == null)
        {
            return;
        }

        // Sorts by type, then by ID on ties. Types 2 and 1 put the type 1 item first; two type 1
        // items with IDs 7 and 5 come out as 5, then 7.
        IComparisonBuildSyntax<UserEquipment> comp =  ComparisonUtil.Create<UserEquipment> ((UserEquipment eq1, UserEquipment eq2) =>
        {
            return eq1.Equip.type - eq2.Equip.type;
        }).Join ( (UserEquipment eq1, UserEquipment eq2) =>
        {
            return eq1.Equip.ID - eq2.Equip.ID;
        });
        m_equipList.Sort(comp.GetComparer());

        m_filteredEquipList.Clear();
        for (int i = 0; i < m_equipList.Count; ++i)
        {
            UserEquipment equipment = m_equipList[i];

            // Items with none available are never listed, on any tab.
            if (equipment.AvailableCount == 0)
            {
                continue;
            }

            // On a specific tab an item must match the major type, a checked slot and a checked
            // race; on All only the race is tested.
            if (this._currentMajorType != EquipMajorType.All)
            {
                if (equipment.Equip.majortype != (int)this._currentMajorType)
                {
                    continue;
                }

                if (!this._currentFilter.IsSatisfy(equipment))
                {
                    continue;
                }
            }
            else
            {
                if (!this._currentFilter.IsRaceSatisfy(equipment))
                {
                    continue;
                }
            }

            m_filteredEquipList.Add(equipment);
        }

        m_enhancedScroller.ReloadData(false);
    }


    /// <summary>
    /// When a callback is set, its result decides whether the window closes. Without one, including
    /// picking mode with a null callback, the tip window opens with no equip-off action.
    /// </summary>
    void OnSelectEquipItemCell(BaseSelectableCellView<UserEquipment> cell, UserEquipment e)
    {
        if (m_params != null && m_params.callBack != null)
        {
            if (m_params.callBack(e))
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this, true);

            }

        }
        else
        {
            HandleEquipTipWindow.EquipTipParam tipParam = new HandleEquipTipWindow.EquipTipParam
            {
                m_tip_type = HandleEquipTipWindow.EquipTipType.none,
                m_equipment = e,
                m_equip_off_cbk = null  ,
            };

            TCoreSystem<UISys>.Instance.OpenWindow("cangku/cangku_equipment_tips_window", true, UILayer.Dynamic, tipParam);
        }
    }

    /// <summary>
    /// Turns on the select node only for the menu child whose index equals the enum value, so the
    /// i-th child is treated as the tab for value i. A child without a select node makes Find
    /// return null, and the access throws.
    /// </summary>
    void SetTabSelected(EquipMajorType type)
    {
        for(int i=0,count = this.tabsParentTr.childCount;i<count;++i)
        {
            Transform child= this.tabsParentTr.GetChild(i);
            GameObject childGo =child.Find("select").gameObject;
            if(i == (int)type)
            {
                childGo.SetActive(true);

            }
            else
            {
                childGo.SetActive(false);
            }
        }
        

    }

    public void OnSelect_ShowAll()
    {
        // All keeps the current filter, so its race set still governs the list.
        SetTabSelected(EquipMajorType.All);

        _LayoutSlotToggles(EquipMajorType.All , null);
        _ReloadWithMajorType(EquipMajorType.All);

        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    public void OnSelect_ShowWeapon()
    {
        
        SetTabSelected(EquipMajorType.Weapon);

        // Each tab handler follows the same order: mark the tab, swap the filter while keeping the
        // races, lay out the toggles from that filter's slots, then reload.
        SetCurrentFilter(_weaponTypeFilter);

        _LayoutSlotToggles(EquipMajorType.Weapon , _currentFilter.FilterTypes);
        _ReloadWithMajorType(EquipMajorType.Weapon);
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    public void OnSelect_ShowEquipment()
    {
        SetTabSelected(EquipMajorType.Equip);

        SetCurrentFilter(_equipTypeFilter);
        _LayoutSlotToggles(EquipMajorType.Equip , _currentFilter.FilterTypes);
        _ReloadWithMajorType(EquipMajorType.Equip);
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    public void OnSelect_ShowDecoration()
    {
        SetTabSelected(EquipMajorType.Decoration);
        
        SetCurrentFilter(_decorationTypeFilter);

        _LayoutSlotToggles(EquipMajorType.Decoration , _currentFilter.FilterTypes);
        _ReloadWithMajorType(EquipMajorType.Decoration);
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    /// <summary>
    /// Hands the current race set object to the new filter, so the race choice carries across tabs.
    /// Afterwards both filters reference the same set, and a Reset on either one clears the races
    /// for both.
    /// </summary>
    private void SetCurrentFilter( EquipmentFilter filter)
    {
        //保存已有的过滤器种族类型
        HashSet<int> set = this._currentFilter.RaceTyps;
        this._currentFilter = filter;
        this._currentFilter.RaceTyps = set;
    }

    /// <summary>
    /// Keeps the current filter's race set in step with the toggle and reloads. With both race
    /// toggles off, the set is empty and no item passes on any tab.
    /// </summary>
    public void OnToggle_Tarran(bool selected)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        const int type = (int)EquipRaceType.Human;
        if (selected)
        {
            if (!_currentFilter.RaceTyps.Contains(type))
            {
                _currentFilter.RaceTyps.Add(type);
            }
        }
        else
        {
            if (_currentFilter.RaceTyps.Contains(type))
            {
                _currentFilter.RaceTyps.Remove(type);
            }
        }

        _ReloadWithMajorType(_currentMajorType);
    }

    /// <summary>
    /// Works like the human toggle, for the mechanical race value.
    /// </summary>
    public void OnToggle_Mechanical(bool selected)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        const int type = (int)EquipRaceType.Mech;

        if (selected)
        {
            if (!_currentFilter.RaceTyps.Contains(type))
            {
                _currentFilter.RaceTyps.Add(type);
            }
        }
        else
        {
            if (_currentFilter.RaceTyps.Contains(type))
            {
                _currentFilter.RaceTyps.Remove(type);
            }
        }

        _ReloadWithMajorType(_currentMajorType);
    }

	//override
	protected override void OnClickUpgrade(Transform trans)
    {
        // Base handling runs first. A temporary building, or one that is already upgrading, opens
        // nothing; otherwise the upgrade window opens with this building.
        base.OnClickUpgrade(trans);
        
        if (m_currentBuilding.IsTempObject)
        {
            return;
        }

        var building_component = m_currentBuilding.GetActorComponent<BuildingComponent>();
        if( building_component.IsUpgrading)
        {
            Debug.LogError("is upgrading, cannot upgrade again");
            return;
        }
        TCoreSystem<UISys>.Instance.OpenWindow("cangku/equipment_cangku_upgrade_window", true, UILayer.Dynamic,m_currentBuilding);
    }

    /// <summary>
    /// The row count is the item count divided by the cards per row, rounded up. Ten items with 4
    /// cards per row give 2 full rows with 2 left over, so 3 rows; an empty list gives 0.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        int count = m_filteredEquipList.Count / this.itemPrefab.transform.childCount;
        int remain = m_filteredEquipList.Count % this.itemPrefab.transform.childCount;

        return remain == 0 ? count : count + 1;
    }

    /// <summary>
    /// Every row reports the same fixed size.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 284.0f;
    }

    /// <summary>
    /// Fills a recycled row. Row dataIndex starts at item dataIndex times the card count: with 4
    /// cards and 10 items, row 2 starts at item 8, shows items 8 and 9, and hides its last two
    /// cards. Cards get their component on first use.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        EquipmentStoreItemViewComponent item = scroller.GetCellView(this.itemPrefab, dataIndex) as EquipmentStoreItemViewComponent;
        int itemCount = item.transform.childCount;
        int index = itemCount * dataIndex;
        // build item
        for (int i = 0; i < itemCount; ++i)
        {
            var it = item.transform.GetChild(i);
            EquipmentStoreItemComponent storeItem = it.GetOrAddComponent<EquipmentStoreItemComponent>();
            if (index + i < m_filteredEquipList.Count)
            {
                it.gameObject.SetActive(true);
                var data = m_filteredEquipList[index + i];
                // The listener and the open parameters are applied on every reuse, because a
                // recycled card may previously have shown another item.
                storeItem.SetOnSelectListener(this.OnSelectEquipItemCell);
                storeItem.Render(data, this.m_params);
            }
            else
            {
                it.gameObject.SetActive(false);
            }
        }

        return item;
    }

	
}





/// <summary>
/// Holds the allowed slot values and race values as integer sets. An item passes only when its
/// value is in the set, so an empty set rejects every item.
/// </summary>
public class EquipmentFilter
{
    public HashSet<int> FilterTypes;
    public HashSet<int> RaceTyps;

    public EquipmentFilter()
    {
        FilterTypes = new HashSet<int>();
        RaceTyps = new HashSet<int>();
    }

    /// <summary>
    /// Both slot and race must be present. Slots {Hat} with races {Human} accept a human hat and
    /// reject human boots.
    /// </summary>
    public bool IsSatisfy(UserEquipment e)
    {
        if (!FilterTypes.Contains(e.Equip.slot))
        {
            return false;
        }

        if (!RaceTyps.Contains(e.Equip.racetype))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Used by the All tab, which ignores slots.
    /// </summary>
    public bool IsRaceSatisfy(UserEquipment e)
    {
        if(!RaceTyps.Contains(e.Equip.racetype))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears both sets in place; a race set shared through SetCurrentFilter is cleared for every
    /// filter that holds it.
    /// </summary>
    public void Reset()
    {
        FilterTypes.Clear();
        RaceTyps.Clear();
    }
}



/// <summary>
/// One slot toggle in the filter row. Render shows its name and state, and user changes reach the
/// window through the delegate given to SetListener.
/// </summary>
public class TypeFilterToggleView : MonoBehaviour
{
    public EquipFilterType Type;

    public Toggle toggle;
    public Text nameTxt;

    public delegate void OnValueChanged(TypeFilterToggleView v,bool value);
    OnValueChanged m_delegate;
    public void SetListener( OnValueChanged del)
    {
        this.m_delegate = del;
    }

    public void Render(string name, bool initValue)
    {
        this.nameTxt.text = name;

        // The state is set before the listener is attached, so this assignment does not reach the
        // delegate.
        toggle.isOn = initValue;
        toggle.onValueChanged.AddListener(this.OnToggleValueChanged);
    }

    /// <summary>
    /// Called before the toggle is removed; it detaches both the Unity listener and the window's
    /// delegate.
    /// </summary>
    public void Clean()
    {
        this.m_delegate = null;
        this.toggle.onValueChanged.RemoveListener(this.OnToggleValueChanged);
    }

    private void OnToggleValueChanged(bool value)
    {
        // The click sound plays even when no delegate is set, as after Clean.
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (m_delegate != null)
        {
            m_delegate(this,value);
        }
    }
}
