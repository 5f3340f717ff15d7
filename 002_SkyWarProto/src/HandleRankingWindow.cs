/*
 * Shows a tabbed ranking list that loads one page at a time. Opening hides the rank panel and
 * selects the remembered tab. OnSelectTab requests page 0 for a rank type, and its callback shows
 * the panel, resets paging, replaces the list and the player's own rank, and then reloads the
 * scroller. The scroller's scrollerOut hook calls AddNextPage, which appends the next page and
 * keeps the scroll position. m_cur_rank_type, m_cur_page and m_data are shared state that these
 * asynchronous callbacks update.
 */
using EnhancedUI.EnhancedScroller;
using SkyWarProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleRankingWindow : BaseWindow
{
    #region 界面属性
    public GameObject RankInfo;
    public TabController TabCtrl;
    public Text MyRank;
    #endregion

    #region 界面数据
    /// <summary>
    /// Rank type of the list on screen. It is also the tab reselected on open, so it is 0 on the
    /// first open and afterwards keeps the last tab the player chose.
    /// </summary>
    int m_cur_rank_type;
    /// <summary>
    /// Zero-based index of the last page requested. OnSelectTab resets it to 0 and AddNextPage
    /// increments it before each request.
    /// </summary>
    int m_cur_page;
    List<RankUnit> m_data; 
    #endregion

    #region 界面UI控件 
    EnhancedScroller m_scroller;
    #endregion

    #region IM3Window Imp
    //窗口打开
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // The panel stays hidden until a tab's first response arrives and shows it again.
        RankInfo.SetActive(false);
        TabCtrl.SelectTab(m_cur_rank_type);
    }

    //窗口关闭
    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
    }

    //窗口创建
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        CreateScrollView();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    //窗口销毁
    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
        DestroyScrollView();
    }
    #endregion

    #region Method
    void InitWindowData(params object[] theParams)
    {
        if(theParams != null && theParams.Length > 0)
        {
            m_cur_rank_type = (int)theParams[0];
            m_data = theParams[1] as List<RankUnit>;
        }
    }

    public void OnSelectTab(int tab_type)
    {
        // The state fields change only inside the callback, so a tab switch takes effect when its
        // response arrives, not when the tab is clicked.
        TCoreSystem<RankingSys>.Instance.TryGetRankingList(0, tab_type, (rsp) =>
        {
            if(!RankInfo.activeSelf)
            {
                RankInfo.SetActive(true);
            }
            m_cur_rank_type = tab_type;
            m_cur_page = 0;
            // m_data is replaced rather than appended to, so switching tabs drops every page
            // loaded for the previous tab.
            m_data = GameUtils.Clone(rsp.astRankList);
            MyRank.text = rsp.stRoleRank.iRankIdx.ToString ();
            InitScrollView();
        });
    }

    void AddNextPage()
    { 
        // The increment happens before the request. After page 0 the request is for page 1, and an
        // empty reply still leaves the counter at 1, so the next request asks for page 2.
        TCoreSystem<RankingSys>.Instance.TryGetRankingList(++m_cur_page, m_cur_rank_type, (rsp) =>
        {
            if(rsp.astRankList == null || rsp.astRankList.Count <= 0)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(203401));
            }
            else 
            {
                // Appending depends on m_data having been set by an earlier OnSelectTab response.
                m_data.AddRange(GameUtils.Clone(rsp.astRankList));
                InitScrollView(true);
            }
        });
    }

    void CreateScrollView()
    {
        Transform svTrans = Find ("panel/scroll_view");
        m_scroller = svTrans.GetComponent<EnhancedScroller> ();
        m_scroller.Delegate = svTrans.GetComponent<RankingScrollViewCtl>();
        // Wires the scroller's scrollerOut hook to paging, so it triggers each next-page request.
        m_scroller.scrollerOut = AddNextPage;
    }

    void DestroyScrollView()
    {
        m_scroller = null;
    }

    void InitScrollView(bool keep_position = false)
    {
        // Data reaches the scroller only through a RankingScrollViewCtl delegate. With any other
        // delegate type, nothing is loaded.
        var ctl = m_scroller.Delegate as RankingScrollViewCtl;
        if (ctl != null)
        {
            ctl.LoadData(m_data, m_cur_rank_type, keep_position);
        }
    }
    #endregion

    #region 监听Imp
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        base.OnPointerClick(eventData, sender, data);
        switch (sender.name)
        {
            case "btn_close":
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this);
            }
            break;

        }
    }
    #endregion
}
