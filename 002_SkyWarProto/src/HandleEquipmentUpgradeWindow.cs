/*
 * Confirmation window for upgrading a building. OnCreateWindow caches labels, containers and the
 * unlock item prefab. OnOpenWindow takes the Building as its first parameter and shows the
 * equipment unlocked at the next level, the upgrade cost, the buff-reduced time and the building
 * model. Confirming hands the upgrade to BuildingSys, whose completion callback closes this window
 * and the equipment factory window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class HandleEquipmentUpgradeWindow : BaseWindow
{
    private Building _building;

    private Text nameLabel;
    private Text priceLabel;
    private Text leftTimeLabel;
    private Text toLevelLabel;
    private Text titleLabel;

    private Transform unlockEquipsParentTr;
    private GameObject unlockedEquipPrefab;

    Transform modelContainerTr;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        this.titleLabel = this.GetComponentFromChild<Text>("panel/Text_upgrading");
        this.nameLabel = this.GetComponentFromChild<Text>("panel/title/Text");
        this.priceLabel = this.GetComponentFromChild<Text>("panel/determine/Text");
        this.leftTimeLabel = this.GetComponentFromChild<Text>("panel/time/Text");
        this.toLevelLabel = this.GetComponentFromChild<Text>("panel/title/Text2");

        this.modelContainerTr = Find("panel/model/container");

        this.unlockEquipsParentTr = Find("panel/unlocklist");
        this.unlockedEquipPrefab = GameUtils.LoadResource<GameObject>("UI/Item/UnlockEquipItem.prefab");
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        _building = theParams[0] as Building;
        // Unlocks and the target label use level + 1, while the upgrade table entry is looked up
        // for the current level.
        int level = _building.Info.Level;
        List<zenrelin.ResEquipment> list = TCoreSystem<EquipmentFactoryUpgradeMgr>.Instance.GetUnlockEquipments(
            _building.Config.ID,
            level + 1
        );
        LayoutUnlockedEquipments(list);
        this.titleLabel.text = EZFunTools.LinkStr(TextData.GetText(100001), " ", "Lv", level);
        this.nameLabel.text = _building.Config.name;
        this.toLevelLabel.text = EZFunTools.LinkStr("Lv", level + 1);
        ResBuildingUpgrade data = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingUpgradeList>(
            TCoreSystem<BuildingSys>.Instance.GetUpgradeCfgID(this._building.Config.ID, level)
            ) as ResBuildingUpgrade;

        // Only the first cost entry is shown. When it exceeds the player's count of item 10000, a
        // different text format is used.
        this.priceLabel.text = data.cost[0].num <= TCoreSystem<BagSys>.Instance.GetItemNumByID(10000) ?
            data.cost[0].num.ToString() : TextData.GetText(100081, data.cost[0].num.ToString());
        // The time is the table's upgrade time reduced by a decoration buff and rounded up: 90
        // with a buff of 0.15 gives 76.5, shown as 77.
        float tmpTime = Mathf.Ceil(data.upgrade_time * (1 - TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33)));
        this.leftTimeLabel.text = GameUtils.FormatLeftTimeStr((int)tmpTime, 2);

        // Old model children are removed first so that reopening does not stack models.
        GameUtils.RemoveChildren(this.modelContainerTr);
        string initModel = this._building.Config.initModel;
        UIUtility.SetBuildingModelIcon(this.modelContainerTr, initModel);
    }

    private void LayoutUnlockedEquipments(List<zenrelin.ResEquipment> list)
    {
        // Clears earlier entries, then creates one unlock item per equipment; an empty list leaves
        // the area empty.
        GameUtils.RemoveChildren(this.unlockEquipsParentTr);
        foreach (zenrelin.ResEquipment equip in list)
        {
            GameObject obj = GameUtils.InstantiateGameObject(this.unlockedEquipPrefab, this.unlockEquipsParentTr);
            EquipmentUpgradeUnlockItem unlockItem = obj.GetComponent<EquipmentUpgradeUnlockItem>();
            unlockItem.Render(equip);
        }
    }

    public void OnConfirmUpgrade()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<BuildingSys>.Instance.Upgrade(
            gameObject,
            this._building, 
            delegate ()
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this, true);
                // Also closes the factory window, which the demand window's OnClickBuild opens by
                // the same path.
                TCoreSystem<UISys>.Instance.CloseWindow("zhizao/zhizao_window", true);
            }
        );
    }

    public override void OnClickClose()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
    }
}
