/*
 * Base content render for a collect side bar. OnInit caches the child widgets under "container".
 * OnCollected plays the icon's collect animation and shows the click effect for one second.
 * Subclasses override these hooks to fill in titles and counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectSideBarContentRender{
	protected Text m_titleTxt;
	protected Text m_progressTxt;
	protected Image m_icon;
	protected ProgressBar m_progressBar;
	GameObject m_clickFx;
	int clickFxSeq;
	Animation animation;
	public virtual void OnInit(Transform tr){
		m_icon = tr.GetComponentFromChild<Image>("container/icon");
		m_titleTxt = tr.GetComponentFromChild<Text>("container/name");
		m_progressTxt = tr.GetComponentFromChild<Text>("container/num");
		m_progressBar = tr.GetComponentFromChild<ProgressBar>("container/progress");
		m_clickFx = tr.Find("container/fx_dianji").gameObject;
		animation = m_icon.GetComponent<Animation>();

		m_progressTxt.gameObject.SetActive(false);
		m_clickFx.SetActive(false);
	}

	public virtual void OnCollectStart(){

	}

	public virtual void OnCollected(int ammount){
		animation.Play("windowCollectAnimctr");

		if(m_clickFx.activeSelf){
			m_clickFx.SetActive(false);
		}
		// Cancels the hide scheduled by an earlier collect, so that timer cannot switch off this
		// new effect before its full second.
		TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(clickFxSeq);
		m_clickFx.SetActive(true);
		clickFxSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(()=>{
			m_clickFx.SetActive(false);
			return;
		},1f);
		
	}
}
