/*
 * Side bar that slides in while resources are collected into it and slides out after a pause. Init
 * wires a four-state machine. A new collect moves Idle or Hiding to Showing, the end of the
 * slide-in tween moves to WaitToHide, a 1.5 second timer moves on to Hiding, and the end of the
 * slide-out returns to Idle. A further collect during the wait restarts it. Collect calls are
 * forwarded to a CollectSideBarContentRender, which must be set with SetContentRender before Init.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// resource collect side bar
/// logic:
/// when some resource collected into me
/// i will show the animation
/// </summary>
public class ResourceCollectSideBar : MonoBehaviour, IResourceCollectTarget {
	private enum BarState{
		Idle,
		Showing,
		WaitToHide,
		Hiding
	}

	private enum BarEvent{
		NewCollectArrive,
		Finish,
	}

	protected Transform m_iconPlaceHolderTr;

	public Vector3 appearPosition;
	public Vector3 disappearPosition;
	public float animationDuration = 0.3f;

	private RectTransform m_containerTr;

	private CollectSideBarContentRender m_contentRender;

	private Coroutine m_waitToHideCoroutine;
	private BarState m_barState;
	private float m_timeToHide;
	private StateMachine<BarState,BarEvent> m_fsm;
	public ResourceCollectSys.ResType ForResType {
		get;
		set;
	}
	public void SetContentRender(CollectSideBarContentRender r){
		m_contentRender = r;
	}

	void OnEnter_Idle(){
		m_containerTr.anchoredPosition = disappearPosition;
	}

	void OnEnter_Showing(){
		// Kills any tween on the container, such as a running slide-out, so its OnComplete cannot
		// fire Finish after the bar has started showing again.
		m_containerTr.DOKill ();
		m_containerTr.DOAnchorPos (appearPosition, animationDuration).OnComplete (()=>{
			m_fsm.Fire(BarEvent.Finish);
		});
	}

	void OnEnter_WaitToHide(){
		// Stopping the earlier wait leaves only one pending timer, so each re-entry from a new
		// collect restarts the 1.5 second countdown.
		if(m_waitToHideCoroutine != null){
			StopCoroutine(m_waitToHideCoroutine);
		}
		m_waitToHideCoroutine = StartCoroutine (_WaitToHideEnumberator (1.5f));
	}

	IEnumerator _WaitToHideEnumberator(float sec){
		yield return new WaitForSeconds (sec);
		m_fsm.Fire (BarEvent.Finish);
	}

	void OnEnter_Hiding(){
		m_containerTr.DOAnchorPos (disappearPosition, animationDuration).OnComplete (()=>{
			m_fsm.Fire(BarEvent.Finish);
		});
	}

	public void Init ()
	{
		var tr = this.transform;

		// This child is the target point for flying icons; GetEndScreenPosition reads its screen
		// position.
		m_iconPlaceHolderTr = tr.FindChild("TargetPladeHolder");
		m_containerTr = tr.FindChild ("container").GetComponent<RectTransform> ();

		m_fsm = new StateMachine<BarState, BarEvent> ();

		m_fsm.In (BarState.Idle).On (BarEvent.NewCollectArrive).GoTo (BarState.Showing).ExecuteOnEnter(OnEnter_Idle);

		m_fsm.In (BarState.Showing).On (BarEvent.Finish).GoTo (BarState.WaitToHide).ExecuteOnEnter (OnEnter_Showing);

		m_fsm.In (BarState.WaitToHide).On (BarEvent.Finish).GoTo (BarState.Hiding)
			.On (BarEvent.NewCollectArrive).GoTo(BarState.WaitToHide).ExecuteOnEnter(OnEnter_WaitToHide);

		m_fsm.In (BarState.Hiding).On (BarEvent.Finish).GoTo (BarState.Idle)
			.On (BarEvent.NewCollectArrive).GoTo (BarState.Showing).ExecuteOnEnter (OnEnter_Hiding);

		m_fsm.Initialize (BarState.Idle);
		m_fsm.Start ();

		m_contentRender.OnInit(this.transform);
	}

	void Show(){
		m_containerTr.anchoredPosition = appearPosition;
	}

	void Hide(bool animated =true){
		m_containerTr.anchoredPosition = disappearPosition;
	}

	public virtual void OnResourceCollectStart(Sprite icon)
	{
		// The render refreshes its numbers before the event fires, so the bar shows current values
		// as it slides in.
		m_contentRender.OnCollectStart();
		m_fsm.Fire(BarEvent.NewCollectArrive);
	}
	
	public virtual ResourceCollectSys.ResType GetCollectType()
	{
		return ForResType;
	}
	
	public Vector2 GetEndScreenPosition()
	{
		return m_iconPlaceHolderTr.GetScreenPos();
	}

	public virtual void OnResourceCollected(int ammount)
	{
		Debug.Log("res increase:"+ammount);
		m_contentRender.OnCollected(ammount);
	}

	/// <summary>
	/// Editor context-menu helpers. Place the container by hand, then store its anchoredPosition as
	/// the shown or hidden position.
	/// </summary>
	[ContextMenu("SetAsAppearPosition")]
	public void SetAsAppearPosition(){
		var containerTr = this.transform.FindChild("container") as RectTransform;
		appearPosition = (Vector3)containerTr.anchoredPosition;
	}

	[ContextMenu("SetAsDisappearPosition")]
	public void SetAsDisappearPosition(){
		var containerTr = this.transform.FindChild("container") as RectTransform;
		disappearPosition = (Vector3)containerTr.anchoredPosition;
	}
}
