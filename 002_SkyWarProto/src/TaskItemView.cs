/*
 * Draws one row of the task list for a task series and switches between in-progress, completed and
 * archived layouts by the current task's state. Awake caches the child widgets and wires the go
 * and receive buttons to OnSelect, whose listener the list window sets. Reward cells are rebuilt
 * in reward order on each render, and ShowCollectEfect relies on that order to find the cell for
 * each reward.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using zenrelin;

public class TaskItemView : BaseEnhancedSelectableCellView<GameTaskSeries> {


	Text m_titleTxt ;
	Transform m_goodsContainerTr;
	GameObject REWARD_CELL_PREFAB;

	Image m_star1;
	Image m_star2;
	Image m_star3;

	Image[] m_stars;

	Text m_progressTxt;


	GameObject m_normalStateObj;
	GameObject m_archiveStateObj;
	GameObject m_completedStateObj;
	GameObject m_guideBtnObj;

	Text m_guideBtnTxt;


	void Awake()
	{
		var trans	= this.transform;
		m_titleTxt = GetComponentFromChild<Text>(trans , "title_container/label");

		m_progressTxt = GetComponentFromChild<Text>(trans , "title_container/label_num");

		m_guideBtnTxt = GetComponentFromChild<Text>(trans , "normal/btn_GO/Text");
		m_star1		= GetComponentFromChild<Image>( trans , "star/item_star/ico" );
		m_star2		= GetComponentFromChild<Image>( trans , "star/item_star1/ico" );
		m_star3		= GetComponentFromChild<Image>( trans , "star/item_star 2/ico" );
        m_goodsContainerTr = trans.Find("reward");

		// Star images in display order; RenderStars turns on the first N of them.
		m_stars = new Image[]{ m_star1 , m_star2 , m_star3};


		if ( REWARD_CELL_PREFAB == null)
        {
			REWARD_CELL_PREFAB = GameUtils.LoadResource<GameObject>( "UI/Item/Task/TaskRewardItem.prefab" );
		}

		m_normalStateObj = trans.FindChild( "normal").gameObject;
		m_completedStateObj = trans.FindChild("completed").gameObject;
		m_archiveStateObj = trans.FindChild("achived").gameObject;

		m_guideBtnObj = trans.FindChild( "normal/btn_GO" ).gameObject;

		m_guideBtnTxt.text = TextData.GetText (202201);


		// Both the go and receive buttons call OnSelect, and the owner's handler decides from the
		// task state what happens.
		m_guideBtnObj.GetComponent<Button>().onClick.AddListener(OnClickGo);

		var btn = GetComponentFromChild<Button>( trans ,  "completed/btn_Receive");
        btn.onClick.AddListener(OnClickGo);
	}

	public override void Render(GameTaskSeries data)
	{
		base.Render(data);

		RefreshData (data);
	}

	void RefreshData(GameTaskSeries data )
	{
		var resTask = data.CurrentTask.Data;

		//最后一个任务完成之后开始是 achieved
		if (data.CurrentTask.State == GameTask.GameTaskState.Completed) {	// 显示 完成任务 UI
			
			m_completedStateObj.SetActive( true );
			m_normalStateObj.SetActive( false );

			m_archiveStateObj.SetActive( false );
			RenderRewards ();

			SetActive ("star", true);
			RenderStars (resTask.Star);
		} else if (data.CurrentTask.State == GameTask.GameTaskState.Activated) {
			m_completedStateObj.SetActive( false );
			m_normalStateObj.SetActive( true );
			m_archiveStateObj.SetActive( false );

			// The go button is shown only for tasks whose jump target is above zero.
			if (resTask.JumpID > 0)
			{
				m_guideBtnObj.SetActive( true);
			}
			else
			{
				m_guideBtnObj.SetActive( false);
			}

			RenderRewards ();

			SetActive ("star", true);
			RenderStars (resTask.Star);
		} else if (data.CurrentTask.State == GameTask.GameTaskState.SerieCompleted) {
				// 整个系列转变为归档状态
			m_completedStateObj.SetActive( false );
			m_normalStateObj.SetActive( false );
			m_archiveStateObj.SetActive( true );

			// Archived series show no rewards and no stars.
			GameUtils.RemoveChildren (m_goodsContainerTr);

			SetActive( "star" , false);

		}

		m_titleTxt.text = resTask.Description;
		// Progress is written in every state: progress 3 with count 10 gives "3/10".
		m_progressTxt.text = TortaDorTools.LinkStr( data.GetCurrentTaskProgress() , "/" , resTask.count);

	}

	void OnTaskStateChanged(  GameTask.GameTaskState state )
	{
		RefreshData (m_data);
	}

	void RenderRewards()
	{	
		GameUtils.RemoveChildren (m_goodsContainerTr);				// 清除之前的显示

		var resTask = m_data.CurrentTask.Data;
		var taskRewarList = resTask.TaskReward;

		// One cell per reward, in list order; ShowCollectEfect finds reward i's cell by child
		// index i, so this order must be kept.
		for( int i = 0 ; i < taskRewarList.Count; i ++)
		{
			var reward = taskRewarList[i];
        	var item = TableLoader.Instance.GetEntry<ResItemList>(reward.ID) as ResItem;
			var itemView = GameUtils.InstantiateGameObject( REWARD_CELL_PREFAB, m_goodsContainerTr);
			var itemTr = itemView.transform;

			var ico = GetComponentFromChild<Image>(itemTr , "ico");
			ico.sprite = item.GetIconSprite();

			var numTxt = GetComponentFromChild<Text>(itemTr , "num");
			// A reward of 5 shows as "x5".
			numTxt.text = TortaDorTools.LinkStr("x" , reward.Num);
		}
	}

	void RenderStars(int star)
	{
		// More than three stars logs an error and leaves the previous stars unchanged. With star
		// 2, the first two images show and the third is hidden.
		if( star > 3)
		{
			Debug.LogError("too many stars!");
			return;
		}

		for( int i = 0 ; i < m_stars.Length; i ++)
		{
			var starImg = m_stars[i];
			if( i < star)
			{
				starImg.gameObject.SetActive( true );
			}
			else
			{
				starImg.gameObject.SetActive( false );
			}
		}
	}

	void OnClickGo(){
		OnSelect ();
	}

	public void ShowCollectEfect(){


		var resTask = m_data.CurrentTask.Data;
		var taskRewarList = resTask.TaskReward;

		if( taskRewarList != null && taskRewarList.Count >0)
		{
			var sys = ResourceCollectSys.Instance;
			for( int i = 0 ; i < taskRewarList.Count; i ++)
			{
				var reward = taskRewarList[i];
				var item = TableLoader.Instance.GetEntry<ResItemList>(reward.ID) as ResItem;
				// Hero rewards open the recruit window; other rewards fly from the icon of the
				// matching reward cell.
				if( item.type == (int)GameResourceType.Hero)
				{
					UISys.Instance.OpenWindow("hero/hero_recruited_window", UILayer.Dynamic , item.ID);
				}
				else
				{
					var type = sys.ResTypeFromItemID( item.ID );
					var container = m_goodsContainerTr.GetChild(i);

					container = container.FindChild("ico");
					if( container == null)
					{
						Debug.LogError("cannot find ico tr");
					}
					else
					{
						sys.ShowCollectEffect( type , container , reward.Num , item.GetIconSprite() );
					}
				}
			}
		}
	}
	}
