/*
 * Cell for one potion item shown next to a hero. It displays the bag count and item icon, grayed
 * out and unclickable when the count is zero or less. A click sends message 129 to use one potion
 * on the hero (object type 1). The response callback redraws the cell and publishes
 * HeroHpRefreshEvt with the hero uid.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;
using zenrelin;

public class PotionCell : BaseUI {
	private int m_potion_id;
	private int m_hero_uid;

	public void SetData(int hero_uid, int potion_id)
	{
		m_hero_uid = hero_uid;
		m_potion_id = potion_id;
		InitDrugItem ();
	}

	private void InitDrugItem ()
	{
		int item_num = BagSys.Instance.GetItemNumByID (m_potion_id);
		// A count of zero or below grays the icon and disables the button, so no use request can
		// be sent.
		if (item_num <= 0) {
			UIUtility.SetImageGray (Find ("ico"), true);
			GetComponent<Button> ().enabled = false;
		} else {
			UIUtility.SetImageGray (Find ("ico"), false);
			GetComponent<Button> ().enabled = true;
		}
		ResItem resItem = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList> (m_potion_id) as ResItem;
		UIUtility.SetLabel (transform.Find ("bg/effect"), item_num.ToString ());
		UIUtility.LoadIcon (transform.Find ("ico"), "Item/", resItem.icon);
	}

	public void OnClick()
	{
		CSMsg msg = NetworkSys.Instance.BuildCSMsg (129);
		msg.stBody.stGoodUSEReq.iUidGood = m_potion_id;
		msg.stBody.stGoodUSEReq.iUseCount = 1;
		msg.stBody.stGoodUSEReq.iObjectType = 1;
		msg.stBody.stGoodUSEReq.iUidObject = m_hero_uid;
		// The callback redraws and publishes the event without checking the result value.
		NetworkSys.Instance.SendCSMsgWithCallback (msg, delegate(CSMsgResult result, CSMsg recv_msg) {
			InitDrugItem();
			var hpRef = GameEvents.Get<HeroHpRefreshEvt>();
			hpRef.hero_uid = m_hero_uid;
			TCoreSystem<EventSys>.Instance.Publish(hpRef);
		}, gameObject, NetConnectionType.GameServer);
	}
	
}
