/*
 * Chat window showing one channel's messages in an EnhancedScroller. OnCreateWindow binds the
 * scroller and loads the chat_msg_card prefab as the cell template. OnOpenWindow subscribes to
 * SyncNewMsgEvent and draws the current tab, and OnCloseWindow unsubscribes. m_data holds the
 * message list from ChatSys; each reload rebuilds the rows from it and scrolls to the newest
 * message. Sends go through ChatSys.SendChatMsg after a length check.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using SkyWarProto;

public class ChatMainWindow : BaseWindow, IEnhancedScrollerDelegate
{
	private EnhancedScroller m_scroller;
	private EnhancedScrollerCellView m_cellViewPrefab;

    private List<MessageInfo> m_data = new List<MessageInfo>();
    /// <summary>
    /// Tab shown on open; starts at World and is kept across openings of the same window instance.
    /// </summary>
    private ChatChannel m_cur_chat_type = ChatChannel.World;

	/// <summary>
	/// 打开页面后显示面板
	/// </summary>
	/// <param name="theParams"></param>
	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
        TCoreSystem<EventSys>.Instance.AddListener<SyncNewMsgEvent>(SyncNewMsg);
        InitWindowdetail();
	}

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<SyncNewMsgEvent>(SyncNewMsg);
    }

    public override void OnCreateWindow()
	{
		base.OnCreateWindow();
		CreateScrollView();

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(this.Find("panel"), UIAniType.Common);
    }

	public override void OnDestroyWindow()
	{
		base.OnDestroyWindow();
		DestroyScrollView();
	}

	private void InitWindowdetail()
	{
        OnTabChange(this.m_cur_chat_type);
    }

    /// <summary>
    /// Any new-message event redraws the list from m_data and jumps to the end.
    /// </summary>
    private void SyncNewMsg(SyncNewMsgEvent evt)
    {
        InitScrollView();
    }

	/// <summary>
	/// Buttons are dispatched by the sender's name. An unlisted name does nothing but still plays
	/// the normal click sound, and only btn_close gets the close sound.
	/// </summary>
	public override void OnPointerClick (UnityEngine.EventSystems.PointerEventData eventData, GameObject sender, object data)
	{
		string guideBtnName = sender.name;
		switch (guideBtnName)
		{
			case "btn_close":
				{
					this.OnClickClose ();
					break;
				}
            case "btn_World":
                {
                    this.OnTabChange(ChatChannel.World);
                    break;
                }
            case "btn_Union":
                {
                    break;
                }
            case "btn_send":
                {
                    this.OnClickSend();
                    break;
                }
        }

        if (guideBtnName == "btn_close")
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        }
        else
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
    }

    public override void OnClickClose()
	{
		TCoreSystem<UISys>.Instance.CloseWindow(this);
	}

    /// <summary>
    /// 切换标签页
    /// </summary>
    /// <param name="type"></param>
    private void OnTabChange(ChatChannel type)
    {
        // Highlights the chosen tab by showing its on child and hiding its off child, does the
        // reverse for the other tab, then reloads the list.
        m_cur_chat_type = type;
        if (type == ChatChannel.World)
        {
            SetActive(Find("panel/Tab/btn_World/on"), true);
            SetActive(Find("panel/Tab/btn_World/off"), false);
            SetActive(Find("panel/Tab/btn_Union/on"), false);
            SetActive(Find("panel/Tab/btn_Union/off"), true);
        }
        else
        {
            SetActive(Find("panel/Tab/btn_World/on"), false);
            SetActive(Find("panel/Tab/btn_World/off"), true);
            SetActive(Find("panel/Tab/btn_Union/on"), true);
            SetActive(Find("panel/Tab/btn_Union/off"), false);
        }

        m_data = TCoreSystem<ChatSys>.Instance.GetMsgList(ChatChannel.World);
        InitScrollView();
    }

    /// <summary>
    /// 发送世界聊天消息
    /// </summary>
    private void OnClickSend()
    {
        Transform inputTrans = Find("panel/bottom/input");
        if (inputTrans == null)
            return;

        InputField input = inputTrans.GetComponent<InputField>();
        if (input == null)
            return;

        string text = input.text;
        // The length limit comes from constant 10801. With a limit of 50, 50 characters are sent
        // and the input cleared, while 51 shows tip 202408 with the limit and keeps the text.
        if (text.Length > ConstantData.GetValue(10801))
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202408, ConstantData.GetValue(10801).ToString()));
        }
        else {
            TCoreSystem<ChatSys>.Instance.SendChatMsg(text);
            input.text = string.Empty;
        }
    }

    //创建滑动列表
    private void CreateScrollView()
	{
		Transform tran = this.Find("panel/scroll_view");
		m_scroller = tran.GetComponent<EnhancedScroller>();
		m_scroller.Delegate = this;

        // Only the prefab's EnhancedScrollerCellView component is kept, as the template the
        // scroller builds rows from.
        var resource = TCoreSystem<ResourceManager>.Instance.LoadResource("Assets/XGame/Resources/UI/Window/Chat/chat_msg_card.prefab", typeof(GameObject)) as GameObject;
        m_cellViewPrefab = resource.GetComponent<EnhancedScrollerCellView>();
	}

	//释放滑动列表
	private void DestroyScrollView()
	{
		// Drops references only; the scroller object itself is left in place.
		m_scroller = null;
		m_cellViewPrefab = null;
	}

    private void InitScrollView()
    {
        m_scroller.ReloadData(false);
        // Scrolls to the last message, index Count - 1 (4 for five messages).
        m_scroller.JumpToDataIndex(m_data.Count - 1, 0, -3);
    }

    #region EnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return m_data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every message row has the same height, 90.
        return 90;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ChatMsgCellView cellView = scroller.GetCellView(m_cellViewPrefab, dataIndex) as ChatMsgCellView;
        // Rows are renamed by data index, e.g. Cell_7, since views are reused for different
        // entries.
        cellView.name = "Cell_" + dataIndex;
        cellView.SetData(m_data[dataIndex]);
        return cellView;
    }
    #endregion
}
