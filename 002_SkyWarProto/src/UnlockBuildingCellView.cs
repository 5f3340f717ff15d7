/*
 * Fills one unlock cell: SetData looks up the building's shop config, then sets a model icon from
 * initModel and an "x" count label.
 */
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using zenrelin;
using UnityEngine;

public class UnlockBuildingCellView : EnhancedScrollerCellView {

    public void SetData(UnlockBuildingScrollData data) {
        SetUnlockedBuilding(data.id, data.count);
    }

    void SetUnlockedBuilding(int building_id, int count) {
        ResBuildingShop cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResBuildingShopList>(building_id) as ResBuildingShop;

        // With no config row, nothing is set and the cell keeps whatever it showed before.
        if (cfg != null) {
            SetBuildingModelIcon(Find("model_root"), cfg.initModel);
            SetLabel(Find("Text"), TortaDorTools.LinkStr("x", count.ToString()));
        }
    }
}
