/*
 * Collect target for a currency icon that reports resourceType, which is Gold by default.
 * GetEndScreenPosition lazily looks up the "ico" child and the click effect, so it must run before
 * OnResourceCollected, which uses m_clickFx. Each collect replays the icon animation and restarts
 * the one-second click effect.
 */
using UnityEngine;

public class CurrencyCollectTarget : MonoBehaviour, IResourceCollectTarget {
	private Transform m_targetTr;
	GameObject m_clickFx;
	int clickFxSeq;
	Animation animation;
	public ResourceCollectSys.ResType resourceType = ResourceCollectSys.ResType.Gold;
	public ResourceCollectSys.ResType GetCollectType()
	{
		return resourceType;
	}
	
	public Vector2 GetEndScreenPosition()
	{
		if(m_targetTr == null){
			m_targetTr = transform.FindChild("ico");
			m_clickFx = transform.Find("fx_dianji").gameObject;
			// When the icon is missing, the object's own screen position is returned and
			// m_targetTr stays null, so the lookup is tried again on the next call.
			if(m_targetTr == null){
				Debug.LogError("target is null, cannot find ico");
				return transform.GetScreenPos();
			}
		}
		return m_targetTr.GetScreenPos();
	}
	
	public void OnResourceCollectStart(Sprite icon)
	{
	}
	
	public void OnResourceCollected(int ammount)
	{
		if(animation == null){
			animation = transform.Find("ico").GetComponent<Animation>();
		}
		animation.Play("windowCollectAnimctr");

		if(m_clickFx.activeSelf){
			m_clickFx.SetActive(false);
		}
		TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(clickFxSeq);
		m_clickFx.SetActive(true);
		clickFxSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(()=>{
			m_clickFx.SetActive(false);
		},1f);

		Debug.Log("increase "+this.resourceType +" : "+ammount);
	}
}
