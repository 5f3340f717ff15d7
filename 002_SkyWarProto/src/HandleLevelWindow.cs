/*
 * Lists the PVE levels in an EnhancedScroller, with this window acting as the scroller delegate,
 * alongside a queue of patrolling troops. Prefabs, the delegate and the filtered level list are
 * set up once at creation. Each open reloads the list, scrolls near the latest level, rebuilds the
 * patrol queue and subscribes to two events. Those events only set flags, and OnWindowWillAppear
 * does the matching refresh the next time the window appears. Closing removes both listeners.
 * Claiming a patrol reward rebuilds the queue and plays a reward effect for each returned item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using zenrelin;
using SGame;

public class HandleLevelWindow : BaseWindow, IEnhancedScrollerDelegate, IExecuteLastWindowFunc, IStackableWindow {

    const int MIN_DISPLAY_NUMBER = 5;

    private List<ResHeroPveLevel> m_levelList;
    public EnhancedScroller scroller;
    private LevelItemCell levelCellPrefab;

    private List<Troop> m_patrolingTroopsList;
    private GameObject patrolQueueItemPrefab;
    public GameObject queueContainerObj;
    public Transform patrolQueueItemParentTr;

    /// <summary>
    /// Set by events while the window may be covered; consumed and cleared in OnWindowWillAppear.
    /// </summary>
    private bool m_needRefreshPatrolQueue = false;
    private bool m_shouldRefreshLevels = false;

    private static Action<GameObject> sj;

    public override void OnCreateWindow() {
        base.OnCreateWindow();

        levelCellPrefab = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Item/PveLevelItem.prefab", typeof(LevelItemCell)) as LevelItemCell;
        patrolQueueItemPrefab = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Item/fuben/PatrolQueueItem.prefab", typeof(GameObject)) as GameObject;
        scroller.Delegate  = this;

        InitLevelList();
    }

    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);
        LoadLevels();
        LayoutPatrolingTroops();

        TCoreSystem<EventSys>.Instance.AddListener<TroopStartPatrolEvent>(OnTroopStartPatrolEvent);
        TCoreSystem<EventSys>.Instance.AddListener<LevelChallengeVictoryEvent>(OnLevelChallengeVictoryEvent);
    }

    public override void OnCloseWindow() {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<TroopStartPatrolEvent>(OnTroopStartPatrolEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<LevelChallengeVictoryEvent>(OnLevelChallengeVictoryEvent);
    }

    public override void OnWindowWillAppear() {
        base.OnWindowWillAppear();
        if (m_shouldRefreshLevels) {
            LoadLevels();
            m_shouldRefreshLevels = false;
        }
        if (m_needRefreshPatrolQueue) {
            LayoutPatrolingTroops();
            m_needRefreshPatrolQueue = false;
        }
    }

    private void OnTroopStartPatrolEvent(TroopStartPatrolEvent evt) {
        Debug.Log("On TroopStartPatrolEvent, add a queue item now");
        m_needRefreshPatrolQueue = true;
    }

    private void OnLevelChallengeVictoryEvent(LevelChallengeVictoryEvent evt) {
        m_shouldRefreshLevels = true;
    }

    private void InitLevelList()
    {
        m_levelList = TCoreSystem<PveLevelSys>.Instance.GetAllLevels();

        //攻击营地在扫荡功能之后实现，有额外的处理，所以先过滤掉
        for(int i = 0; i < m_levelList.Count; i++) {
            // Everything from the first ID at 10000 or above to the end is dropped, so later lower
            // IDs go too. For example, IDs [1, 2, 10001, 3] become [1, 2].
            if(m_levelList[i].ID >= 10000) {

                m_levelList.RemoveRange(i, m_levelList.Count - i);

                break;
            }
        }
    }

    private void LoadLevels() {
        scroller.ReloadData();

        ResHeroPveLevel lastLevel = TCoreSystem<PveLevelSys>.Instance.GetLatestLevel();
        // A latest level that is not in the filtered list gives -1, which falls into the else
        // branch and jumps to the top.
        int lastIdx = m_levelList.IndexOf(lastLevel);
        float scrollPositionFactor = 0f;
        // The jump goes four cells before the latest level, with a small offset, so it appears
        // below earlier levels. For example, index 7 jumps to index 3.
        if (lastIdx >= 4) {
            lastIdx -= 4;
            scrollPositionFactor = -0.15f;
        } else {
            lastIdx = 0;
        }
        scroller.JumpToDataIndex(lastIdx, 0, scrollPositionFactor, true);
    }

    private void LayoutPatrolingTroops()
    {
        // Each queue item's Clean runs before it is removed from the parent.
        GameUtils.RemoveChildren(patrolQueueItemParentTr, (child) =>
        {
            PatrolQueueItemView itemView = child.GetComponent<PatrolQueueItemView>();
            itemView.Clean();
        });
        List<Troop> tps = TCoreSystem<TroopSys>.Instance.GetPatrollingOrPatrolCompletedTroops();
        if (tps == null || tps.Count == 0) {
            // The "des" child is shown only when there is no troop to list.
            queueContainerObj.transform.Find("des").gameObject.SetActive(true);
            return;
        } else {
            queueContainerObj.transform.Find("des").gameObject.SetActive(false);
        }

        for (int i = 0; i < tps.Count; i++)
        {
            Troop tp = tps[i];
            CreatePatrolQueueItem(tp);
        }
    }

    private void CreatePatrolQueueItem(Troop t) {
        GameObject go = GameUtils.InstantiateGameObject(patrolQueueItemPrefab, patrolQueueItemParentTr);
        PatrolQueueItemView itemView = go.GetComponent<PatrolQueueItemView>();
        itemView.Render(t);
        // The claim handler receives the troop and the clicked transform, which is where the
        // collect effect starts.
        itemView.SetGetRewardListener(OnClickGetTroopReward);
    }

    private void OnClickGetTroopReward(Troop tp, Transform trans) {
        TCoreSystem<PveLevelSys>.Instance.RequestGetPatrolReward(tp, (bool succ, string errmsg, List<Goods> rewardList) => {
            // Unity's overloaded equality makes a destroyed window compare equal to null, so a
            // late reply does nothing.
            if (this == null) {
                return;
            }

            if (!succ) {
                Debug.LogError(errmsg);
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            } else {
                LayoutPatrolingTroops();
                for (int i = 0; i < rewardList.Count; i++)
                {
                    // Items of type 8 open the hero recruited window with the item ID; every other
                    // item plays a collect effect sized by its Count. Each reward is read through
                    // Item, so rewards here are item-based Goods.
                    if(rewardList[i].Item.type == 8) {
                        TCoreSystem<UISys>.Instance.OpenWindow("hero/hero_recruited_window", UILayer.Dynamic, rewardList[i].Item.ID);
                    } else {
                        ResourceCollectSys.ResType resType = TCoreSystem<ResourceCollectSys>.Instance.ResTypeFromItemID(rewardList[i].Item.ID);
                        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(resType, trans, rewardList[i].Count, rewardList[i].GetIcon());
                    }
                    
                }

                AppsFlyerMgr.AFEvent(AppsFlyerEvent.patrol);
                TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.SET_REWARD, 1f);
            }
        });
    }

    public override void OnClickClose() {
        base.OnClickClose();
        ReFreshExploreTipEvent evt = GameEvents.Get<ReFreshExploreTipEvent>();
        // After the base close, an event is published so other parts can refresh the explore tip.
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    // enhanced scroller delegate


    public int GetNumberOfCells(EnhancedUI.EnhancedScroller.EnhancedScroller scroller) {
        return m_levelList.Count;
    }

    public float GetCellViewSize(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex) {
        // Every row uses the same fixed height of 226.
        return 226f;
    }

    public EnhancedUI.EnhancedScroller.EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex) {
        // The scroller recycles cell views, so the data and listener are reapplied each time a
        // cell is requested.
        LevelItemCell cell = scroller.GetCellView(levelCellPrefab, dataIndex) as LevelItemCell;
        ResHeroPveLevel lv = m_levelList[dataIndex];
        cell.RenderWithFlag(lv, lv.ID);
        cell.SetOnSelectListener(OnSelectLevelCell);
        return cell;
    }

    private void OnSelectLevelCell(BaseEnhancedSelectableCellView<ResHeroPveLevel> cell,ResHeroPveLevel level)
    {
        Debug.Log("selected cell:" + cell.dataIndex);
        // The level is read by the cell's dataIndex rather than from the passed level.
        ResHeroPveLevel lv = m_levelList[cell.dataIndex];
        // Levels whose ID is past the latest level's ID are refused with a tip; others open the
        // troop selection window for that level.
        if (lv.ID > TCoreSystem<PveLevelSys>.Instance.GetLatestLevel().ID)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201301));
            return;
        }
        TCoreSystem<UISys>.Instance.OpenWindow("fuben/fuben_troops_window", true,UILayer.Dynamic, lv);
    }

    public string GetStackKey()
    {
        // A fixed key, so every instance shares the same stack entry.
        return "PveLevelWindow";
    }

    public void WindowOpenFunc()
    {
        LastWindowOpenEvent evt = GameEvents.Get<LastWindowOpenEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public void WindowCloseFunc()
    {
        LastWindowCloseEvent evt = GameEvents.Get<LastWindowCloseEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
}
