/*
 * Lists every active task series in a scroller and rebuilds the list from GameTaskSys whenever a
 * task or series changes while the window is open. The window is the scroller's delegate and hands
 * each row a TaskItemView and a select handler. Selecting a row claims a completed task's reward,
 * or closes the window and jumps to the task. Opening and closing also publish LastWindowOpenEvent
 * and LastWindowCloseEvent for other windows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;



public class HandleTaskWindow : BaseWindow , IEnhancedScrollerDelegate , IExecuteLastWindowFunc {


	private TaskItemView m_cellPrefab;

	GameTaskDataMgr m_dataMgr;

	EnhancedScroller m_scrollView;


	List< GameTaskSeries > m_taskSerieList;


	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		m_dataMgr = DrivenDataSystem.Instance.GetMgr<GameTaskDataMgr> ( (int)GameTaskType.NotView );
		SetLabel ("panel/bg/label" , TextData.GetText(202203));

        RegistBtnAction("panel/btn_close" , OnClickCloseBtn);	
		m_scrollView = GetComponentFromChild<EnhancedScroller>(transform, "panel/Scroll View");
		m_scrollView.Delegate = this;
		m_cellPrefab = GameUtils.LoadResource<TaskItemView> ("UI/Item/Task/TaskItem.prefab");
		UISys.Instance.CopyGeneralUIAnimator( Find("panel") , UIAniType.Common);
	}

	/// <summary>
	/// A new series is never in the current list, so it always triggers a rebuild, unlike update
	/// and remove, which check membership first.
	/// </summary>
	void OnAddTaskSerie( GameTaskSeries taskSerie )
	{
		RefreshList ();
	}

	void OnUpdateTaskSerie( GameTaskSeries taskSerie )
	{
        if (m_taskSerieList != null && m_taskSerieList.Contains(taskSerie))
	    {
	        RefreshList ();
	    }
	}



	void OnRemoveTaskSerie( GameTaskSeries taskSerie )
	{
		if (m_taskSerieList != null && m_taskSerieList.Contains (taskSerie)) {
			RefreshList();
		}
	}


	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);

        RefreshList();

		EventSys.Instance.AddListener<TaskUpdatedEvent>(OnTaskUpdatedEvent);
		m_dataMgr.onAddData += OnAddTaskSerie;
		m_dataMgr.onRemoveData += OnRemoveTaskSerie;
		m_dataMgr.onUpdateData += OnUpdateTaskSerie;

	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		EventSys.Instance.RemoveListener<TaskUpdatedEvent>(OnTaskUpdatedEvent);
		m_dataMgr.onAddData -= OnAddTaskSerie;
		m_dataMgr.onRemoveData -= OnRemoveTaskSerie;
		m_dataMgr.onUpdateData -= OnUpdateTaskSerie;
	}

	void OnTaskUpdatedEvent(TaskUpdatedEvent evt)
	{
		RefreshList ();
	}

	void RefreshList()
	{
        var list = GameTaskSys.Instance.GetActiveTaskSeriesList();
        ReloadTasks (list);



		for( int i = 0 ; i < list.Count; i ++)
		{
			if( list[i].CurrentTask.Data.ID == 56002)
			{
				Debug.Log( list[i]);
			}
		}
	}
		
	private void ReloadTasks(List<GameTaskSeries> list)
	{
		// A null list leaves the previous rows in place.
		if (list == null) {
			return;
		}
		m_taskSerieList = list;
		m_scrollView.ReloadData(false);
	}


	void OnSelectCell( BaseEnhancedSelectableCellView<GameTaskSeries> cell , GameTaskSeries m_data)
	{

		// Completed tasks play the reward sound and the row's collect effect at once, before the
		// reward request answers; other states close this window before jumping.
		if ( m_data.CurrentTask.State == GameTask.GameTaskState.Completed)
		{
			AudioSystem.Instance.PlaySoundEffect (AudioConstant.SET_REWARD);
			var itemView	= cell as TaskItemView;
			itemView.ShowCollectEfect();

			GameTaskSys.Instance.RequestGetTaskReward( m_data.CurrentTask, delegate(bool succ, string errmsg, List<Goods> goodsList) {
			
			});
		}
		else
		{
			AudioSystem.Instance.PlayClickSoundExceptWindowClose();

			UISys.Instance.CloseWindow(this, true);
			GameTaskSys.Instance.JumpToTask(m_data.CurrentTask);
		}
	}

	#region implemented abstract members of EnhancedScrollerDelegate

	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		if (m_taskSerieList == null) {
			return 0;
		}
		return m_taskSerieList.Count;
	}

	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		// Every row has the same fixed height of 125.
		return 125f;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// Cell views come from the scroller's pool, so each reused view is rendered again and
		// given the select handler again.
		var cellView = scroller.GetCellView(m_cellPrefab, dataIndex ) as TaskItemView;
		var data = m_taskSerieList [dataIndex];
		cellView.Render (data);
        cellView.SetOnSelectListener(OnSelectCell);
		return cellView;
	}

	#endregion
		

    #region IExecuteLastWindowFunc implementation
    /// <summary>
    /// HandleTaskSuggestWindow listens for this and hides itself on the main land scene while this
    /// window is showing.
    /// </summary>
    public void WindowOpenFunc ()
		{
			var evt = GameEvents.Get<LastWindowOpenEvent>();
			EventSys.Instance.Publish(evt );
		}

		public void WindowCloseFunc ()
		{
			var evt = GameEvents.Get<LastWindowCloseEvent>();
			EventSys.Instance.Publish(evt );
		}
		#endregion
}
