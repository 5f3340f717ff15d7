/*
 * Shows one of the player's own listings read-only and lets the player take it off the market.
 * OnOpenWindow expects an OpenParams holding the listing and a callback, and ShowInfo fills the
 * icon, quality background, name, level, held count, listed quantity and price. Removal goes
 * through a confirm dialog and then a trade-off request. Only on success does it call the callback
 * with the listing, close the window, publish a trade-edited event and open a confirm window with
 * two texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class HandleTradeEditWindow : BaseWindow
{
    public Image icon;
    public Image iconGlow;
    public Image qualityBg;
    public Text titleTxt;
    public Text numTitleTxt;
    public Text pricetitleTxt;
    public Text nameTxt;
    public Text lvTxt;

    public Text numInRepoTxt;
    public Text quantityTxt;
    public Text priceTxt;
    public Text removeTxt;

    /// <summary>
    /// Set in OnOpenWindow. ShowInfo and OnClickRemove both read from it, so it must be set before
    /// either runs.
    /// </summary>
    private OpenParams m_params;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        titleTxt.text = TextData.GetText(1330);
        numTitleTxt.text = TextData.GetText(1328);
        pricetitleTxt.text = TextData.GetText(1329);
        removeTxt.text = TextData.GetText(1331);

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
        this.ShowInfo();
    }

    public void ShowInfo()
    {
        var tradeInfo = m_params.tradeInfo;
        var goods = tradeInfo.GoodsInfo.Equip;
        var equip = goods.Equip;

        // The held count is looked up from the equipment system and is separate from the listed
        // quantity shown below.
        var numInRepo = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip);
        this.icon.sprite = equip.GetIconSprite();
        this.iconGlow.sprite = this.icon.sprite;

        var qualityIndex = equip.GetQualityColorIndex();
        // The background sprite comes from a hidden candidate child chosen by quality index. For
        // example, index 1 reads panel/quality_bg_condidates/quality_bg_1.
        var    qualityBgPath = "panel/quality_bg_condidates/quality_bg_" + qualityIndex;
        var qualityBgImage = UIUtility.GetComponentFromChild<Image>(this.transform, qualityBgPath);
        this.qualityBg.sprite = qualityBgImage.sprite;
        var qualityColor = equip.GetQualityColor();
        this.iconGlow.color = qualityColor;
        this.iconGlow.GetComponent<Outline>().effectColor = qualityColor;

        this.numInRepoTxt.text = numInRepo.ToString();
        this.nameTxt.text = equip.name.AddQualityColor(equip.qualityID);
        this.lvTxt.text = ("lv" + equip.level).AddQualityColor(equip.qualityID);
        this.quantityTxt.text = goods.Count.ToString();
        // Shows the listing's own price, not the equipment's base price.
        this.priceTxt.text = tradeInfo.Price.ToString();
    }

    public void OnClickRemove()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Nothing is sent unless the player confirms the dialog.
        TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(1332), () =>
        {
            TCoreSystem<TradeSys>.Instance.RequestTradeOff(this.m_params.tradeInfo, ((succ, errmsg) =>
            {
                if (!succ)
                {
                    Debug.LogError(errmsg);
                    TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                    return;
                }

                // The opener's callback runs first. HandleMyTradeWindow uses it to rebuild its
                // cell list.
                this.m_params.callback(this.m_params.tradeInfo);
                TCoreSystem<UISys>.Instance.CloseWindow(this);

                var ev = GameEvents.Get<TradeItemEditedEvent>();
                TCoreSystem<EventSys>.Instance.Publish(ev);
                // The closing notice is a separate confirm window on the foreground layer, passed
                // two texts and a position offset.
                TCoreSystem<UISys>.Instance.OpenWindow("Common/confirm_ui_window", true, UILayer.Forground, new object[]
                {
                    TextData.GetText(1336),
                    TextData.GetText(1335),
                    new Vector3(0, -74f, 0)
                });
            }));
        });
    }

    public class OpenParams
    {
        public Action<TradeInfo> callback;
        public TradeInfo tradeInfo;
    }
}
