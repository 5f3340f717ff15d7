/*
 * Places tip objects over the element that was tapped and parents them all under a foreground
 * window opened in Initialize. One tip is kept per source transform until CloseTip destroys it.
 * Initialize must run before ShowTip, and UnInitialize destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

[RegisterSystemAttribute(typeof(TapTipSys))]
public class TapTipSys : TCoreSystem<TapTipSys>, IInitializeable{

	private Transform m_parentTr;

	private BaseWindow m_win;

	private Dictionary<Transform, TapTip> m_tapTipMap;

	public void Initialize()
	{
		m_win = UISys.Instance.OpenWindow("TapTipWindow",UILayer.Forground);
		m_parentTr = m_win.gameObject.transform;
		m_tapTipMap = new Dictionary<Transform, TapTip>();
	}

	public void UnInitialize(){
		UISys.Instance.CloseWindow(m_win , WindowFlag.DestroyWhenClose);
	}

	public TapTip ShowTip(RectTransform tapSourceTr , GameObject tipObj , Vector2 tapPoint = default(Vector2))
	{
		var tipObjTr = tipObj.GetComponent<RectTransform>();
		tipObjTr.SetParent(m_parentTr);
		tipObjTr.localPosition = Vector3.zero;
		tipObjTr.localScale = Vector3.one;
		tipObjTr.anchorMin = Vector2.zero;
		tipObjTr.anchorMax = Vector2.zero;
		tipObjTr.position = tapSourceTr.position;
		// Anchors are zero, so after moving to the source's position the tip is shifted by half
		// the source's size: a 200x80 source gives an offset of (-100, 40).
		tipObjTr.anchoredPosition += new Vector2 (-tapSourceTr.rect.width/2f , tapSourceTr.rect.height/2f);
		tipObjTr.localRotation = Quaternion.identity;

		var tapTip = GetTapTip ();
		tapTip.TapSourceTr = tapSourceTr;
		tapTip.TipObj = tipObj;
		tapTip.TapPoint = tipObjTr.localPosition;
		// Dictionary.Add throws if the source already has a tip, so CloseTip must run before
		// showing another tip for it.
		m_tapTipMap.Add (tapSourceTr, tapTip);
		return tapTip;
	}

	public void CloseTip(RectTransform tapSourceTr)
	{
		TapTip tip = null;
		m_tapTipMap.TryGetValue (tapSourceTr, out tip);

		if (tip != null && tip.TipObj != null) {
			GameObject.Destroy (tip.TipObj);
		}
		m_tapTipMap.Remove (tapSourceTr);
	}

	private TapTip GetTapTip()
	{
		return new TapTip ();
	}
	
}

public class TapTip
{
	public Transform TapSourceTr;
	public GameObject TipObj;
	public Vector2 TapPoint;
}
