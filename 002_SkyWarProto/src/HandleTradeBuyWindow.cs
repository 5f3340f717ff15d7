/*
 * Popup for buying one unit of a trade listing. OnOpenWindow expects a TradeInfo as its first
 * parameter and keeps it. RefreshInfo fills the labels and icons and decides, from the listing
 * price, the remaining count and the bag count of item 10000, whether buying is allowed.
 * OnClickBuy checks that decision and requests one unit. On success it plays a sound, shows a tip,
 * closes the window and publishes a purchase event.
 */
using zenrelin;
using UnityEngine;
using UnityEngine.UI;
using SGame;

/// <summary>
/// 购买交易行商品的弹窗
/// </summary>
public class HandleTradeBuyWindow : BaseWindow
{
    /// <summary>
    /// 正在购买的商品信息
    /// </summary>
    private TradeInfo m_tradeInfo;

    /// <summary>
    /// 金币是否充足
    /// </summary>
    private bool m_isGoldEnough;

    /// <summary>
    /// 窗口创建时
    /// </summary>
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        // Buttons are wired once at creation, while the listing content is filled each time the
        // window opens.
        RegistBtnAction("panel/determine", OnClickBuy);
        RegistBtnAction("panel/close", OnClickCloseBtn);

        // 文本绑定
        SetLabel("panel/Price/Text", TextData.GetText(1321));
        SetLabel("panel/Selling/Text", TextData.GetText(1322));
        SetLabel("panel/RepoCount/Text", TextData.GetText(1323));
        SetLabel("panel/name", TextData.GetText(1334));
        
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(base.Find("panel"), UIAniType.Common);
    }

    /// <summary>
    /// 打开窗口时
    /// </summary>
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        if (theParams.Length == 0)
        {
            Debug.LogError("invalid params");
            return;
        }

        var data = theParams[0] as TradeInfo;
        if (data == null)
        {
            Debug.LogError("invalid params, tradeInfo is null");
            return;
        }
        m_tradeInfo = data;
        this.RefreshInfo(data);
    }

    /// <summary>
    /// 刷新窗口数据
    /// </summary>
    private void RefreshInfo(TradeInfo data)
    {
        var equip = data.GoodsInfo.Equip.Equip;
        // index holds the listing price, not a position. It is set to zero for an empty listing,
        // so the label shows 0.
        var index = data.Price;
        var count = data.GoodsInfo.Count;
        var repoCount = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip);
        
        SetLabel("panel/Price/Text/Text_num", equip.basePrice.ToString());
        SetLabel("panel/Selling/Text/Text_num", count.ToString());
        SetLabel("panel/RepoCount/Text/Text_num", repoCount.ToString());
        LoadIcon("panel/icon", data.GoodsInfo.GetIcon());
        LoadIcon("panel/ico_glow", data.GoodsInfo.GetIcon());
        var iconGlow = this.Find("panel/ico_glow");

        // 设置底色
        var qualityColor = equip.GetQualityColor();
        iconGlow.GetComponent<Image>().color = qualityColor;
        iconGlow.GetComponent<Outline>().effectColor = qualityColor;

        // 如果商品数量等于0，就下架了
        if (count <= 0)
        {
            index = 0;
            // An empty listing darkens the buy button images, and stocked listings restore them to
            // white. Interactivity is set separately below.
            this.Find("panel/determine").GetComponent<Image>().color = Color.black;
            this.Find("panel/determine/bg/ico").GetComponent<Image>().color = Color.black;
        }
        else
        {
            this.Find("panel/determine").GetComponent<Image>().color = Color.white;
            this.Find("panel/determine/bg/ico").GetComponent<Image>().color = Color.white;
        }

        // 判定能不能买
        string str;
        // Three cases set the button label and m_isGoldEnough. A price of 0 or less, including
        // emptied listings, uses text 100095 and blocks buying. A price no higher than the bag
        // count of item 10000 shows the bare price and allows buying. A higher price uses text
        // 100081 and blocks it. Example: price 500 with 300 held falls in the last case.
        if (index <= 0)
        {
            str = TextData.GetText(100095, index.ToString());
            m_isGoldEnough = false;
        }
        else if (index <= TCoreSystem<BagSys>.Instance.GetItemNumByID(10000))
        {
            str = index.ToString();
            m_isGoldEnough = true;
        }
        else
        {
            str = TextData.GetText(100081, index.ToString());
            m_isGoldEnough = false;
        }

        SetLabel("panel/determine/Text", str);
        var btn = UIUtility.GetComponentFromChild<Button>(transform, "panel/determine");
        // Interactivity depends on the count alone. The price-and-gold case is handled in
        // OnClickBuy with a tip.
        btn.interactable = count > 0;
        
        SetLabel("panel/title/Level", equip.name.AddQualityColor(equip.qualityID));
        SetLabel("panel/title/increase", ("Lv." + equip.level.ToString()).AddQualityColor(equip.qualityID));

        // 设置品质框背景
        var qualityIndex = equip.GetQualityColorIndex();
        var qualityBgPath = "panel/quality_bg_condidates/quality_bg_" + qualityIndex;
        var qualityBgImage = UIUtility.GetComponentFromChild<Image>(this.transform, qualityBgPath);
        this.Find("panel/bg1").GetComponent<Image>().sprite = qualityBgImage.sprite;
    }

    /// <summary>
    /// 点击购买时
    /// </summary>
    private void OnClickBuy(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // m_isGoldEnough was computed when the window opened and is not checked again here.
        if (!m_isGoldEnough)
        {
            TCoreSystem<UISys>.Instance.ShowTip("Insufficient Gold");
            return;
        }

        // Always requests a quantity of 1, whatever the listing's count.
        TCoreSystem<TradeSys>.Instance.RequestBuyTradeItem(m_tradeInfo, 1, ((succ, errmsg) =>
        {
            if (!succ)
            {
                Debug.LogError(errmsg);
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }

            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BUY_SUCCESS, 1.0f);

            var message = TextData.GetText(1325);
            TCoreSystem<UISys>.Instance.ShowTip(message);
            TCoreSystem<UISys>.Instance.CloseWindow(this);

            var td = GameEvents.Get<TradeBuySuccessEvent>();
            // m_tradeInfo is read after CloseWindow. This class never clears it.
            td.userEquip = m_tradeInfo.GoodsInfo.Equip;
            TCoreSystem<EventSys>.Instance.Publish(td);
            
            // Sends a trade_buy analytics event, and only after the purchase succeeded.
            AppsFlyerMgr.AFEvent(AppsFlyerEvent.trade_buy);
        }));
    }
}
