/*
 * Serves as the scroller's data source for a battle log. LoadData turns the log into a list of
 * FightRecordData rows and reloads the scroller. The scroller then asks this class for the row
 * count, each row's height and a cell view per row. The rows are a main-info header, a prepare
 * line, then one row per round and per buff trigger, in the log's order. The static HP table and
 * the used-order list are reset on each load and filled as rows are built, so the row text depends
 * on that order.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using zenrelin;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;


public class FightRecordScrollView : MonoBehaviour, IEnhancedScrollerDelegate
{

    //滚动条对象
    public EnhancedScroller scroller;

    //CellView对象
    public EnhancedScrollerCellView cellViewPrefab_1;
    //CellView对象
    public EnhancedScrollerCellView cellViewPrefab_2;
    //CellView对象
    public EnhancedScrollerCellView cellViewPrefab_3;

    //列表数据源
    private SkyWarProto.BattleLogSnapshoot m_data;
    /// <summary>
    /// Static so that trigger processors can read and update tracked HP; each load fills it with
    /// one entry per hero, starting from that hero's HP in the battle data.
    /// </summary>
    public static List<FightRecordHeroAttr> hero_cur_info = new List<FightRecordHeroAttr>();
    private List<FightRecordData> m_list = new List<FightRecordData>();
    private List<int> m_used_order = new List<int>(); //记录处理过的顺序索引,避免重复处理同一条

    private int _reloadScrollerFrameCountLeft = -1;

    private void Start()
    {
        scroller.Delegate = this;
    }

    public void LoadData(SkyWarProto.BattleLogSnapshoot data)
    {
        m_data = data;
        ProcessData(m_data);
        scroller.ReloadData(false);
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// 告诉ListView一共有多少条目
    /// </summary>
    /// <param name="scroller"></param>
    /// <returns></returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_list.Count;
    }

    /// <summary>
    /// 告诉ListView每个Cell的宽度
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return m_list[dataIndex].m_cellsize;
    }

    /// <summary>
    /// 告诉ListView每个Cell显示的内容
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <param name="cellIndex"></param>
    /// <returns></returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        FightRecordCellView cell;
        if (m_list[dataIndex].m_cell_type == FightRecordScrollCellType.Main_Info)
        {
            cell = scroller.GetCellView(cellViewPrefab_1, dataIndex) as FightRecordCellView;
        }
        else if (m_list[dataIndex].m_cell_type == FightRecordScrollCellType.Attack)
        {
            cell = scroller.GetCellView(cellViewPrefab_2, dataIndex) as FightRecordCellView;
        }
        else
        {
            cell = scroller.GetCellView(cellViewPrefab_3, dataIndex) as FightRecordCellView;
        }
        cell.SetData(m_list[dataIndex]);
        return cell;
    }

    /// <summary>
    /// Returns without touching the old rows when the log or its order list is null.
    /// </summary>
    void ProcessData(SkyWarProto.BattleLogSnapshoot data)
    {
        if (data == null || data.astbatOrder == null)
        {
            return;
        }

        m_list.Clear();
        m_used_order.Clear();
        hero_cur_info.Clear();
        for (int i = 0; i < data.stbattleData.astheros.Count; i++)
        {
            hero_cur_info.Add(new FightRecordHeroAttr(data.stbattleData.astheros[i].iuidBatHero, data.stbattleData.astheros[i].iCurHP));
        }

        // The header row gets a fixed height of 381. The prepare row ignores its size argument and
        // uses one line height.
        m_list.Add(new FightRecordData(data, 0, FightRecordScrollCellType.Main_Info, 381, m_used_order));
        m_list.Add(new FightRecordData(data, 0, FightRecordScrollCellType.Prepare, 0, m_used_order));

        ResBuff tmp_buff = null;
        for (var i = 0; i < data.astbatOrder.Count; i++)
        {
            if (data.astbatOrder[i].ceLogType == (int)ENUM_BATORDER.EBATORDER_BUFFTRIGER)
            {//Buff说明
                // A trigger already written inside an earlier trigger's row is skipped, so it
                // appears only once.
                if (m_used_order.Contains((int)data.astbatOrder[i].unindex))
                {
                    continue;
                }
                // A trigger whose buff config is missing gets no row.
                tmp_buff = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuffList>(data.astbuffTigger[(int)data.astbatOrder[i].unindex].icfgID) as ResBuff;
                if (tmp_buff != null)
                {
                    m_list.Add(new FightRecordData(data, data.astbatOrder[i].unindex, FightRecordScrollCellType.Attack, 0, m_used_order));
                }
            }
            else if (data.astbatOrder[i].ceLogType == (int)ENUM_BATORDER.EBATORDER_ROUND)
            {//回合说明
                m_list.Add(new FightRecordData(data, data.astbatOrder[i].unindex, FightRecordScrollCellType.Round, 0, m_used_order));
            }
        }
    }
}
