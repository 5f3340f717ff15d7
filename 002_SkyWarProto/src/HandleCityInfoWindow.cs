/*
 * A popup for one city on the world map. It shows the city's name, coordinates, power and a hero
 * portrait, then picks one of three panels: enter the player's own island, a protection notice, or
 * spy and attack. The city arrives as the first open parameter and is kept in m_currCity for the
 * later button and callback handlers. Attack closes this window and opens the troop selection
 * window with this object as its delegate. That window then calls GetTargetPos,
 * GetSelectButtonText and OnSelectTroop, and OnSelectTroop sends the attack request for the kept
 * city.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleCityInfoWindow : BaseWindow , IUniqueWindow , IHandleWorldTroopSelectWindowDelegate{
	
	public Text titleTxt;
	public Text nameTxt;
	public Text powerTxt;
	public Text coordinateXTxt;
	public Text coordinateYTxt;
	
	
	public Text protectedDesTxt;
	public Text enterOwnIslandTxt;
	public Text spyTxt;
	public Text attackTxt;
	
	public Image headIcon;
	
	public GameObject protectedStateObj;
	public GameObject selfInfoObj;
	public GameObject othersInfoObj;
	
	CountDown m_protectionCountDown;
	public Text countDownTxt;
	
	WorldBuilding m_currCity;
	
	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		
		// The common UI animator is copied onto the "panel" child once, when the window is
		// created, not on each open.
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"),UIAniType.Common);
	}
	
	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		
		// With no parameter the method returns before any label is set, so the texts keep whatever
		// an earlier opening wrote.
		if(theParams.Length == 0){
			Debug.LogError("invalid paramter");
			return;
		}
		
		titleTxt.text = TextData.GetText(202003);
		
		// The as-cast gives null for any other parameter type, and the whole city block is then
		// skipped.
		var city = theParams[0] as WorldBuilding;
		
		
		if(city!=null){
			m_currCity = city;
			nameTxt.text = city.Name;
			// Coordinates are rounded for display, so a position of (12.6, 3.4) shows as 13 and 3.
			coordinateXTxt.text = Mathf.RoundToInt(city.Position.x).ToString();
			coordinateYTxt.text = Mathf.RoundToInt(city.Position.y).ToString(); 
			powerTxt.text = city.CE.ToString();
			RefreshInfoState(city);
		}
		
		// If the hero table has no entry for the city's head id, the portrait falls back to the
		// hero id stored under constant 11101.
		zenrelin.ResHero resHero = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResHeroList>(city.HeadId) as zenrelin.ResHero;
		var headIconTr = Find("panel/hero_information/Head/photo");
		if(resHero != null ){
			LoadHeroIcon(headIconTr, resHero.ID);
		}
		else{
			LoadHeroIcon(headIconTr, ConstantData.GetValue(11101) );
		}
		
	}
	
	void RefreshInfoState(WorldBuilding city){
		
		// ViewTip is hidden first so that only the out-of-view branch below can turn it back on.
		SetActive("panel/ViewTip",false);
		
		// The own-city test runs before the protection test, so the player's own city shows the
		// enter-island panel even while protected.
		if(city.Id == TCoreSystem<WorldSys>.Instance.MyCityInfo.Id){
			
			selfInfoObj.SetActive(true);
			
			protectedStateObj.SetActive(false);
			othersInfoObj.SetActive(false);
			
			enterOwnIslandTxt.text = TextData.GetText(202008);
			
		}else if(city.IsInProtection){
			
			selfInfoObj.SetActive(false);
			
			
			protectedStateObj.SetActive(true);
			othersInfoObj.SetActive(false);
			
			protectedDesTxt.text = TextData.GetText(202005);
			
		}
		else{
			
			selfInfoObj.SetActive(false);
			
			protectedStateObj.SetActive(false);
			othersInfoObj.SetActive(true);
			
			
			spyTxt.text = TextData.GetText(202006);
			attackTxt.text = TextData.GetText(202007);
			
			// Here the position is truncated rather than rounded, so 12.6 is tested as 12. If the
			// city is outside the player's view, the tip replaces the spy/attack panel.
			if(!TCoreSystem<WorldSys>.Instance.IsCoordinateInView((int)city.Position.x,(int)city.Position.y)){
				SetActive("panel/ViewTip",true);
				othersInfoObj.SetActive(false);
			}
			
			
		}
		
	}
	
	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		
		if(m_protectionCountDown!=null){
			m_protectionCountDown.onCountDown-=OnCountDown;
			m_protectionCountDown.onComplete-=OnCompleted;
		}
		
	}
	
	void OnCountDown(float left,float total, object context){
	}
	
	void OnCompleted(object context){
		// When the protection countdown finishes, the panels are chosen again, so a city that has
		// left protection can switch to spy/attack.
		if(m_currCity!=null){
			RefreshInfoState(m_currCity);
		}
		
		m_protectionCountDown = null;
	}
	
	
	/* 侦查 */
	public void OnClickSpy(){
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		var playerCity = TCoreSystem<WorldSys>.Instance.MyCityInfo;
		// The protection checked here is the player's own city, not the target. While it holds,
		// spying waits for confirmation of text 202023, and the window closes only on confirm.
		if(playerCity.IsInProtection){
			
			TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(202023),()=>{
				
				TCoreSystem<WorldSys>.Instance.NotifySpy(m_currCity.Id);
				TCoreSystem<UISys>.Instance.CloseWindow(this);
				
				
			});
		}
		else{
			TCoreSystem<WorldSys>.Instance.NotifySpy(m_currCity.Id);
			TCoreSystem<UISys>.Instance.CloseWindow(this);
			
		}
		
	}
	
	/* 攻击 */
	public void OnClickAttack(){
		
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		// This window is passed as the last open argument, so the troop window can call back into
		// GetTargetPos and OnSelectTroop.
		TCoreSystem<UISys>.Instance.CloseWindow(this);
		//select a troop
		TCoreSystem<UISys>.Instance.OpenWindow("world/world_troops_window",true,UILayer.Dynamic,this);
		
	}
	
	/* 进入自己的岛 */
	public void OnClickEnterOwnIsland(){
		
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		TCoreSystem<UISys>.Instance.CloseWindow(this);
		TCoreSystem<WorldSys>.Instance.EnterOwnIsland();
	}
	
	
	public string GetUniqueWindowKey ()
	{
		// Returns the same key as HandleWorldConfirmWindow.
		return "WorldPopUp";
	}
	
	//IHandleWorldTroopSelectWindowDelegate
	public Vector2 GetTargetPos ()
	{
		return m_currCity.Position;
	}
	
	
	
	public string GetSelectButtonText ()
	{
		return TextData.GetText(202026);
	}
	
	public bool OnSelectTroop (Troop t)
	{
		// Here protection is read from RoleSys rather than from the city info.
		if(TCoreSystem<RoleSys>.Instance.IsInProtection){
			TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(202022), ()=>{
				RequestAttack(t);
			});
		}
		else{
			RequestAttack(t);
		}
		
		// Returns true at once, even while the confirm dialog is still pending. The request goes
		// out only if the player confirms.
		return true;
	}
	
	void RequestAttack(Troop t){
		TCoreSystem<WorldSys>.Instance.RequestAttackCity(t.UID, m_currCity.Id,(bool succ,string errmsg)=>{
			// Only failure gets feedback: the error message passed to the callback is shown as a
			// tip.
			if(!succ){
				TCoreSystem<UISys>.Instance.ShowTip(errmsg);
			}
		});
	}
	
	public bool IsAttackBehaviour ()
	{
		return false;
	}
}
