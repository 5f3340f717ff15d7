/*
 * Renders one demand of an order: the equipment icon, a quality-colored background, glow and
 * outline, and a have/need count colored by whether the player owns enough of that equipment.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class OrderDemandItemView : BaseSelectableCellView<Goods>
{
    public Image icon;
    public Image iconGlow;
    public Image qualityBg;
    public Text numTxt;
    public GameObject addIcon;

    //颜色基于装备数量是否足够
    public Color satisfyColor = Color.green;
    public Color notSatisfyColor = Color.red;

    public override void Render(Goods data)
    {
        base.Render(data);
        // The owned count comes from EquipmentSys for the demanded equipment, and the needed count
        // is the demand's Count.
        int equipHaveCount = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(data.Equip.Equip);
        int equipNeedCount = data.Count;
        icon.sprite = data.GetIcon();
        iconGlow.sprite = icon.sprite;
        numTxt.text = EZFunTools.LinkStr(equipHaveCount, "/", equipNeedCount);

        //Icon Highlight
        int qualityIndex = ResEquipment_ext.GetQualityColorIndex(this.m_data.Equip.Equip);
        // The background sprite is copied from a prepared child image chosen by quality index,
        // e.g. index 3 reads quality_bg_condidates/quality_bg_3.
        string path = "quality_bg_condidates/quality_bg_" + qualityIndex;
        Image temp = UIUtility.GetComponentFromChild<Image>(transform, path);
        this.qualityBg.sprite = temp.sprite;

        Color use_Color = ResEquipment_ext.GetQualityColor(m_data.Equip.Equip);
        this.iconGlow.color = use_Color;
        Outline outLine = iconGlow.GetComponent<Outline>();
        outLine.effectColor = use_Color;

        // Equality counts as enough: 5/5 turns green and hides the add icon, while 3/5 turns red
        // and shows it.
        if (equipHaveCount >= equipNeedCount)
        {
            numTxt.color = satisfyColor;           //绿色表示满足条件
            addIcon.SetActive(false);
        }
        else
        {
            numTxt.color = notSatisfyColor;     //红色表示不满足条件
            addIcon.SetActive(true);
        }
    }
}
