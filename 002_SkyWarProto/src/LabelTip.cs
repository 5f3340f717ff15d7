/*
 * Tap tip popup. SetText writes the same text into both assigned Text components and remembers the
 * key the tip was opened for. Any click closes the tip through TapTipSys using that key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class LabelTip : BaseUI
{
	public Text adapt_text;
	public Text show_text;

	private RectTransform m_tip_key;

	public void SetText (RectTransform tip_key, string text)
	{
		m_tip_key = tip_key;
		if(adapt_text != null)
		{
			adapt_text.text = text;
		}
		if(show_text != null)
		{
			show_text.text = text;
		}
	}

	public override void OnPointerClick (PointerEventData eventData, GameObject sender, object data)
	{
		base.OnPointerClick (eventData, sender, data);
		TCoreSystem<TapTipSys>.Instance.CloseTip (m_tip_key);
	}
}
