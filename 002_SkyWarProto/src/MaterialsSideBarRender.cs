/*
 * Content render for a material resource bar. The constructor keeps the bar's type. OnInit maps
 * that type to a Goods resource type, loads the matching ResItem from the table and shows its
 * icon, name and count text. OnCollectStart writes the bag count and capacity directly.
 * OnCollected, after the base effect, passes the new count to NumberChangeEffect.
 */
using zenrelin;
using UnityEngine;
using UnityEngine.UI;

public class MaterialsSideBarRender : CollectSideBarContentRender {
	private ResourceCollectSys.ResType m_resType;
	ResItem item;
	Text maxNum;
	NumberChangeEffect numEffect;

	public  MaterialsSideBarRender(ResourceCollectSys.ResType resType){
		m_resType = resType;
	}
	public override void OnInit (Transform tr)
	{
		base.OnInit (tr);
		maxNum = tr.GetComponentFromChild<Text> ("container/num/maxNum");
		numEffect = tr.GetComponentFromChild<NumberChangeEffect>("container/num");
		item = GetItem (m_resType);
		m_icon.sprite = item.GetIconSprite ();
		m_titleTxt.text = item.name;
		m_progressTxt.gameObject.SetActive (true);
	}
	private void InitNumber(ResItem item){
		var num = TCoreSystem<BagSys>.Instance.GetItemNumByID (item.ID);
		var max = TCoreSystem<ResOutputSys>.Instance.GetResourceCapacity (item.ID);

		m_progressTxt.text = num.ToString();
		//g the max num;
		maxNum.text = EZFunTools.LinkStr("/", max);
		
		// A capacity of zero or less shows a full bar instead of dividing by it. Otherwise, for
		// example, 30 of 120 gives 0.25.
		if(max <= 0){
			m_progressBar.Value = 1;
		}else{
			m_progressBar.Value = (float)num/(float)max;
		}
	}

	private void RefreshNumber(ResItem item){
		var num = TCoreSystem<BagSys>.Instance.GetItemNumByID (item.ID);
		var max = TCoreSystem<ResOutputSys>.Instance.GetResourceCapacity (item.ID);

		numEffect.EnableEffect (num);
		//g the max num;
		maxNum.text = EZFunTools.LinkStr("/", max);
		
		if(max <= 0){
			m_progressBar.Value = 1;
		}else{
			m_progressBar.Value = (float)num/(float)max;
		}
	}

	private ResItem GetItem(ResourceCollectSys.ResType type){
		var t = GetGoodType (type);
		var res_type = (int)t;

		// The Goods enum value serves as the key into the ResItemList table.
		var res = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList> (res_type) as ResItem;
		return res;
	}

	/// <summary>
	/// Gold maps to Coin. Any other unlisted type, such as Equip, logs an error and falls back to
	/// Coin.
	/// </summary>
	private Goods.ResourceType GetGoodType(ResourceCollectSys.ResType t){
		switch(t){
		case ResourceCollectSys.ResType.Gold:
			return Goods.ResourceType.Coin;
		case ResourceCollectSys.ResType.Crystal:
			return Goods.ResourceType.Crystals;
		case ResourceCollectSys.ResType.Iron:
			return Goods.ResourceType.Iron;
		case ResourceCollectSys.ResType.Oil:
			return Goods.ResourceType.Oil;
		default:
			Debug.LogError("invalid type for sideBar:"+t);
			return Goods.ResourceType.Coin;
		}
	}

	public override void OnCollectStart ()
	{
		base.OnCollectStart ();
		InitNumber (item);
	}

	public override void OnCollected (int ammount)
	{
		base.OnCollected (ammount);
		RefreshNumber (GetItem (m_resType));
	}
}
