/*
 * Edits one troop at a time from a list of troops. It shows the troop's position slots, its totals
 * and combination buffs, and a scrolling list of heroes that could join it. OnOpenWindow stores
 * the list and the starting troop, loads that troop and subscribes to four events, which
 * OnCloseWindow unsubscribes. Picking a hero in the scroller publishes
 * AdjustHeroToCurrentTroopEvent, and this window handles that event itself by asking TroopSys to
 * move the hero and then redrawing; swap and remove events follow the same pattern. LoadTroopData
 * is the shared redraw path, used on open, on previous/next navigation and whenever a TroopSys
 * callback reports failure.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using GenericPool;
using zenrelin;

/// <summary>
/// 处理组编辑界面
/// </summary>
public class HandleTroopCompileWindow : BaseWindow, EnhancedUI.EnhancedScroller.IEnhancedScrollerDelegate, IStackableWindow
{
    /// <summary>
    /// 部队信息列表
    /// </summary>
    private List<Troop> m_troopList;

    /// <summary>
    /// 当前部队索引
    /// </summary>
    private int m_curTroopIndex;

    /// <summary>
    /// 英雄上限
    /// </summary>
    private int m_troopMaxHeroNumber;

    /// <summary>
    /// 当前部队信息
    /// </summary>
    private Troop m_curTroop;

    /// <summary>
    /// 位置容器
    /// </summary>
    public Transform m_positionItemParentTr;

    /// <summary>
    /// 位置预制体
    /// </summary>
    private GameObject m_positionItemPrefab;

    /// <summary>
    /// 组合形成的buff没有激活时的颜色
    /// </summary>
    public Color buffDisabledColor = Color.gray;

    /// <summary>
    /// 英雄列表滚动条
    /// </summary>
    public EnhancedScroller m_heroesScrollView;

    /// <summary>
    /// 选择cell预制体
    /// </summary>
    private SelectableHeroReuseCell m_selectableHeroCellPrefab;

    /// <summary>
    /// 标识是否修改
    /// </summary>
    private bool m_currentTroopEdited;

    /// <summary>
    /// 英雄顺序
    /// </summary>
    private IComparer<Hero> m_heroComparer;

    /// <summary>
    /// 选择的英雄
    /// </summary>
    private List<Hero> m_selectableHeroes;

    /// <summary>
    /// 部队组合buff面板
    /// </summary>
    public HandleTroopBuffPanel troopBuffPanel;

    /// <summary>
    /// 创建窗口
    /// </summary>
    public override void OnCreateWindow() {
        base.OnCreateWindow();
        m_positionItemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/zuozhanzhongxin/TroopPositionItem.prefab");
        // Both prefabs are loaded once per window; the hero cell prefab is handed to the scroller
        // in GetCellView for every visible row.
        m_selectableHeroCellPrefab = GameUtils.LoadResource<SelectableHeroReuseCell>("UI/Item/zuozhanzhongxin/SelectableHeroReuseCell.prefab");
        // Registers this window as the scroller's data source, so the scroller calls
        // GetNumberOfCells, GetCellViewSize and GetCellView below.
        m_heroesScrollView.Delegate = this;
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
        // This limit is what OnSelectHeroCell compares MemberCount against before adding a hero.
        m_troopMaxHeroNumber = ConstantData.GetValue(10204);
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    /// <param name="theParams">部队列表 以及 组数据</param>
    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);
        // theParams[0] must be the troop list and theParams[1] the troop to edit; with a wrong
        // type, "as" yields null. The list is stored first because LoadTroopData looks the troop
        // up in it to set m_curTroopIndex.
        m_troopList = theParams[0] as List<Troop>;
        Troop curTroop = theParams[1] as Troop;
        LoadTroopData(curTroop);
        LayoutSelectableHeroes();

        // These handlers stay registered while the window is open and are removed in the same
        // order in OnCloseWindow.
        TCoreSystem<EventSys>.Instance.AddListener<AdjustHeroToCurrentTroopEvent>(OnAdjustHeroToCurrentTroopEvent);
        TCoreSystem<EventSys>.Instance.AddListener<SwapHeroesInSameTroopEvent>(OnSwapHeroesInSameTroopEvent);
        TCoreSystem<EventSys>.Instance.AddListener<RemoveHeroFromCurrentTroopEvent>(OnRemoveHeroFromCurrentTroopEvent);
        TCoreSystem<EventSys>.Instance.AddListener<TroopNameUpdateEvent>(OnTroopNameUpdateEvent);
    }

    /// <summary>
    /// 窗口出现的时候
    /// </summary>
    public override void OnWindowWillAppear() {
        base.OnWindowWillAppear();
        // The troop is reloaded only when the edited flag is set; otherwise the view built earlier
        // is kept as is.
        if (m_currentTroopEdited) {
            LoadTroopData(m_curTroop);
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void OnCloseWindow() {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<AdjustHeroToCurrentTroopEvent>(OnAdjustHeroToCurrentTroopEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<SwapHeroesInSameTroopEvent>(OnSwapHeroesInSameTroopEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<RemoveHeroFromCurrentTroopEvent>(OnRemoveHeroFromCurrentTroopEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<TroopNameUpdateEvent>(OnTroopNameUpdateEvent);

        // Runs on every close, whether or not the troop was changed.
        TCoreSystem<RoleSys>.Instance.NotifyHeadChanged();
    }

    /// <summary>
    /// 响应部队名字修改事件
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnTroopNameUpdateEvent(TroopNameUpdateEvent evt) {
        // A rename only changes label text, so the slots and the hero list are not rebuilt.
        RefreshTroopInfos();
    }

    /// <summary>
    /// 响应调整部队位置事件
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnAdjustHeroToCurrentTroopEvent(AdjustHeroToCurrentTroopEvent evt) {
        Hero hero = evt.TheHero;
        int pos = evt.ToPosition;
        // The layout below runs as soon as this call returns, whatever the outcome. If the
        // callback reports failure, LoadTroopData redraws the whole window from m_curTroop.
        TCoreSystem<TroopSys>.Instance.AdjustHeroToTroop(hero, m_curTroop.UID, pos, (succ, errmsg) => {
            if(!succ) {
                Debug.LogError(errmsg);
                LoadTroopData(m_curTroop);
                return;
            }
        });
        // Both the slots and the candidate list are rebuilt, because a hero placed in the troop
        // drops out of the candidates.
        LayoutTroopPositionAndMembers();
        LayoutSelectableHeroes();
        RefreshTroopInfos();
    }

    /// <summary>
    /// 响应修改位置事件
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnSwapHeroesInSameTroopEvent(SwapHeroesInSameTroopEvent evt) {
        TCoreSystem<TroopSys>.Instance.SwapHeroesInSameTroop(evt.Hero1, evt.Hero2, evt.TheTroop, (succ, errmsg) => {
            if(!succ) {
                Debug.LogError(errmsg);
                LoadTroopData(m_curTroop);
            }
        });
        // A swap stays inside one troop, so only the slots and the totals are redrawn, not the
        // candidate list.
        LayoutTroopPositionAndMembers();
        RefreshTroopInfos();
    }

    /// <summary>
    /// 响应从当前部队移除英雄
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnRemoveHeroFromCurrentTroopEvent(RemoveHeroFromCurrentTroopEvent evt) {
        Hero hero = evt.TheHero;
        TCoreSystem<TroopSys>.Instance.RemoveHeroInTroop(hero, m_curTroop, (succ, errmsg) => {
            if(!succ) {
                Debug.LogError(errmsg);
                LoadTroopData(m_curTroop);
            }
        });
        // The removed hero becomes selectable again, so the candidate list is rebuilt along with
        // the slots.
        LayoutTroopPositionAndMembers();
        LayoutSelectableHeroes();
        RefreshTroopInfos();
    }

    /// <summary>
    /// 加载组数据
    /// </summary>
    /// <param name="t">T.</param>
    private void LoadTroopData(Troop t) {
        m_curTroop = t;
        // The index is recomputed before the selectable heroes are laid out, so that
        // LayoutSelectableHeroes reads m_troopList at the troop just loaded.
        m_curTroopIndex = m_troopList.IndexOf(m_curTroop);
        // Slots, the candidate list and the labels are redrawn in that order from the troop just
        // set.
        LayoutTroopPositionAndMembers();
        LayoutSelectableHeroes();
        RefreshTroopInfos();
    }

    /// <summary>
    /// 刷新组战力等数据
    /// </summary>
    private void RefreshTroopInfos() {
        // Each label is found by its path under the window. The totals are asked from the Troop on
        // every refresh, so nothing here is cached.
        SetLabel(Find("panel/edit_btn/Text"), m_curTroop.Name);
        SetLabel(Find("panel/property/zdl"), TextData.GetText(201312));
        SetLabel(Find("panel/property/zdl/label"), m_curTroop.GetTotalCE().ToString());
        SetLabel(Find("panel/property/speed"), TextData.GetText(201023));
        SetLabel(Find("panel/property/speed/label"), m_curTroop.GetSpeed().ToString());
        SetLabel(Find("panel/property/fuzhong"), TextData.GetText(201024));
        SetLabel(Find("panel/property/fuzhong/label"), m_curTroop.GetLoads(false).ToString());
        RenderBuff(m_curTroop);
    }

    /// <summary>
    /// 渲染组buff
    /// </summary>
    /// <param name="troop">Troop.</param>
    private void RenderBuff(Troop troop) {
        bool raceSame;
        bool homeSame;
        bool relationSame;
        // The three flags come back through out parameters and map, in order, to the zhong, yuan
        // and xing icons.
        TCoreSystem<HeroCombineSys>.Instance.GetTroopCombinationFlags(troop, out raceSame, out homeSame, out relationSame);
        AdjustBuffAppear(Find("panel/property/buff/zhong").gameObject, raceSame);
        AdjustBuffAppear(Find("panel/property/buff/yuan").gameObject, homeSame);
        AdjustBuffAppear(Find("panel/property/buff/xing").gameObject, relationSame);
    }

    /// <summary>
    /// 调整buff出现方式
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    private void AdjustBuffAppear(GameObject go, bool enable) {
        // Active buffs are shown untinted in white; inactive ones use buffDisabledColor, which is
        // gray unless set in the inspector.
        go.GetComponent<Image>().color = enable ? Color.white : buffDisabledColor;
    }

    /// <summary>
    /// 布局部队位置以及成员
    /// </summary>
    private void LayoutTroopPositionAndMembers() {
        // Each old slot view is cleaned before removal, then one slot is created for every member
        // place TroopSys currently allows.
        GameUtils.RemoveChildren(m_positionItemParentTr, (go) => {
            var comp = go.GetComponent<TroopPositionItemView>();
            comp.Clean();
        });
        // The member limit is read from TroopSys again on each iteration.
        for(var i = 0; i < TCoreSystem<TroopSys>.Instance.GetCurrentMaxMember(); i++) {
            var positionCell = GameUtils.InstantiateGameObject(m_positionItemPrefab, m_positionItemParentTr);
            var comp = positionCell.GetComponent<TroopPositionItemView>();
            comp.Position = i;
            comp.CurrTroop = m_curTroop;
            var hero = m_curTroop.GetHeroAtPos(i);
            // The first three positions are front and the rest back: with a limit of 5, positions
            // 0 to 2 are front and 3 to 4 are back.
            var positionType = i < 3 ? TroopPositionType.front : TroopPositionType.back;
            // Empty positions are rendered too, with a null hero, so every slot shows its position
            // type.
            if (hero != null) {
                comp.Render(hero, positionType);
            } else {
                comp.Render(null, positionType);
            }
        }
    }

    /// <summary>
    /// 布局可供选择的英雄
    /// </summary>
    private void LayoutSelectableHeroes() {
        Debug.Log("m_curTroopIndex:" + m_curTroopIndex);
        Debug.Log("troop list count:" + m_troopList.Count);
        // Guards against an index outside the list. IndexOf returns -1 when the troop is
        // absent, and this check catches that as well.
        if(m_curTroopIndex < 0 || m_curTroopIndex >= m_troopList.Count) {
            Debug.LogError("invalid troop index:" + m_curTroopIndex + ", troop list count:" + m_troopList.Count);
            return;
        }
        // Starts from every hero TroopSys reports as compilable and removes those already in the
        // current troop. A troop member missing from that list is only logged and does not stop
        // the layout.
        var allHeroes = TCoreSystem<TroopSys>.Instance.GetCompilableHeroes();
        var heroesInTroop = m_troopList[m_curTroopIndex].GetHeroes();
        if (heroesInTroop != null) {
            for (var i = 0; i < heroesInTroop.Count; i++) {
                var h = heroesInTroop[i];
                if (!allHeroes.Remove(h)) {
                    Debug.LogError("hero not exist in heroList:" + h.m_uid);
                }
            }
        }
        //需要显示的
        if (m_heroComparer == null) {
            // The first comparison puts heroes already in any troop first: h1 in a troop and h2
            // not gives 0 - 1 = -1, so h1 sorts ahead. The joined comparisons on star level, level
            // and id are all descending; for example, star 5 against star 3 gives 3 - 5 = -2,
            // putting the 5-star hero first.
            var comparisonBuilder = ComparisonUtil.Create<Hero>((h1, h2) => {
                var troop1 = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(h1);
                var troop2 = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(h2);
                var h1InTroop = troop1 == null ? 0 : 1;
                var h2InTroop = troop2 == null ? 0 : 1;
                var retVal = h2InTroop - h1InTroop;
                return retVal;
            })
            .Join((h1, h2) => h2.m_star_level - h1.m_star_level)
            .Join((h1, h2) => h2.m_level - h1.m_level)
            .Join((h1, h2) => h2.m_id - h1.m_id);
            m_heroComparer = comparisonBuilder.GetComparer();
        }
        allHeroes.Sort(m_heroComparer);
        // The sorted list becomes the scroller's data, which GetNumberOfCells and GetCellView read
        // by index.
        m_selectableHeroes = allHeroes;
        // The data is reloaded without resetting the scroll position, and the view then jumps to
        // the first hero.
        m_heroesScrollView.ReloadData(resetPosition:false);
        m_heroesScrollView.JumpToDataIndex(0, 1f);
    }

    /// <summary>
    /// 获取cell数量
    /// </summary>
    /// <returns>The number of cells.</returns>
    /// <param name="scroller">Scroller.</param>
    public int GetNumberOfCells(EnhancedScroller scroller) {
        // Before the first layout, or when the troop index was invalid on that first layout, the
        // list is still null and the scroller shows no rows.
        if (m_selectableHeroes == null) {
            return 0;
        }
        return m_selectableHeroes.Count;
    }

    /// <summary>
    /// 获取cell大小
    /// </summary>
    /// <returns>The cell view size.</returns>
    /// <param name="scroller">Scroller.</param>
    /// <param name="dataIndex">Data index.</param>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
        // Every row has the same fixed size of 205.
        return 205;
    }

    /// <summary>
    /// 获取cell
    /// </summary>
    /// <returns>The cell view.</returns>
    /// <param name="scroller">Scroller.</param>
    /// <param name="dataIndex">Data index.</param>
    /// <param name="cellIndex">Cell index.</param>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        // The scroller may hand back a recycled cell, so the position, scale, hero, current-troop
        // delegate and select listener are all set again on each call.
        var cellView = scroller.GetCellView(m_selectableHeroCellPrefab, dataIndex);
        cellView.transform.localPosition = Vector3.zero;
        cellView.transform.localScale = Vector3.one;
        SelectableHeroReuseCell cellComp = cellView as SelectableHeroReuseCell;
        var hero = m_selectableHeroes[dataIndex];
        cellComp.Render(hero);
        // The delegate returns m_curTroop at the moment the cell calls it, so a cell sees the
        // troop shown now, not the one shown when it was rendered.
        cellComp.m_CurrentTroopDelegate = GetCurrentTroop;
        cellComp.SetOnSelectListener(OnSelectHeroCell);
        return cellComp;
    }

    /// <summary>
    /// 获取当前部队
    /// </summary>
    /// <returns>The current troop.</returns>
    private Troop GetCurrentTroop() {
        return m_curTroop;
    }

    /// <summary>
    /// 核查能否编辑
    /// </summary>
    /// <returns><c>true</c>, if can edit was checked, <c>false</c> otherwise.</returns>
    private bool CheckCanEdit(bool showTip = true) {
        // A null troop counts as editable. Otherwise the troop must be Free on the map and in the
        // STAY state, and each failed check shows its own tip when showTip is true.
        if (m_curTroop != null) {
            var troop = m_curTroop;
            if (troop.MapState != MapTroopState.Free) {
                if (showTip) {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
                }
                return false;
            }
            if (troop.State != TroopState.STAY) {
                if (showTip) {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 选择cell监听接口
    /// </summary>
    /// <param name="cell">Cell.</param>
    /// <param name="hero">Hero.</param>
    private void OnSelectHeroCell(BaseEnhancedSelectableCellView<Hero> cell, Hero hero) {
        if (!CheckCanEdit(showTip: true)) {
            return;
        }

        // Checks run in order: the current troop is editable, it has room below the hero limit,
        // the hero is not already in this troop, and any other troop the hero belongs to is also
        // Free and in STAY.
        if(m_curTroop.MemberCount >= m_troopMaxHeroNumber) {
            TCoreSystem<UISys>.Instance.ShowTip("Troop is full");
            return;
        }

        // The troop is fetched again from TroopSys by UID; the casts to object make the comparison
        // below one of reference identity.
        var curTroop = TCoreSystem<TroopSys>.Instance.GetTroop(m_curTroop.UID);
        var troopBelongsTo = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(hero);
        if((object)troopBelongsTo == (object)curTroop) {
            TCoreSystem<UISys>.Instance.ShowTip("The hero is in the troop");
            return;
        }
        if (troopBelongsTo != null) {
            if (troopBelongsTo.MapState != MapTroopState.Free) {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
                return;
            } 
            if(troopBelongsTo.State != TroopState.STAY) {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
                return;
            }
        }
        if (hero != null) {
            var evt = GameEvents.Get<AdjustHeroToCurrentTroopEvent>();
            evt.TheHero = hero;
            // The troop is not changed here. The event goes through the event system to
            // OnAdjustHeroToCurrentTroopEvent and targets the empty position the troop reports.
            evt.ToPosition = m_curTroop.GetEmptyPos();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        }
    }
    /// <summary>
    /// 显示英雄组合面板
    /// </summary>
    public void ShowTroopBuffPanel() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        var poolManager = PoolManager.Instance;
        // Three pooled lists are filled by HeroCombineSys with the combinations triggered by the
        // current troop.
        List<ResHeroCombine> sameRaceList = poolManager.GetObject<List<ResHeroCombine>>();
        List<ResHeroCombine> sameHomeList = poolManager.GetObject<List<ResHeroCombine>>();
        List<ResHeroCombine> relationList = poolManager.GetObject<List<ResHeroCombine>>();
        TCoreSystem<HeroCombineSys>.Instance.GetTriggeredCombinations(m_curTroop, sameRaceList, sameHomeList, relationList);
        troopBuffPanel.Show(sameRaceList, sameHomeList, relationList);
        // Show builds all of its rows before returning, so the lists can be cleared and returned
        // to the pool right away.
        sameRaceList.Clear();
        sameHomeList.Clear();
        relationList.Clear();
        poolManager.ReturnObject(sameRaceList);
        poolManager.ReturnObject(sameHomeList);
        poolManager.ReturnObject(relationList);
    }

    /// <summary>
    /// 隐藏英雄组合面板
    /// </summary>
    public void HideTroopBuffPanel() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        // The panel deactivates itself once its close animation completes.
        troopBuffPanel.Hide();
    }

    /// <summary>
    /// 下一个部队
    /// </summary>
    public void OnClick_NextTroop() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        m_curTroopIndex++;
        // Wraps around: after the last troop comes index 0.
        if (m_curTroopIndex >= m_troopList.Count) {
            m_curTroopIndex = 0;
        }
        var troop = m_troopList[m_curTroopIndex];
        LoadTroopData(troop);
    }

    /// <summary>
    /// 上一个部队
    /// </summary>
    public void OnClick_PreviousTroop() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        m_curTroopIndex--;
        // Wraps around: before index 0 comes the last troop, at Count - 1.
        if (m_curTroopIndex < 0) {
            m_curTroopIndex = m_troopList.Count - 1;
        }

        var troop = m_troopList[m_curTroopIndex];
        LoadTroopData(troop);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClick_Close() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this, true, WindowFlag.None);
    }

    /// <summary>
    /// 修改部队名字
    /// </summary>
    public void OnClick_EditTroopName() {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // The current troop is passed to the rename window; the TroopNameUpdateEvent handler above
        // refreshes the labels here.
        TCoreSystem<UISys>.Instance.OpenWindow("zuozhanzhongxin/team_name_window", true, UILayer.Dynamic, m_curTroop);
    }

    public string GetStackKey() {
        // Returns the same fixed key whichever troop is being shown.
        return "CommandCenterWindow";
    }

    
}
