/*
 * Shows the result of an equipment upgrade for the ResEquipment passed as the first open
 * parameter. It shows that equipment's quality name, icon and quality-coloured level, copies a
 * title background from a child image chosen by quality colour index, and plays a sound.
 */
using UnityEngine;

using UnityEngine.UI;

using zenrelin;

public class EquipmentQualityUpgradeWindow : BaseWindow{

	public Transform nameParent;
	public Image icon;
	public Image titleQualityBg;
	public Text lvLabel;

	public override void OnOpenWindow (params object[] theParams){
		base.OnOpenWindow(theParams);
		ResEquipment equip = theParams[0] as ResEquipment;
		SetNameQuality(equip.qualityID);
		icon.sprite = GameUtils.LoadEquipmentIcon(equip);
		lvLabel.text =  UIUtility.AddQualityColor("Lv."+equip.level, equip.qualityID);

		int qcolorIndex = equip.GetQualityColorIndex();
		string bgpath = "bg/quality_bg_condidates/quality_bg_" + qcolorIndex;
		Image bgicon = UIUtility.GetComponentFromChild<Image>(transform, bgpath);
		titleQualityBg.sprite = bgicon.sprite;
		TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.EQUIPMENT_INCREASE, 1f);
	}

	/// <summary>
	/// Quality IDs count from 1: quality 3 shows child index 2 and hides every other child. A
	/// quality outside 1..childCount leaves no name shown.
	/// </summary>
	private void SetNameQuality(int quality){

		for(int i = 0; i < nameParent.childCount; i++){
			if(i == quality - 1)
				nameParent.GetChild(i).gameObject.SetActive(true);
			else{
				GameObject go = nameParent.GetChild(i).gameObject;
				if(go.activeSelf){
					go.SetActive(false);
				}
			}
		}
	}


}
