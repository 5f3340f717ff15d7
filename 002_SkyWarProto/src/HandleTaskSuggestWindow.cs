/*
 * Shows one suggested task in a "guide" panel, with an in-progress view and a finished view; the
 * task is fetched again from GameTaskSys on every refresh. Opening draws the panel and subscribes
 * to task updates, series updates and the task list window's open and close events. Closing
 * unsubscribes, so opens and closes must stay paired. Either button claims a completed task's
 * reward or jumps to an unfinished task. The guide effect is kept to one instance at a time
 * through ClearPreviousTaskGuideEffect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using zenrelin;

public class HandleTaskSuggestWindow : BaseWindow {

	GameTask m_suggestTask;

	GameTaskDataMgr m_dataMgr;

	Transform m_iconTr;

	/// <summary>
	/// Static, so it is shared by every instance and kept across closes; nothing shown resets it,
	/// so the highlight appears only on the first refresh that finds a task.
	/// </summary>
	static bool showed_high_light = false;

	public override void OnCreateWindow()
	{	
		base.OnCreateWindow();
		RegistBtnAction ("guide/normal" , OnClickGo);
		RegistBtnAction ("guide/finish" , OnClickGo);
		m_iconTr = Find(  "guide");
		m_dataMgr = DrivenDataSystem.Instance.GetMgr<GameTaskDataMgr> ( (int)GameTaskType.NotView );	
	}

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		RefreshTaskInfo (true);

		EventSys.Instance.AddListener<TaskUpdatedEvent>(OnTaskUpdatedEvent);

		EventSys.Instance.AddListener<LastWindowOpenEvent>( OnLastWindowOpenEvent);

		EventSys.Instance.AddListener<LastWindowCloseEvent>( OnLastWindowCloseEvent);

		m_dataMgr.onUpdateData += OnUpdateGameTaskSerie;
	}



	void SetTitle(string title )
	{
	}

	/// <summary>
	/// Sent when the task list window opens; on the main land scene this panel animates away while
	/// the list shows, and returns on LastWindowCloseEvent.
	/// </summary>
	void OnLastWindowOpenEvent(LastWindowOpenEvent evt)
	{
		if (SceneMgr.Instance.CurrentSceneController is MainLandSceneController) {
			OnStartCloseWindowAnimation (null);
		}
	}

	void OnLastWindowCloseEvent(LastWindowCloseEvent evt)
	{
		if (SceneMgr.Instance.CurrentSceneController is MainLandSceneController) {
			OnStartOpenWindowAnimation (null);
		}
	}

   void OnUpdateGameTaskSerie( GameTaskSeries taskSerie )
   {
       // Only the series that owns the shown task triggers a redraw; null means no task was found
       // at the last refresh.
       if ( m_suggestTask != null && taskSerie.Id == m_suggestTask.Owner.Id)
		{
			RefreshTaskInfo (false);
		}
   }

	void RefreshTaskInfo( bool is_init_window = false  )
	{
		var taskSerie = GameTaskSys.Instance.GetSuggestTaskSeries();

		if ( taskSerie == null || taskSerie.CurrentTask == null) {
			Debug.LogError( "no suggest task");
			SetActive( "guide" , false);
			return;
		}

		SetActive( "guide" , true);

		m_suggestTask = taskSerie.CurrentTask;


		// Activated tasks show their progress: a description "Build" with progress 3 and count 10
		// gives "Build 3/10". Any other state uses the finish view.
		if ( m_suggestTask.State == GameTask.GameTaskState.Activated)
		{	
			SetActive ("guide/normal", true);
			SetActive ("guide/finish", false);
			SetLabel ("guide/normal/text", TortaDorTools.LinkStr ( m_suggestTask.Data.Description , " " ,taskSerie.GetCurrentTaskProgress() , "/" , m_suggestTask.Data.count));

			if (!showed_high_light) {
				SetActive ("guide/normal/high_light", true);
				showed_high_light = true;
			} else {
				SetActive ("guide/normal/high_light", false);
			}

			if( m_suggestTask.Data.GuideEffect > 0)
			{
				ShowGuideEffect();
			}
			else
			{
				HideGuideEffect();
			}
		}
		else
		{
			SetActive ("guide/normal", false);
			SetActive ("guide/finish", true);
			SetLabel ("guide/finish/text", m_suggestTask.Data.Description );


			if (!showed_high_light) {
				SetActive ("guide/finish/high_light", true);
				showed_high_light = true;
			} else {
				SetActive ("guide/finish/high_light", false);
			}
		}
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();

		EventSys.Instance.RemoveListener<TaskUpdatedEvent>(OnTaskUpdatedEvent);
		EventSys.Instance.RemoveListener<LastWindowOpenEvent>( OnLastWindowOpenEvent);
		EventSys.Instance.RemoveListener<LastWindowCloseEvent>( OnLastWindowCloseEvent);

		m_dataMgr.onUpdateData -= OnUpdateGameTaskSerie;
	}

	void OnTaskUpdatedEvent(TaskUpdatedEvent evt)
	{
		if ( m_suggestTask != null && evt.TheTask.Owner.Id == m_suggestTask.Owner.Id)
		{
			RefreshTaskInfo (false);
		}
	}

	void OnClickGo( Transform btnTr ){

		SetActive ("guide/finish/high_light", false);
		SetActive ("guide/normal/high_light", false);

		// Published before the null check, so the cancel goes out even when no task is shown.
		var evt = GameEvents.Get<OpenWindowCancelBuildOrEditStateEvent>();

		EventSys.Instance.Publish(evt );

		if ( m_suggestTask == null)
		{
			return;
		}

		HideGuideEffect();

		if ( m_suggestTask.State == GameTask.GameTaskState.Completed)
		{
			RequestGetReward();
		}
		else
		{
			AudioSystem.Instance.PlayClickSoundExceptWindowClose();
			GameTaskSys.Instance.JumpToTask(m_suggestTask);
		}
	}

	void OnClearPreviousTaskGuideEffect(ClearPreviousTaskGuideEffect evt)
	{
		HideGuideEffect();
	}

	/// <summary>
	/// The clear event goes out before this instance subscribes, so other instances hide their
	/// effects while this one keeps its own; swapping the order would hide the effect being shown.
	/// </summary>
	void ShowGuideEffect()
	{
		var evt = GameEvents.Get<ClearPreviousTaskGuideEffect>();
		EventSys.Instance.Publish( evt );
		EventSys.Instance.AddListener<ClearPreviousTaskGuideEffect>( OnClearPreviousTaskGuideEffect );
		SetActive( "guide/guide_effect" , true );
	}

	void HideGuideEffect(){
		EventSys.Instance.RemoveListener<ClearPreviousTaskGuideEffect>( OnClearPreviousTaskGuideEffect );
		SetActive( "guide/guide_effect" , false );
	}
	

	void RequestGetReward()
	{
		if (m_suggestTask == null) {
			return;
		}

		// Copied into locals so the callback uses the clicked task even if a refresh replaces
		// m_suggestTask before the reply arrives.
		var guide_id = m_suggestTask.Data.GuideID;
		var task = m_suggestTask;

		// The callback returns early when the request fails, so effects, the talk window and the
		// sound run only when the reward was granted.
		GameTaskSys.Instance.RequestGetTaskReward( task, delegate(bool succ, string errmsg, List<Goods> goodsList) {
					if (!succ) {
						return;
					}
					

					var container = m_iconTr;
					foreach( var reward in task.Data.TaskReward)
					{
						var item = TableLoader.Instance.GetEntry<ResItemList>(reward.ID) as ResItem;
						if( item != null)
						{
							// Heroes open the recruit window; other rewards fly out from the guide
							// panel transform.
							if( item.type == (int)GameResourceType.Hero)
							{
								UISys.Instance.OpenWindow("hero/hero_recruited_window", UILayer.Dynamic , item.ID);
							}
							else
							{
								var sys = ResourceCollectSys.Instance;
								var type = sys.ResTypeFromItemID( item.ID );
								sys.ShowCollectEffect( type , container , reward.Num  , item.GetIconSprite() );
							}
						}
						else
						{
							Debug.LogError("item is null");
						}
					}
					TaskGuideSys.Instance.TryOpenTalkWindow(guide_id);
			AudioSystem.Instance.PlaySoundEffect (AudioConstant.SET_REWARD);
		});
	}
}
