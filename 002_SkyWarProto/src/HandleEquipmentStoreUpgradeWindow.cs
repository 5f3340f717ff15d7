/*
 * Shows the upgrade panel for an equipment store building. OnCreateWindow caches the labels and
 * hooks the confirm button. OnOpenWindow takes the Building from the first parameter and fills in
 * the levels, the capacity growth between two consecutive store-upgrade entries, the food cost and
 * the upgrade time. Confirming calls BuildingSys.Upgrade, and its callback closes this window and
 * the store window.
 */
using UnityEngine.UI;
using zenrelin;
using UnityEngine;

public class HandleEquipmentStoreUpgradeWindow : BaseWindow{
	private Text capacityGrowthTxt;
	private Text currentLevelTxt;
	private Text nextLevelTxt;

	private Text priceTxt;
	private Text upgraeTimeTxt;

	private Building _building;

	public override void OnCreateWindow(){
		base.OnCreateWindow();
		currentLevelTxt = GetComponentFromChild<Text>("panel/title/Level");
		nextLevelTxt = GetComponentFromChild<Text>("panel/title/increase");
		capacityGrowthTxt = GetComponentFromChild<Text>("panel/Text1");
		SetLabel("panel/benifits", TextData.GetText(100042));
		priceTxt = GetComponentFromChild<Text>("panel/determine/Text");
		upgraeTimeTxt = GetComponentFromChild<Text>("panel/time/Text");

		RegistBtnAction("panel/determine", OnClickUpgrade);

		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
	}

	public override void OnOpenWindow(params object[] theParams){
		base.OnOpenWindow(theParams);
		_building = theParams[0] as Building;
		int currentLevel = _building.Info.Level;

		SetLabel("panel/title/Text", _building.Config.name);


		SetLabel("panel/warehouse1/Text", EZFunTools.LinkStr(_building.Config.name, "Lv.", currentLevel));


		ResEquipStoreUpgrade cfg1 = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipStoreUpgradeList>(currentLevel) as ResEquipStoreUpgrade;
		ResEquipStoreUpgrade cfg2 = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipStoreUpgradeList>(currentLevel+1) as ResEquipStoreUpgrade;

		//没有下一级的数据时隐藏下一级显示
		if(cfg2 == null){
			nextLevelTxt.gameObject.SetActive(false);
		}else{
			currentLevelTxt.text = EZFunTools.LinkStr("Upgrade ", "LV."+currentLevel);
			nextLevelTxt.text =  "LV."+(currentLevel+1);
			// Example: a capacity of 100 at this level and 150 at the next fills the text with 100
			// and 50.
			capacityGrowthTxt.text = TextData.GetText(201802, cfg1.capacity.ToString(), (cfg2.capacity-cfg1.capacity).ToString());
		}

		//食物数量不足则设置红色
		int cfgID = TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(_building.Config.ID, currentLevel);
		ResBuildingUpgrade upgradeCfg = (ResBuildingUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(cfgID);

		//还要考虑加速buff
		float time = Mathf.Ceil(upgradeCfg.upgrade_time * (1-TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33)));

		// Only the first cost entry is compared with the bag count. When it is higher than what is
		// held, the number is formatted through text 100081; otherwise the plain number is shown.
		string foodCountStr = upgradeCfg.cost[0].num > TCoreSystem<BagSys>.Instance.GetItemNumByID(10000)?
			TextData.GetText(100081,upgradeCfg.cost[0].num.ToString()) : ""+upgradeCfg.cost[0].num;

		priceTxt.text = TextData.GetText(100041,foodCountStr);

		upgraeTimeTxt.text = TextData.GetText(100007,GameUtils.FormatLeftTimeStr((int)time));
	}

	public override void OnCloseWindow(){
		base.OnCloseWindow();
	}

	public void OnClickUpgrade(){
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
		//花食物升级建筑

		TCoreSystem<BuildingSys>.Instance.Upgrade(this.gameObject, _building, ()=>{
			//关闭升级界面和仓库界面
			TCoreSystem<UISys>.Instance.CloseWindow(this);
			TCoreSystem<UISys>.Instance.CloseWindow("cangku/equipment_cangku_ui_window");
		});
	}
}
