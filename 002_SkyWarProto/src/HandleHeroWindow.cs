/*
 * Lists heroes in an EnhancedScroller with a menu that filters by home. OnCreateWindow binds the
 * scroller and loads the cell prefab once. Each opening loads the hero list and resets the filter
 * to all heroes. It then reloads the scroller and fills the menu labels and tip markers. While
 * open, the window listens for hero refresh and tip events and announces its opening and closing
 * through EventSys. The menu filter drives m_scroll_data, which the delegate methods read for
 * count and cell contents.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine.EventSystems;
using zenrelin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 英雄界面
/// </summary>
public class HandleHeroWindow : BaseWindow, IEnhancedScrollerDelegate
{
    private EnhancedScroller m_scroller;

    private EnhancedScrollerCellView m_cellViewPrefab;
    /// <summary>
    /// Unfiltered source list: demo heroes for given ids, or the player's heroes.
    /// </summary>
    private List<PHero> m_hero_list = new List<PHero>();

    /// <summary>
    /// -1 means no filter has been applied yet; 0 means all heroes; 1 to 3 filter by home 101 to
    /// 103.
    /// </summary>
    private int m_cur_race_type = -1;

    /// <summary>
    /// Either m_hero_list itself, for filter 0, or a filtered copy; the scroller delegate reads
    /// only this list.
    /// </summary>
    private List<PHero> m_scroll_data = new List<PHero>();

    protected override void OnAwake() {
        base.OnAwake();
    }
    protected override void OnStart()
    {
        base.OnStart();
    }
    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);
        InitData(theParams);
        InitWindowdetail();

        // Listeners are added on each opening and removed in OnCloseWindow, so each opening must
        // be matched by a close.
        TCoreSystem<EventSys>.Instance.AddListener<HeroRefreshEvt>(OnRefreshHero);
        TCoreSystem<EventSys>.Instance.AddListener<RefreshHeroTipEvent>(OnRefreshMenu);
		OpenHeroWindowEvent evt = GameEvents.Get<OpenHeroWindowEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
    }
    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<HeroRefreshEvt>(OnRefreshHero);
        TCoreSystem<EventSys>.Instance.RemoveListener<RefreshHeroTipEvent>(OnRefreshMenu);

		CloseHeroWindowEvent evt = GameEvents.Get<CloseHeroWindowEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);

        // Notifies the scroller that its visible cells are hidden when the window closes.
        m_scroller.NotifyVisibleCellHided();
    }
    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);
    }
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        CreateScrollView();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(transform, UIAniType.Shop);
    }
    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
        DestroyScrollView();

    }

 


    void InitWindowdetail()
    {
        InitScrollView();
        InitMenu();
        HighlightMenuBtn(m_cur_race_type);
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData(params object[] theParams)
    {
        // A List<int> argument shows demo heroes for those ids; with no argument the player's own
        // heroes are listed.
        if (theParams.Length > 0)
        {
            List<int> hero_id_list = theParams[0] as List<int>;
            m_hero_list = TCoreSystem<HeroSys>.Instance.GetHeroDemos(hero_id_list);

        } else
        {
            m_hero_list = TCoreSystem<HeroSys>.Instance.GetHeroPointerList();
        }
        // Passing the current filter with force_refresh always resets it to 0, so each opening
        // starts on all heroes.
        InitScrollData(m_cur_race_type, true);
    }

    void OnRefreshHero(HeroRefreshEvt evt)
    {
        // Refreshes only when the changed hero is inside the visible data range; a hero missing
        // from the filtered list gives -1.
        var idx = m_scroll_data.FindIndex((PHero hero) => { return hero.data.m_uid == evt.hero_uid; });
        if (idx >= m_scroller.StartDataIndex && idx <= m_scroller.EndDataIndex)
            m_scroller.RefreshActiveCellViews();
    }
    void OnRefreshMenu(RefreshHeroTipEvent evt)
    {
        InitMenu();
    }
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {

        string name = sender.name;
        switch (sender.name) {
            case "close_bg":
                TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
                TCoreSystem<UISys>.Instance.CloseWindow(this, true);
                break;
            case "adjust_troop":
                OnclickTroopEdit();
                break;
            case "to_recruit":
                OnClickRecruit();
                break;
            default:
                break;
        }
        // Runs after the switch for any sender whose name contains menu. The part after the first
        // underscore is the filter, so menu_2 selects race 2. Names with no number there are
        // ignored.
        if (name.Contains("menu"))
        {
            string[] arr = name.Split('_');
            int race_type = 0;
            if (int.TryParse(arr[1], out race_type))
            {
                OnClickMenu(race_type);
            }

        }
    }

    private void OnClickRecruit()
    {
        // The cfg id 19 lookup must find at least one building; the first one found is passed to
        // the recruit window.
        List<Building> buildings = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(19);
        if (buildings.Count <= 0)
        {
            TCoreSystem<UISys>.Instance.ShowTip("there is no Recruit");
            return;
        }

        // Opening, closing and clearing the stack happen only if HeroRecruitSys runs this
        // callback.
        TCoreSystem<HeroRecruitSys>.Instance.SafeOpenRecruitWindow(()=>{
            TCoreSystem<UISys>.Instance.OpenWindow("hero/building_recruit_window", true, UILayer.Dynamic, buildings[0]);
            TCoreSystem<UISys>.Instance.CloseWindow(this, true);
            TCoreSystem<UISys>.Instance.ClearStackedPlugin(this);
        });
    }
    void OnclickTroopEdit()
    {
        // Same pattern as OnClickRecruit, with cfg id 18 and the fight window.
        List<Building> buildings = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(18);
        if (buildings.Count <= 0)
        {
            TCoreSystem<UISys>.Instance.ShowTip("there is no CommandCenter");
            return;
        }
        TCoreSystem<UISys>.Instance.OpenWindow("zuozhanzhongxin/fight_ui_window", true, UILayer.Dynamic, buildings[0]);
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
        TCoreSystem<UISys>.Instance.ClearStackedPlugin(this);
    }

    void OnClickMenu(int race_type)
    {

        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // A repeat click on the active filter keeps the data, but the view is still reloaded and
        // the highlight reapplied.
        InitScrollData(race_type);
        InitScrollView();
        HighlightMenuBtn(race_type);
    }

    void HighlightMenuBtn(int race_type)
    {
        // Menu buttons menu_0 to menu_3 exist; exactly the one matching race_type shows its select
        // marker.
        for (int i = 0; i < 4; i++)
        {
            SetActive(Find("menu/menu_"+i+"/select"),race_type == i);
        }
    }

    /// <summary>
    /// Fills menu_1 to menu_3 from home entries 101 to 103, in step. A missing button or table
    /// entry skips that slot. The tip marker shows when HeroSys reports a tip for that home.
    /// </summary>
    void InitMenu()
    {
        Transform menu = Find("menu");
        Transform child = null;
        ResHeroHome hero_tip = null;
        var i = 1;
        var race = 101;
        while (i<4)
        {
            child = menu.Find("menu_" + i);
            hero_tip = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList>(race) as ResHeroHome;
            if(child != null && hero_tip != null)
            {
                LoadIcon(child.Find("ico_shili"), "Hero/HomeIcons/", hero_tip.Icon);
                SetLabel(child.Find("Text"), hero_tip.Name);
                SetLabel(child.Find("select/Text_1"), hero_tip.Name);
                Transform tip = child.Find("tip");
                var sys = TCoreSystem<HeroSys>.Instance;
                SetActive(tip,sys.HasTipByRace(new HashSet<int> { race }));
            }
            i += 1;
            race += 1;
        }

    }

    void CreateScrollView()
    {
        m_scroller = Find("scroll_view").GetComponent<EnhancedScroller>();
        m_scroller.Delegate = this;


        GameObject prefab = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Item/hero/hero.prefab", typeof(GameObject)) as GameObject;
        m_cellViewPrefab = prefab.GetComponent<EnhancedScrollerCellView>();
    }

    void DestroyScrollView()
    {
        m_scroller = null;
        m_cellViewPrefab = null;
    }

    /// <summary>
    /// When race_type equals the current filter, it returns early unless the filter is -1 or
    /// force_refresh is set; in that case it falls back to 0. A new filter r keeps heroes whose
    /// Home is r + 100, so 2 keeps Home 102.
    /// </summary>
    void InitScrollData(int race_type,bool force_refresh = false)
    {
        if (m_cur_race_type == race_type)
        {
            if (-1 != race_type && !force_refresh)
                return;
            else
                race_type = 0;
        }
        m_cur_race_type = race_type;
        if (0 == race_type)
        {
            m_scroll_data = m_hero_list;
        }
        else
        {
            m_scroll_data = m_hero_list.FindAll((PHero hero) =>
            {
                return hero.data.m_id_cfg.Home == race_type + 100;
            });
        }
        
    }

    void InitScrollView()
    {
        m_scroller.ReloadData();
    }

    #region IEnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_scroll_data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell has the same fixed size of 220.
        return 220;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The scroller may hand back a recycled cell, so the name and data are set again on every
        // call.
        HeroCellView cell = scroller.GetCellView(m_cellViewPrefab, dataIndex) as HeroCellView;
        cell.name = "hero_" + dataIndex.ToString();
        cell.SetData(m_scroll_data[dataIndex]);
        
        return cell;
    }
    #endregion
}
