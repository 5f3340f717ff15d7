/*
 * Shows one floating combat number (a heal, a miss, or damage, chosen from the event data), then
 * hides itself two seconds later so the popup system can reuse it.
 */
using System.Collections;
using zenrelin;
using SkyWarProto;
using UnityEngine;

public class DamagePopupComponent : BaseUI
{
	private void Awake()
	{
	}

	public void ActivePopup(DamagePopup data)
	{
		if(data.effct_type==ENUMEFFECTTYPE.EEFFECTTYPE_TREATMENT)
		{
			ShowHeal(data);
		}
		else
		{
			// On a non-treatment event, a damage_value of -1 marks a dodge; any other value is
			// shown as damage.
			if(data.damage_value==-1)
			{
				ShowDodge(data);
			}
			else
			{
				ShowDamage(data);
			}
		}

		StartCoroutine(DelayDisappear());
	}

	private IEnumerator DelayDisappear()
	{
		yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
	}

	private void ShowDodge(DamagePopup data)
	{
		UIUtility.ShowChild(transform,"miss");
		SetLabel(Find("miss/Text"),TextData.GetText(203002));
	}

	private void ShowDamage(DamagePopup data)
	{
		UIUtility.ShowChild(transform,"damage");
		SetLabel(Find("damage/Text"),data.damage_value.ToString());
	}

	private void ShowHeal(DamagePopup data)
	{
		UIUtility.ShowChild(transform, "heal");
		SetLabel(Find("heal/Text"), data.damage_value.ToString());
	}

}
