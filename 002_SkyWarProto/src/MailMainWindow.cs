using UnityEngine;
using System;
using System.Collections.Generic;
using SkyWarProto;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Mail list with system and report tabs, unread badges, paging on scroll-out and mark-all-as-read.
/// </summary>
public class MailMainWindow : BaseWindow, IEnhancedScrollerDelegate, IExecuteLastWindowFunc
{
    public TabController TabCtrl;
	private int m_cur_rank_type = 1;

	private EnhancedScroller m_scroller;
	private EnhancedScrollerCellView m_cellViewPrefab;

    private List<CSMailBriefInfo> m_data = new List<CSMailBriefInfo>();
    private ENUM_MAIL_TYPE m_cur_mail_type = ENUM_MAIL_TYPE.MAIL_TYPE_SYSTEM;

	#region basic func
	public MailMainWindow() : base()
	{

	}

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
        InitWindowdetail();
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		RefreshMailUnreadNumEvent evt = GameEvents.Get<RefreshMailUnreadNumEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		CreateScrollView ();
		// Listeners are added once at creation and removed in OnDestroyWindow; they are not tied
		// to open and close.
		TCoreSystem<EventSys>.Instance.AddListener<RefreshMainMailWindowEvent> (ReloadScrollView);
		TCoreSystem<EventSys>.Instance.AddListener<RefreshMailUnreadNumEvent> (RefreshMailUnreadNum);
		InitStaticText ();
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

	public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();
		DestroyScrollView ();
		TCoreSystem<EventSys>.Instance.RemoveListener<RefreshMainMailWindowEvent> (ReloadScrollView);
		TCoreSystem<EventSys>.Instance.RemoveListener<RefreshMailUnreadNumEvent> (RefreshMailUnreadNum);
	}
    #endregion

    #region view handle
    private void InitWindowdetail ()
	{
        RefreshMailUnreadNum();
        TabCtrl.SelectTab(m_cur_rank_type);
	}

    private void RefreshMailUnreadNum(RefreshMailUnreadNumEvent evt = null)
    {
		// Events can arrive while the window is closed; the badges are refreshed again on the next
		// open.
		if (!m_open) {
			return;
		}
        // A count of zero or less hides the badge instead of showing "0".
        if (TCoreSystem<MailSys>.Instance.m_system_unread_num <= 0)
        {
            SetActive(Find("panel/Tab/btn_system/hint"), false);
        }
        else
        {
            SetActive(Find("panel/Tab/btn_system/hint"), true);
            SetLabel(Find("panel/Tab/btn_system/hint/label"), TCoreSystem<MailSys>.Instance.m_system_unread_num.ToString());
        }

        if (TCoreSystem<MailSys>.Instance.m_report_unread_num <= 0)
        {
            SetActive(Find("panel/Tab/btn_report/hint"), false);
        }
        else
        {
            SetActive(Find("panel/Tab/btn_report/hint"), true);
            SetLabel(Find("panel/Tab/btn_report/hint/label"), TCoreSystem<MailSys>.Instance.m_report_unread_num.ToString());
        }
    }

    #endregion

	#region scroll view
	private void ReloadScrollView(RefreshMainMailWindowEvent evt = null)
	{
		if (m_open) {
			SortMailList();
			InitScrollView(false);
			RefreshMailUnreadNum(null);
		}
	}

    #endregion

    #region init

    private void InitStaticText()
    {
        SetLabel(Find("panel/bg/label"), TextData.GetText(202107));
        SetLabel(Find("panel/Tab/btn_system/Text"), TextData.GetText(202108));
        SetLabel(Find("panel/Tab/btn_report/Text"), TextData.GetText(202109));
        SetLabel(Find("panel/Text_protect"), TextData.GetText(202110));
        SetLabel(Find("panel/btn_all_tags/Text"), TextData.GetText(202111));
    }

    #endregion

    #region event handle
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        string name = sender.name;
        switch (name)
        {
            case "btn_close":
                OnClickClose();
                break;
            case "btn_all_tags":
                OnClickAllTags();
                break;
        }

		// Close gets its own click sound; every other click, including ones no case handles, plays
		// the general sound.
		if (name == "btn_close") {
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose ();
		} else {
			TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose ();
		}
    }

    public override void OnClickClose()
    {
        TCoreSystem<UISys>.Instance.CloseWindow(this);
    }

    private void OnClickAllTags()
    {
        Action onSucClick = () =>
        {
            // After all mail is tagged the visible cells are reloaded, then the unread counts are
            // fetched again so the badges match the server.
            InitScrollView();
            Action<int> onFinishSort = (count) =>
            {
                RefreshMailUnreadNum();
            };
            TCoreSystem<MailSys>.Instance.SendGetUnreadMailCount(onFinishSort);
        };

        TCoreSystem<MailSys>.Instance.SendTagAll((uint)m_cur_rank_type, onSucClick);
    }

    private void AddNextPage()
    {
        Action<List<CSMailBriefInfo>> onResponse = (List<CSMailBriefInfo> list) =>
        {
            // An empty or missing page means there is no more mail; a tip is shown and the current
            // list stays.
            if(list == null || list.Count <= 0)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(203401));
               
            }
            else
            {
                // The returned list replaces m_data outright and is not re-sorted, then reloaded
                // with the flag set to true.
                m_data = list;
                InitScrollView(true);
            }
        };
		TCoreSystem<MailSys>.Instance.GetNewMailList(m_cur_rank_type, onResponse);
    }

	public void OnSelectTab(int tab_type)
	{
		Action<List<CSMailBriefInfo>> onResponse = (List<CSMailBriefInfo> list) =>
		{
			// The tab type is only stored once the response arrives, so paging keeps using the old
			// tab until then.
			m_cur_rank_type = tab_type;
			m_data = list;
			SortMailList();
			InitScrollView();
		};
		TCoreSystem<MailSys>.Instance.TryGetMailList(tab_type, onResponse);
	}

    #endregion

    #region scroll view
    private void CreateScrollView()
	{
		m_scroller=Find("panel/scroll_view").GetComponent<EnhancedScroller>();
        m_scroller.Delegate=this;
		m_scroller.scrollerOut=AddNextPage;
		
		GameObject prefab=TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/mail/mail_card.prefab",typeof(GameObject)) as GameObject;
		m_cellViewPrefab=prefab.GetComponent<EnhancedScrollerCellView>();
	}

	private void DestroyScrollView()
	{
		m_scroller = null;
		m_cellViewPrefab = null;
	}

	private void InitScrollView(bool flag = false)
	{
		m_scroller.ReloadData (flag);
	}
	#endregion

	#region IEnhancedScrollerDelegate
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return m_data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller,int dataIndex)
	{
		// Every mail card has the same fixed height of 120.
		return 120;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex,int cellIndex)
	{
		MailCardCellView cellView=scroller.GetCellView(m_cellViewPrefab,dataIndex) as MailCardCellView;
		cellView.name="Cell_"+dataIndex.ToString();
		cellView.SetData (m_data[dataIndex]);

		return cellView;
	}
    #endregion

    #region sort
    private void SortMailList()
    {
        if (m_data == null)
        {
            return;
        }
        // Higher priority comes first, and within the same priority the newer send time comes
        // first.
        m_data.Sort((CSMailBriefInfo a, CSMailBriefInfo b) => {
            int a_priority = GetMailPriority(a);
            int b_priority = GetMailPriority(b);
            int sub = b_priority - a_priority;
            if (sub == 0) {
                // Casting the time difference to int can lose the sign for very large gaps, which
                // would break the ordering.
                return (int)(b.uisendtime - a.uisendtime);
            }
            else {
                return sub;
            }
        });
    }

    /// <summary>
    /// Unclaimed attachments give 2, read-but-unread state gives 1, anything else gives 0; a mail
    /// with an unextracted attachment ranks 2 whatever its read state.
    /// </summary>
    private int GetMailPriority(CSMailBriefInfo mail)
    {
        int pri = 0;
        if (mail == null)
        {
            return pri;
        }
        if (mail.uiisextracted == 0)
        {
            pri += 2;
        }
        else if(mail.uiisreaded == 0)
        {
            pri += 1;
        }
        return pri;
    }
    #endregion

	#region IExecuteLastWindowFunc
	public void WindowOpenFunc ()
	{
		LastWindowOpenEvent evt = GameEvents.Get<LastWindowOpenEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}

	public void WindowCloseFunc ()
	{
		LastWindowCloseEvent evt = GameEvents.Get<LastWindowCloseEvent>();
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}
	#endregion
}
