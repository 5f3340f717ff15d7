/*
 * Shows the details of one piece of equipment that a factory building can make, and lets the
 * player start making it. It shows the icon, the name and level in the quality colour, the score
 * text, make experience towards the next quality upgrade, the positive attributes, and the
 * required materials against the bag counts. OnCreateWindow caches child UI references and
 * registers the make and close buttons. OnOpenWindow expects the equipment at index 0 and the
 * building at index 1, stores both, and calls ShowEquipDetail. ShowEquipDetail rebuilds both lists
 * from template rows. OnClickMake works on the equipment and building stored by the last
 * successful OnOpenWindow.
 */
using UnityEngine;
using zenrelin;
using UnityEngine.UI; // Required when Using UI elements.

public class HandleMakeEquipmentDetailWindow : BaseWindow
{
    private Image icon;
    private Image iconGlow;
    private Text nameTxt;
    private Text levelTxt;
    private Text CETxt;
    private ProgressBar expProgressBar;
    private Text expProgressTxt;
    private Text qualityDesTxt;

    /// <summary>
    /// Template row that is cloned once for each material the equipment needs, and parented under
    /// needResourceItemContainerTr.
    /// </summary>
    private GameObject needResourceItemPrefab;
    private Transform needResourceItemContainerTr;

    /// <summary>
    /// Template row that is cloned once for each positive attribute, and parented under
    /// attrItemContainerTr.
    /// </summary>
    private GameObject attrItemPrefab;
    private Transform attrItemContainerTr;

    /// <summary>
    /// Set by OnOpenWindow; OnClickMake reads its EquipmentFactoryComponent to check and start the
    /// build.
    /// </summary>
    private Building m_factoryBuliding;

    private ResEquipment m_equip;

    private Image qualityBg;
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        SetLabel("panel/title/Text", TextData.GetText(201119));
        SetLabel("panel/attribute/title", TextData.GetText(201120));
        SetLabel("panel/demand/title", TextData.GetText(201122));
        SetLabel("panel/determine/Text", TextData.GetText(201123));
        nameTxt = this.GetComponentFromChild<UnityEngine.UI.Text>("panel/goods/name/label");
        levelTxt = this.GetComponentFromChild<UnityEngine.UI.Text>("panel/goods/lv");
        icon = this.GetComponentFromChild<UnityEngine.UI.Image>("panel/goods/ico");
        iconGlow = this.GetComponentFromChild<UnityEngine.UI.Image>("panel/goods/ico_glow");
        qualityBg = this.GetComponentFromChild<UnityEngine.UI.Image>("panel/goods/quality");
        CETxt = this.GetComponentFromChild<UnityEngine.UI.Text>("panel/zdl");
        expProgressBar = this.GetComponentFromChild<ProgressBar>("panel/quality/expProgress");
        expProgressTxt = this.GetComponentFromChild<UnityEngine.UI.Text>("panel/quality/progressTxt");
        qualityDesTxt = this.GetComponentFromChild<UnityEngine.UI.Text>("panel/quality/Text");
       

        RegistBtnAction("panel/determine", OnClickMake);
        RegistBtnAction("panel/close", OnClickCloseBtn);

        attrItemContainerTr = transform.FindChild("panel/attribute/list");
        attrItemPrefab = transform.FindChild("panel/attribute/AttrPrefab").gameObject;


        needResourceItemContainerTr = transform.FindChild("panel/demand/list");
        needResourceItemPrefab = transform.FindChild("panel/demand/demandPrefab").gameObject;
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
      
        // Each failed check logs and returns before anything is stored, so the fields and UI keep
        // whatever an earlier opening set.
        if (theParams.Length < 2)
        {
            Debug.LogError("invalid params");
            return;
        }

        ResEquipment equip = theParams[0] as ResEquipment;
        if (equip == null)
        {
            Debug.LogError("param is not a equip");
            return;
        }

        Building b = theParams[1] as Building;
        if (b == null)
        {
            Debug.LogError("param is not a building");
            return;
        }

        // The quality background sprite is copied from a hidden candidate image chosen by colour
        // index. For example, index 3 reads "panel/goods/quality_bg_condidates/quality_bg_3", so a
        // candidate child must exist for every index the equipment can return.
        int colorIndex = equip.GetQualityColorIndex();
        string qualityBgPath = "panel/goods/quality_bg_condidates/quality_bg_" + colorIndex;
        Image srcQoalityBgImg = UIUtility.GetComponentFromChild<Image>(transform, qualityBgPath);
        qualityBg.sprite = srcQoalityBgImg.sprite;

        m_factoryBuliding = b;
        m_equip = equip;

        ShowEquipDetail(equip);
    }

    void ShowEquipDetail(ResEquipment equip)
    {
        icon.sprite = equip.GetIconSprite();
        // The glow reuses the icon sprite, tinted with the quality colour, and the same colour
        // goes to its Outline; ico_glow must carry an Outline component.
        iconGlow.sprite = icon.sprite;
        Color c = equip.GetQualityColor();
      
        iconGlow.color = c;
        iconGlow.GetComponent<Outline>().effectColor = c;

        nameTxt.text = UIUtility.AddQualityColor(equip.name, equip.qualityID);
        levelTxt.text = UIUtility.AddQualityColor(GameUtils.FormatLevel(equip.level), equip.qualityID);
        CETxt.text = TextData.GetText(100043,equip.score.ToString());
        qualityDesTxt.text = equip.GetQualityText();
        // Make experience is shown as a fraction of the experience needed for a quality upgrade.
        // The float cast makes exp 30 of expNeed 120 give 0.25 instead of integer 0, and the text
        // joins 30, "/" and 120.
        int exp = TCoreSystem<EquipmentUpgradeMgr>.Instance.GetCurrentMakeExp(equip);
        int expNeed = equip.expWhenQualityUpgrade;
        float progress = (float)exp / expNeed;
        expProgressBar.Value = progress;
        expProgressTxt.text = EZFunTools.LinkStr(exp, "/", expNeed);

        ListAttributes(equip);
        ListDemands(equip);
    }

    void ListAttributes(ResEquipment equip)
    {
        // Old rows are removed first, because the window can be reopened for other equipment and
        // new rows would otherwise pile up under the container.
        GameUtils.RemoveChildren(attrItemContainerTr);
        // The call order sets the row order. The name string picks both the icon under
        // "Hero/AttrIcons/" and the text id through UIUtility.GetAttrTextId.
        ShowAttrIfNeeds(equip.health, "Health");
        ShowAttrIfNeeds(equip.physicsAttack, "Attack");
        ShowAttrIfNeeds(equip.magicAttack, "SkillAttack");
        ShowAttrIfNeeds(equip.physicsDefense, "PhysicsDefense");
        ShowAttrIfNeeds(equip.magicDefense, "SkillDefense");
        ShowAttrIfNeeds(equip.critical, "Critical");
        ShowAttrIfNeeds(equip.dodge, "Dodge");
        ShowAttrIfNeeds(equip.speed, "Speed");
    }

    void ShowAttrIfNeeds(int attrVal, string name)
    {
        // Zero or negative attribute values produce no row.
        if (attrVal > 0)
        {
            var itemInst = GameObject.Instantiate(attrItemPrefab);
            // The clone is activated explicitly, so the template itself may stay inactive in the
            // hierarchy.
            itemInst.SetActive(true);
            Transform itemTr = itemInst.transform;
            itemTr.SetParent(attrItemContainerTr);
            // SetParent keeps the world transform by default, so local scale and position are
            // reset after parenting to sit the row cleanly in the list.
            itemTr.localScale =  Vector3.one;
            itemTr.localPosition = Vector3.zero;
            LoadIcon(itemTr.Find("ico"), "Hero/AttrIcons/", name);

            SetLabel(itemTr.Find("number"), TextData.GetText(UIUtility.GetAttrTextId(name),attrVal.ToString()));
        }
    }

    void ListDemands(ResEquipment equip)
    {
        // Cleared for the same reason as the attribute list; each of the four material slots adds
        // a row only when its count is positive.
        GameUtils.RemoveChildren(needResourceItemContainerTr);

        ShowDemandMaterialIfNeeds(equip.material1Num, equip.materialID1);
        ShowDemandMaterialIfNeeds(equip.material2Num, equip.materialID2);
        ShowDemandMaterialIfNeeds(equip.material3Num, equip.materialID3);
        ShowDemandMaterialIfNeeds(equip.material4Num, equip.materialID4);
    }

    void ShowDemandMaterialIfNeeds(int num, int itemId)
    {
        if (num > 0)
        {
            var itemInst = GameObject.Instantiate(needResourceItemPrefab);
            itemInst.SetActive(true);
            Transform itemTr = itemInst.transform;
            itemTr.SetParent(needResourceItemContainerTr);
            itemTr.localScale = Vector3.one;
            itemTr.localPosition = Vector3.zero;

            int bagNum = TCoreSystem<BagSys>.Instance.GetItemNumByID(itemId);

            string numStr;
            // With 5 needed and 3 in the bag, the count goes through text 100081 as "3" and the
            // "ok" mark is hidden. With 7 in the bag, the plain "7" is shown against 5 and "ok" is
            // shown.
            if (bagNum < num)
            {
                numStr = TextData.GetText(100081, bagNum.ToString());
            }
            else
            {
                numStr = bagNum.ToString();
            }

            SetLabel(itemTr.FindChild("number"), EZFunTools.LinkStr(numStr, "/", num));
            Image icon = UIUtility.GetComponentFromChild<Image>(itemTr, "icon");

            ResItem item = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(itemId) as ResItem;
            // A material missing from the item table only logs an error; the row still appears
            // with the template's icon.
            if (item == null)
            {
                Debug.LogError("item not exist in config:" + itemId);
            }
            else
            {
                icon.sprite = item.GetIconSprite();
            }

            SetActive(itemTr.FindChild("ok"),  bagNum >= num);
        }
    }

    public void OnClickMake(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        EquipmentFactoryComponent factory = m_factoryBuliding.GetActorComponent<EquipmentFactoryComponent>();
        // If the factory refuses, text 201102 is shown as a tip and the window stays open;
        // otherwise the build starts and the window closes.
        if (!factory.CanBuild(m_equip))
        {
           TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201102));
            return;
        }
        factory.Build(m_equip);
        TCoreSystem<UISys>.Instance.CloseWindow(this, WindowFlag.None);
    }
}
