/*
 * Renders one of the player's own listings as a cell, taking everything from the TradeInfo passed
 * to Render. It shows the quality background, the icon with a quality-coloured glow, the name,
 * level, held count, listed quantity and price. HandleMyTradeWindow attaches its select handler
 * through SetOnSelectListener.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

/// <summary>
/// 交易行中，我的交易界面下，用来表现每一个正在交易的物品的格子
/// </summary>
public class TradeItemCell : BaseSelectableCellView<TradeInfo>
{
    public Image bg;
    public Image icon;
    public Image iconGlow;
    public Text nameTxt;
    public Text lvTxt;
    public Text numInRepoTxt;
    public Text sellCountTxt;
    public Text priceTxt;

    /// <summary>
    /// 显示格子信息
    /// </summary>
    public override void Render(TradeInfo data)
    {
        // The base render runs first with the same data. The rest of the method only updates this
        // cell's visuals.
        base.Render(data);

        var goods = data.GoodsInfo;
        var count = goods.Count;
        var equip = goods.Equip.Equip;

        var qualityIndex = equip.GetQualityColorIndex();
        // The background sprite is taken from a hidden candidate under card/, chosen by quality
        // index. For example, index 2 reads card/quality_bg_condidates/quality_bg_2.
        var qualityBgPath = "card/quality_bg_condidates/quality_bg_" + qualityIndex;
        var qualityBgImage = UIUtility.GetComponentFromChild<Image>(this.transform, qualityBgPath);
        this.bg.sprite = qualityBgImage.sprite;
        this.icon.sprite = goods.GetIcon();
        this.nameTxt.text = equip.name.AddQualityColor(equip.qualityID);
        this.lvTxt.text = (TortaDorTools.LinkStr("Lv.", equip.level)).AddQualityColor(equip.qualityID);
        // The held count is queried from the equipment system on each render, so it can differ
        // from the listed count on the next line.
        this.numInRepoTxt.text = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip).ToString();
        this.sellCountTxt.text = goods.Count.ToString();
        this.priceTxt.text = data.Price.ToString();
        this.iconGlow.sprite = this.icon.sprite;
        var qualityColor = equip.GetQualityColor();
        this.iconGlow.color = qualityColor;
        this.iconGlow.GetComponent<Outline>().effectColor = qualityColor;
    }
}

/// <summary>
/// Empty subclass that only fixes the generic base class to UserEquipment.
/// </summary>
public class TradeItemCellEnhanceComponent : BaseEnhancedSelectableCellView<UserEquipment>
{
}
