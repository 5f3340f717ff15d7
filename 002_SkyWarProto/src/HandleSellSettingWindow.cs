/*
 * Lets the player choose how many of one piece of equipment to list and at what price, then hands
 * the choice back through the OpenParams callback. OnOpenWindow stores the params and resets the
 * price step, and ShowInfo fills the display and starts at quantity 1 and the base price. The plus
 * and minus buttons change the quantity or the price step. RefreshQuantityAndPrice then redraws
 * both values and enables each button only while a further step stays in range. OK closes the
 * window and then reports the equipment uid, quantity and price.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class HandleSellSettingWindow : BaseWindow
{
    public Image icon;
    public Image iconGlow;
    public Image qualityBg;
    public Text titleTxt;
    public Text numTitleTxt;
    public Text pricetitleTxt;
    public Text nameTxt;
    public Text lvTxt;

    public Text numInRepo;
    public Text quantityTxt;
    public Text priceTxt;

    public Button increaseQuantityBtn;
    public Button decreaseQuantityBtn;
    public Button increasePriceBtn;
    public Button decreasePriceBtn;

    private int m_currPrice;
    private int m_quantity;
    /// <summary>
    /// Count of this equipment the player holds, cached in ShowInfo. Together with a constant, it
    /// caps the quantity.
    /// </summary>
    private int m_numInRepo;

    /// <summary>
    /// Set by OnOpenWindow. Every later method reads the equipment and callback from it, so it must
    /// be set before ShowInfo or any click runs.
    /// </summary>
    private OpenParams m_params;
    /// <summary>
    /// OnClickOk does nothing until ShowInfo has set this.
    /// </summary>
    private bool m_isInitialized;
    /// <summary>
    /// Extra price floor, combined with the equipment's minPrice in OnClick_DecreasePrice. ShowInfo
    /// sets it to 0.
    /// </summary>
    private int m_minPrice;
    /// <summary>
    /// Exponent of the price step. At 0 the price is the base price, and each price click moves it
    /// by one.
    /// </summary>
    private int m_priceAdjustFactor;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        titleTxt.text = TextData.GetText(1327);
        numTitleTxt.text = TextData.GetText(1328);
        pricetitleTxt.text = TextData.GetText(1329);

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(base.Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        if (theParams.Length == 0)
        {
            Debug.LogError("invalid params");
            return;
        }

        var p = theParams[0] as OpenParams;
        if (p == null)
        {
            Debug.LogError("invalid params");
            return;
        }

        this.m_params = p;

        // Resetting the step to 0 matches ShowInfo starting at basePrice, since any factor raised
        // to the power 0 is 1.
        m_priceAdjustFactor = 0;

        this.ShowInfo(m_params.userEquip);
    }

    private void ShowInfo(UserEquipment equip)
    {
        ResEquipment red = m_params.userEquip.Equip;
        this.m_numInRepo = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(red);
        this.m_isInitialized = false;
        this.m_minPrice = 0;

        this.m_isInitialized = true;
        // Every opening starts from the base price and a quantity of 1.
        this.m_currPrice = red.basePrice;
        this.m_quantity = 1;

        this.icon.sprite = red.GetIconSprite();
        this.iconGlow.sprite = this.icon.sprite;

        var qualityIndex = red.GetQualityColorIndex();
        // The quality background is copied from a hidden candidate child chosen by quality index.
        // For example, index 3 reads panel/quality_bg_condidates/quality_bg_3.
        var qualityBgPath = "panel/quality_bg_condidates/quality_bg_" + qualityIndex;
        var qualityBgImage = UIUtility.GetComponentFromChild<Image>(this.transform, qualityBgPath);
        this.qualityBg.sprite = qualityBgImage.sprite;
        var qualityColor = red.GetQualityColor();
        this.iconGlow.color = qualityColor;
        this.iconGlow.GetComponent<Outline>().effectColor = qualityColor;

        this.numInRepo.text = this.m_numInRepo.ToString();
        this.nameTxt.text = red.name.AddQualityColor(red.qualityID);
        this.lvTxt.text = ("Lv." + red.level).AddQualityColor(red.qualityID);

        this.RefreshQuantityAndPrice();
    }

    private void RefreshQuantityAndPrice()
    {
        this.quantityTxt.text = this.m_quantity.ToString();
        this.priceTxt.text = this.m_currPrice.ToString();

        var maxNum = this.GetMaxQuantity();
        // Each button is enabled only while a further step stays in range: quantity between 1 and
        // GetMaxQuantity, and price between GetMinPrice and the equipment's maxPrice.
        this.decreaseQuantityBtn.interactable = m_quantity > 1;
        this.increaseQuantityBtn.interactable = m_quantity < maxNum;

        ResEquipment equip = m_params.userEquip.Equip;
        this.decreasePriceBtn.interactable = this.m_currPrice > this.GetMinPrice();
        this.increasePriceBtn.interactable = this.m_currPrice < equip.maxPrice;
    }

    public void OnClickOk()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (!this.m_isInitialized)
        {
            return;
        }

        TCoreSystem<UISys>.Instance.CloseWindow(this);
        // Closes first, then reports the equipment's UID, the quantity and the current price to
        // the opener's callback.
        m_params.callback(m_params.userEquip.UID, this.m_quantity, this.m_currPrice);
    }

    public void OnClick_IncreaseQuantity()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // The upper limit is kept by RefreshQuantityAndPrice, which disables this button once
        // GetMaxQuantity is reached.
        this.m_quantity++;
        this.RefreshQuantityAndPrice();
    }

    public void OnClick_DecreaseQuantity()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (this.m_quantity == 1)
        {
            return;
        }

        this.m_quantity--;
        this.RefreshQuantityAndPrice();
    }

    private int GetMaxQuantity()
    {
        var maxNum = ConstantData.GetValue(10511);
        // Example: holding 12 with a constant of 10 gives a maximum of 10. Holding 1 gives 1,
        // which leaves the increase button disabled at the starting quantity.
        return Mathf.Min(this.m_numInRepo, maxNum);
    }

    private int GetMinPrice()
    {
        int result = m_params.userEquip.Equip.minPrice;
        return result;
    }

    public void OnClick_IncreasePrice()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        this.m_priceAdjustFactor++;

        var equip = m_params.userEquip.Equip;
        // The price is basePrice times (constant 10501 / 1000) raised to the step. Example:
        // basePrice 100, a constant of 1100 and step 2 give 100 × 1.1² = 121, which is then capped
        // at maxPrice.
        var itemCounts = ConstantData.GetValue(10501) * 0.001f;
        var price = equip.basePrice;

        this.m_currPrice = Mathf.RoundToInt(price * Mathf.Pow(itemCounts, this.m_priceAdjustFactor));
        if (this.m_currPrice > equip.maxPrice)
        {
            this.m_currPrice = equip.maxPrice;
        }

        this.RefreshQuantityAndPrice();
    }

    public void OnClick_DecreasePrice()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        this.m_priceAdjustFactor--;

        var equip = m_params.userEquip.Equip;
        var itemCounts = ConstantData.GetValue(10501) * 0.001f;
        var price = equip.basePrice;

        this.m_currPrice = Mathf.RoundToInt(price * Mathf.Pow(itemCounts, this.m_priceAdjustFactor));
        // Lowering recomputes from the step, which can go below 0, then clamps up to the larger of
        // m_minPrice and the equipment's minPrice. Example: basePrice 100, factor 1.1 and step -1
        // give 90.9, which rounds to 91.
        var minPrice = Mathf.Max(this.m_minPrice, this.GetMinPrice());
        if (this.m_currPrice < minPrice)
        {
            this.m_currPrice = minPrice;
        }

        this.RefreshQuantityAndPrice();
    }

    /// <summary>
    /// Signature used to report the confirmed equipment uid, quantity and price.
    /// </summary>
    public delegate void ConfirmSellHandler(int equipUid, int count, int price);

    public class OpenParams
    {
        public ConfirmSellHandler callback;
        public UserEquipment userEquip;
    }
}
