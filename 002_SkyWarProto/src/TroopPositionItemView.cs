/*
 * One troop position slot. It shows that position's hero (defence or attack label, wounded timer,
 * tired mark, HP, CE, stars, quality), or an empty slot. It is both a drag source and an
 * IDroppable, taking heroes from list cells or other slots. It does not change the troop itself:
 * it publishes AdjustHeroToCurrentTroopEvent, SwapHeroesInSameTroopEvent or
 * RemoveHeroFromCurrentTroopEvent for listeners to apply. Render subscribes to the hero's injury
 * countdown and the wounded-time event, and Clean unsubscribes. Every edit goes through
 * CheckCanEdit on CurrTroop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GenericPool;

[RequireComponent(typeof(Image))]
public class TroopPositionItemView : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IDroppable
{
	public GameObject heroInfoObj;
	public GameObject heroInjuredStateObj;
	public GameObject heroFatigueStateObj;
	public Text heroInjuredStateTxt;
	public Text heroFatigueStateTxt;
	public Image heroIcon;
	public Transform heroIconParentTr;
	
	public Text CETxt;
	public Text CETitleTxt;
	public ProgressBar hpProgressBar;
	public Text posTypeTxt;
	public Text timeTxt;
	public Image qualityBg;
	
	Hero m_hero;
	public Troop CurrTroop;
	TroopPositionType m_posType;
	public int Position;
	public StarView starView;

	RectTransform _dragParentTr;
	/// <summary>
	/// Lazily finds the nearest parent Canvas. The hero info is reparented to it while dragged.
	/// </summary>
	RectTransform DragParentTr
	{
		get
		{
			if(_dragParentTr==null)
			{
				Canvas parentCanvas = gameObject. GetComponentInParent<Canvas>();
				
				_dragParentTr = parentCanvas.GetComponent<RectTransform>();
				
			}
			return _dragParentTr;
		}
	}
	
	RectTransform _rectTr;
	/// <summary>
	/// Cached RectTransform that OnDrag uses as the plane for projecting the pointer.
	/// </summary>
	RectTransform m_rectTr
	{
		get
		{
			if(_rectTr==null)
			{
				_rectTr = GetComponent<RectTransform>();
			}
			return _rectTr;
		}
	}
	
	public void Render(Hero hero, TroopPositionType posType){
		m_hero = hero;
		m_posType = posType;
		// Any position type other than Defence gets text 201016.
		posTypeTxt.text = posType == TroopPositionType.Defence?TextData.GetText(201015):TextData.GetText(201016);
		TCoreSystem<EventSys>.Instance.AddListener<RefreshHeroWoundedTimeEvent>(OnRefreshHeroWoundedTimeEvent);
		// A null hero renders an empty slot: hero info and timer are hidden.
		if(hero == null){
			heroInfoObj.SetActive(false);
			timeTxt.transform.parent.gameObject.SetActive(false);
		}
		else{
			heroInfoObj.SetActive(true);
			if(hero.IsWounded){
				timeTxt.transform.parent.gameObject.SetActive(true);
				heroInjuredStateObj.SetActive(true);
				heroFatigueStateObj.SetActive(false);
				heroInjuredStateTxt.text = TextData.GetText(201004);
				
				// These handlers stay on the hero's countdown until Clean removes them. SetNewHero
				// therefore calls Clean before rendering a new hero.
				hero.InjuredCountDown.onCountDown +=OnCountDown;
				hero.InjuredCountDown.onComplete +=OnCountDownCompleted;
				m_hero.InjuredCountDown.RefreshNow();
				
			}
			else if(hero.IsTired){
				timeTxt.transform.parent.gameObject.SetActive(false);
				heroInjuredStateObj.SetActive(false);
				heroFatigueStateObj.SetActive(true);
				heroFatigueStateTxt.text = TextData.GetText(201003);
			}
			else{
				timeTxt.transform.parent.gameObject.SetActive(false);
				heroInjuredStateObj.SetActive(false);
				heroFatigueStateObj.SetActive(false);
			}
			
			heroIcon.sprite = hero.GetUIIconSprite();
			
			hpProgressBar.Value = (float)hero.HP/hero.m_hero_attr.m_total_value.Health;
			
			CETitleTxt.text=TextData.GetText(EnumText.ET_CE);
			CETxt.text = hero.GetCE().ToString();
			
			starView.SetStar(hero.m_star_level);
			
			
			//viewQuaulity
			var qualityIndex = m_hero.m_id_cfg.QualityID-1;
			
			var qualityBgPath = "quality_bg_condidates/quality_bg_"+qualityIndex;
			var qualityBgIcon = UIUtility.GetComponentFromChild<Image>(heroInfoObj.transform,qualityBgPath);
			qualityBg.sprite = qualityBgIcon.sprite;
		}
	}
	
	private void OnCountDown(float leftTime, float totalTime, object context)
	{
		// The remaining time is rounded to whole seconds before formatting.
		timeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime),2);
	}
	
	private void OnCountDownCompleted(object context)
	{
		// At the end of the injury timer, only the timer and injured mark are hidden. The tired
		// state is not checked again here.
		timeTxt.transform.parent.gameObject.SetActive(false);
		heroInjuredStateObj.SetActive(false);
	}
	
	public void Clean(){
		
		if(m_hero != null && m_hero.InjuredCountDown!=null){
			m_hero.InjuredCountDown.onComplete-=OnCountDownCompleted;
			m_hero.InjuredCountDown.onCountDown-=OnCountDown;
		}
		TCoreSystem<EventSys>.Instance.RemoveListener<RefreshHeroWoundedTimeEvent>(OnRefreshHeroWoundedTimeEvent);
	}
	
	private void OnRefreshHeroWoundedTimeEvent(RefreshHeroWoundedTimeEvent evt)
	{
		// Compares by reference, so only an event for this slot's hero re-arms the timer.
		if(m_hero == evt.hero){
			if(m_hero.IsWounded){
				timeTxt.transform.parent.gameObject.SetActive(true);
				heroInjuredStateObj.SetActive(true);
				heroInjuredStateTxt.text = TextData.GetText(201004);
				
				m_hero.InjuredCountDown.onCountDown +=OnCountDown;
				m_hero.InjuredCountDown.onComplete +=OnCountDownCompleted;
				m_hero.InjuredCountDown.RefreshNow();
			}
		}
	}

	public Hero GetHero(){
		return m_hero;
	}
	
	public void Drop(GameObject draggingObject, object sender)
	{
		
		Hero targetHero = null;
		
		
		// The sender is either a list cell or another slot. A slot dropped on itself only snaps
		// its info back.
		var roleCellView = sender as SelectableHeroReuseCell;
		if(roleCellView != null)
		{
			targetHero = roleCellView.GetHero();
		}
		else{//来自抽屉拖动
			var roleCellView2 = sender as TroopPositionItemView;
			if(roleCellView2 == this){
				SetbackHeroIcon();
				
				return;
			}
			targetHero = roleCellView2.GetHero();
		}
		
		
		Troop theTroop = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(targetHero);
		
		
		var currTroop = CurrTroop;
		// If the hero belongs to a different troop, the confirm text names the hero, its troop and
		// this troop. The move happens only after the player confirms.
		if(theTroop!=null  && theTroop != CurrTroop){
			
			
			string msg = TextData.GetText(201002,targetHero.m_id_cfg.Name,theTroop.Name,currTroop.Name);
			TCoreSystem<UISys>.Instance.ShowConfirm(msg,()=>{
				
				
				SetNewHero(targetHero);
			});
		}
		
		else if(m_hero == null || theTroop ==null){
			
			SetNewHero(targetHero);
		}
		
		else{
			// Otherwise the hero is already in this troop and the slot is taken, so the two heroes
			// are swapped by event.
			SwapHero(m_hero,targetHero);
		}
		
		
		
	}
	
	void SwapHero(Hero hero1, Hero hero2){
		var evt = GameEvents.Get<SwapHeroesInSameTroopEvent>();
		evt.Hero1 =hero1;
		evt.Hero2 = hero2;
		evt.TheTroop = CurrTroop;
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}
	
	void SetNewHero(Hero targetHero){
		// Clean comes first so the old hero's countdown handlers and the event listener are
		// removed before Render adds them again.
		Clean();
		m_hero = targetHero;
		Render(m_hero,m_posType);
		
		var evt = GameEvents.Get<AdjustHeroToCurrentTroopEvent>();
		evt.TheHero = m_hero;
		// Position tells listeners which slot of the troop receives the hero.
		evt.ToPosition = Position;
		
		TCoreSystem<EventSys>.Instance.Publish(evt);
	}
	
	public void OnBeginDrag (PointerEventData data)
	{

		
		// An empty slot cannot be dragged.
		if(m_hero == null){	
			return;
		}
		
		if(!CheckCanEdit()){
			return;
		}
		
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		
		Vector2 delta = data.delta;

		RectTransform itemToDrag = heroInfoObj.transform as RectTransform;
		
		//添加参数确保Z值正确
		itemToDrag.SetParent(DragParentTr,true);
		// Saves the start position so OnDrag can keep the grab offset, as in the list cell.
		m_posBeforeDrag = itemToDrag.position;
		
		RectTransformUtility.ScreenPointToWorldPointInRectangle(itemToDrag, data.position, data.pressEventCamera, out m_dragPosBeforeDrag);
		
	}
	
	Vector3 m_posBeforeDrag;
	Vector3 m_dragPosBeforeDrag;
	public void OnDrag (PointerEventData eventData)
	{
		if(m_hero == null){
			return;
		}
		
		if(!CheckCanEdit(false)){
			return;
		}
		
		Vector3 localPos;
		if(RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTr, eventData.position, eventData.pressEventCamera, out localPos)){
			
			heroInfoObj.transform.position = localPos + (m_posBeforeDrag-m_dragPosBeforeDrag);
		}	
		else{
			Debug.LogWarning("not hit");
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if(m_hero == null){
			return;
		}
		if(!CheckCanEdit(false)){
			return;
		}
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		// The results list comes from a pool and is returned on both exit paths.
		var results = GenericPool.PoolManager.Instance.GetObject<List<RaycastResult>>();
		EventSystem.current.RaycastAll(eventData, results);	 
		bool handled = false;
		foreach (var e in results)
		{
			Debug.Log("e.gameObject.name:"+e.gameObject.name);
			if (e.gameObject != null)
			{
				var droppable = e.gameObject.GetComponent<IDroppable>();
				if (droppable != null)
				{
					handled = true;
					// Dropping on this same slot counts as handled and only snaps the info back,
					// so nothing is removed.
					if(droppable == this)
					{
						SetbackHeroIcon();
						GenericPool.PoolManager.Instance.ReturnObject(results);
						return;
					}
					// After another droppable takes the hero, this slot renders itself empty. The
					// troop change itself is published by the target's Drop.
					droppable.Drop(heroInfoObj, this);
					SetbackHeroIcon();
					
					
					Render(null,m_posType);
					
					break;
				}
			}
		}
		
		GenericPool.PoolManager.Instance.ReturnObject(results);
		//when drop outside the list, remove the item from current troop
		if(!handled){
			
			var evt = GameEvents.Get<RemoveHeroFromCurrentTroopEvent>();
			evt.TheHero = m_hero;
			TCoreSystem<EventSys>.Instance.Publish(evt);
			
			SetbackHeroIcon();
			Render(null,m_posType);
		}
		
	}

	void SetbackHeroIcon(){
		// Returns the dragged info under heroIconParentTr with a reset local position, scale and
		// rotation.
		var dragItem = heroInfoObj.transform as RectTransform;
		dragItem.SetParent(heroIconParentTr);
		dragItem.localPosition = Vector3.zero;
		dragItem.localScale = Vector3.one;
		dragItem.localRotation = Quaternion.identity;
	}
	
	public void OnClick(){
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		
		if(!CheckCanEdit()){
			return;
		}
		// Clicking an occupied slot only publishes the removal. Unlike a drag-out, it does not
		// clear the display here.
		if(m_hero != null){
			var evt = GameEvents.Get<RemoveHeroFromCurrentTroopEvent>();
			evt.TheHero = m_hero;
			TCoreSystem<EventSys>.Instance.Publish(evt);
		}
	}
	
	/// <summary>
	/// Map state is checked before troop state, so its tip wins when both apply. showTip false
	/// suppresses tips during drag frames.
	/// </summary>
	bool CheckCanEdit(bool showTip = true){
		
		//检查是否存在正在鞭尸的状态，如果是则不可编辑战队
		if(CurrTroop.MapState != MapTroopState.Free){
			if(showTip){
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
			}
			return false;//禁止编辑
		}
		else if(CurrTroop.State != TroopState.Idle){					
			if(showTip){
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
			}
			return false;//禁止编辑
		}
		
		return true;
	}
}
