/*
 * A list cell that shows one hero and lets the player drag that hero onto a drop target such as a
 * troop slot. Render fills in the model, home and race icons, CE, energy, level, stars, HP,
 * wounded or tired state and troop membership. A drag that starts mostly vertically moves a
 * floating icon, which is reparented to the enclosing window. Any other drag is forwarded to the
 * parent ScrollRect, so the list still scrolls. On release the icon snaps back and the first
 * IDroppable under the pointer gets Drop(icon, this), from which it can read GetHero. Dragging is
 * refused while the troop from m_CurrentTroopDelegate, or the hero's own troop, is on the map or
 * not idle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zenrelin;

public class SelectableHeroReuseCell : BaseEnhancedSelectableCellView<Hero>,
	IDragHandler,IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{


	public Image homeIcon;
	public Image raceIcon;
	public RectTransform heroModuleContainer;
	
	private RectTransform heroModel;
	
	
	
	public Color modelShadeColor = Color.gray;

	
	public Text CETitleTxt;
	public Text CETxt;
	public Text energyTxt;
	public Text levelTxt;
	public StarView starView;
	public ProgressBar hpProgressBar;
	public Text hpTxt;
	public GameObject stateObj;
	public Text stateTxt;
	public GameObject alreadyBelongsToTroopObj;
	public Text belongsToTroopTxt;
	public Text HeroName;
	
	private bool isSelfDrag;
	ScrollRect parentScroll;
	Transform dragParentTr;
	
	RectTransform m_rectTr;
	Image m_dragIcon;
	GameObject m_dragIconObj;
	RectTransform m_dragIconObjTr;
	Image m_dragIconQuality;
	
	public CurrentTroopDelegate m_CurrentTroopDelegate;
	/// <summary>
	/// Caches the floating drag icon under "icon" and its border image, and hides the icon. It is
	/// shown only during a self drag.
	/// </summary>
	void Awake()
	{
		m_dragIcon = GetComponentFromChild<Image>("icon/icon");
		m_dragIconObj = transform.FindChild("icon").gameObject;
		m_dragIconObj.SetActive(false);
		m_dragIconObjTr = m_dragIconObj.transform as RectTransform;
		m_dragIconQuality = m_dragIconObjTr.Find("border").GetComponent<Image>();
	}

	void Start () {
		parentScroll = GetComponentInParent<ScrollRect>();
		m_rectTr = GetComponent<RectTransform>();
		// The enclosing window's transform becomes the drag parent, so the icon is no longer
		// placed by this cell while it moves.
		dragParentTr = GetComponentInParent<BaseWindow>().gameObject.transform;
	}

	public Hero GetHero(){
		return m_data;
	}

	public override void Render (Hero data)
	{
		base.Render (data);

		zenrelin.ResHero heroIDCfg = data.m_id_cfg;
		
		ResHeroHome homeCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroHomeList>((int)heroIDCfg.Home) as ResHeroHome;
		ResHeroRace raceCfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroRaceList>((int)heroIDCfg.Race) as ResHeroRace;
		homeIcon.sprite = GameUtils.LoadUISprite("Hero/HomeBGIcons/"+homeCfg.Icon);
		raceIcon.sprite = GameUtils.LoadUISprite("Hero/RaceIcons/"+raceCfg.Icon);
		
		m_dragIcon.sprite = data.GetUIIconSprite();
		
		GameObject heroObj = ResHero_ext.LoadUIModel(heroIDCfg,heroModuleContainer);
		heroModel = heroObj.transform as RectTransform;
		
		
		CETitleTxt.text = TextData.GetText(100012);
		CETxt.text = data.GetCE().ToString();
		
		// Energy reads as current/max, for example "30/50".
		energyTxt.text = EZFunTools.LinkStr(data.VIT,"/",data.m_vit_max);
		levelTxt.text = UIUtility.AddQualityColor("Lv."+ data.m_level.ToString(),HeroQuality.GetQualityAdv(heroIDCfg.QualityID));
		starView.SetStar(data.m_star_level);



		// Wounded takes priority: a hero that is both wounded and tired shows only the wounded
		// text.
		if(data.IsWounded || data.IsTired){
			stateObj.SetActive(true);
			if(data.IsWounded){
				stateTxt.text = TextData.GetText(201004);
			}
			else{
				stateTxt.text = TextData.GetText(201003);
			}
			
		}
		else{
			stateObj.SetActive(false);
		}
		
		// The HP fraction drives the bar and the label. For example, 450/600 gives a 0.75 bar and
		// "75%". The percentage is truncated, so 599/600 shows "99%".
		hpProgressBar.Value = (float)data.HP/data.m_hero_attr.m_total_value.Health;
		hpTxt.text = EZFunTools.LinkStr(((int)((float)data.HP/data.m_hero_attr.m_total_value.Health*100)).ToString(),"%");
		
		
	
		Troop theTroop = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(data);
		if(theTroop != null){
			alreadyBelongsToTroopObj.SetActive(true);
			belongsToTroopTxt.text = TextData.GetText(201013,theTroop.Name);
		}
		else{
			alreadyBelongsToTroopObj.SetActive(false);
		}
		
		
		
		HeroName.text = UIUtility.AddQualityColor(heroIDCfg.Name,HeroQuality.GetQualityAdv(heroIDCfg.QualityID));
		LoadIcon(transform.Find("pinji/bg"),"Hero/HeroQuality/","quality_"+HeroQuality.GetQualityAdv(heroIDCfg.QualityID));
		LoadIcon(transform.Find("quality"),"Hero/HeroItemQuality/","quality_"+HeroQuality.GetQualityAdv(heroIDCfg.QualityID));
		
		//drag cell id bg
		int qualityIndex = data.m_id_cfg.QualityID-1;
		
		string qualityBgPath = "quality_bg_condidates/quality_bg_"+qualityIndex;
		var qualityBgIcon = UIUtility.GetComponentFromChild<Image>(m_dragIconObjTr,qualityBgPath);
		m_dragIconQuality.sprite = qualityBgIcon.sprite;
	}
	
	
	public void OnBeginDrag (PointerEventData data)
	{

		Vector2 delta = data.delta;
		// Only the first delta picks the mode, which is kept in isSelfDrag for OnDrag and
		// OnEndDrag. GetIfSelfDrag tests |dy+dy| > |dx|, so a delta of (3,2) gives 4 > 3 and
		// counts as a self drag.
		isSelfDrag = GetIfSelfDrag(delta);
		
		Troop theTroop = TCoreSystem<TroopSys>.Instance.GetTroopThatHeroBelongsTo(m_data);
		// Moving a hero out of a troop that is on the map or busy would change that troop. The
		// drag is cancelled with a tip, and this return also skips handing the begin event to the
		// scroll view.
		if(theTroop!=null && isSelfDrag){
			//检查是否存在正在鞭尸的状态，如果是则不可编辑战队，也不可拖拽
			if(theTroop.MapState != MapTroopState.Free){
				isSelfDrag = false;//发生拖动的时候会造成战队变动，所以阻止拖动
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
				return;//禁止编辑
			}
			else if(theTroop.State != TroopState.Idle){					
				isSelfDrag = false;//发生拖动的时候会造成战队变动，所以阻止拖动
				TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
				return;//禁止编辑
			}
		}
		

		// Every non-self drag goes to the ScrollRect for begin, drag and end, so the list scrolls
		// as usual.
		if(!isSelfDrag && parentScroll != null){
			
			parentScroll.OnBeginDrag(data);
			return;
		}
		
		if(!CheckCanEdit()){
			return;
		}
		
		var itemToDrag = m_dragIconObjTr;

		// The icon is reparented to the window, and its world position is saved so OnDrag can keep
		// the grab offset.
		itemToDrag.SetParent(dragParentTr);
		m_posBeforeDrag = itemToDrag.position;


		m_dragIconObj.SetActive(true);
		
		// Records the pointer's world point at the start. Together with m_posBeforeDrag, this
		// keeps the icon offset from the pointer the same as when the drag began.
		RectTransformUtility.ScreenPointToWorldPointInRectangle(itemToDrag, data.position, data.pressEventCamera, out m_dragPosBeforeDrag);

	}


	private bool GetIfSelfDrag(Vector2 delta)
	{
		if (Mathf.Abs(delta.y+delta.y) > Mathf.Abs(delta.x))
		{
			 return true;
		}
		return false;
	}

	Vector3 m_posBeforeDrag;
	Vector3 m_dragPosBeforeDrag;
	public void OnDrag (PointerEventData eventData)
	{

		// Stops the release after a drag from also counting as a click on the cell.
		eventData.eligibleForClick = false;
		if (!isSelfDrag && parentScroll != null) {

			parentScroll.OnDrag(eventData);
			return;
		}

		// Called with showTip false so a tip is not shown on every drag frame.
		if(!CheckCanEdit(false)){
			return;
		}

		Vector3 localPos;
		if(RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTr, eventData.position, eventData.pressEventCamera, out localPos)){
			var dragItemTr = m_dragIconObjTr;
			// If the icon started at (100,50) and the pointer at (110,60), the offset is
			// (-10,-10). A pointer at (200,80) then puts the icon at (190,70).
			dragItemTr.position = localPos + (m_posBeforeDrag-m_dragPosBeforeDrag);
		}	
		else{
			Debug.LogWarning("not hit");
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{

		if (!isSelfDrag && parentScroll != null) {

			parentScroll.OnEndDrag(eventData);
			return;
		}
		
		if(!CheckCanEdit(false)){
			return;
		}

		var itemToDrag = m_dragIconObjTr;

		// The icon is put back on the cell and reset before the raycast, so it always returns
		// whether or not a target takes the drop.
		itemToDrag.SetParent(transform);
		itemToDrag.localPosition = Vector3.zero;
		itemToDrag.localScale = Vector3.one;
		itemToDrag.localRotation = Quaternion.identity;
		m_dragIconObj.SetActive(false);


		var results = new System.Collections.Generic.List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, results);


		// Only the first IDroppable found gets the drop. A release over nothing droppable has no
		// further effect.
		foreach (var e in results)
		{
			if (e.gameObject != null)
			{
				var droppable = e.gameObject.GetComponent<IDroppable>();
				if (droppable != null)
				{
					droppable.Drop(m_dragIconObj, this);
					break;
				}
			}
		}




	}
	
	bool CheckCanEdit(bool showTip = true){
		// With no delegate set, editing is always allowed. Map state is checked before troop
		// state, so its tip wins when both apply.
		if(m_CurrentTroopDelegate != null){
			Troop theTroop = m_CurrentTroopDelegate();
			//检查是否存在正在鞭尸的状态，如果是则不可编辑战队
			if(theTroop.MapState != MapTroopState.Free){
				if(showTip){
					TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
				}
				return false;//禁止编辑
			}
			else if(theTroop.State != TroopState.Idle){					
				if(showTip){
					TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
				}
				return false;//禁止编辑
			}
		}
		return true;
	}
	
	/// <summary>
	/// Supplies the troop being edited, so CheckCanEdit can block drags while it is busy.
	/// </summary>
	public delegate Troop CurrentTroopDelegate();
}
