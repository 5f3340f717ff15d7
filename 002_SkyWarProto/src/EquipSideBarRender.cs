/*
 * Equipment bar content with a fixed title, a full progress bar and no count text.
 */
using UnityEngine;

public class EquipSideBarRender : CollectSideBarContentRender {
	public override void OnInit (Transform tr)
	{
		base.OnInit (tr);
		m_titleTxt.text = TextData.GetText (201531);
		m_progressBar.Value = 1;
		m_progressTxt.gameObject.SetActive (false);
	}
}
