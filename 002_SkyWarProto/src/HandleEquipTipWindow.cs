/*
 * Shows a popup describing one owned equipment item: quality-colored name and level, icon with
 * glow, score, sell price, owned count, positive attributes, and buttons chosen by the tip type.
 * The opener passes an EquipTipParam as the first parameter. For HeroEquip only the equip-off
 * button shows; it runs the opener's callback and closes. Other types show a disabled resolve
 * button and an auction button. Auction checks that the item is still owned, asks EquipmentSys for
 * auction capacity, then opens the sell settings window, whose confirmation posts the trade
 * through TradeSys and, on success, closes this popup and publishes refresh events.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zenrelin;

public class HandleEquipTipWindow : BaseWindow
{
    public enum EquipTipType
    {
        /// <summary>
        /// Default when the opener sets no type; it gets the resolve/auction layout.
        /// </summary>
        none=0,
        HeroEquip,
        
    }

    /// <summary>
    /// Filled by the opener; m_equip_off_cbk is used only by the equip-off button.
    /// </summary>
    public class EquipTipParam
    {
        public EquipTipType m_tip_type = EquipTipType.none;
        public UserEquipment m_equipment;
        public Action m_equip_off_cbk;
    }

    private EquipTipParam m_data;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        // Fixed labels are set once at creation; item content is filled on each open.
        SetLabel("panel/title/type_name", TextData.GetText(202507));
        SetLabel("panel/attr_box/title/text", TextData.GetText(202503));
        SetLabel("panel/equip_value/title1/text", TextData.GetText(202504));
        SetLabel("panel/btns/auction_btn/Text", TextData.GetText(202506));
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // With no parameters nothing is filled and m_data keeps whatever it held before.
        if (theParams.Length <= 0)
        {
            Debug.LogError("Open Equip Tip Window need param UserEquipment!");
            return;
        }
        m_data = theParams[0] as EquipTipParam;
        InitWindowDetail();
    }

    private void InitWindowDetail()
    {
        SetLabel(Find("panel/title/bg/equip_name"), m_data.m_equipment.Equip.name.AddQualityColor(m_data.m_equipment.Equip.qualityID));
        SetLabel(Find("panel/title/equip_level"), (EZFunTools.LinkStr("Lv", ".", m_data.m_equipment.Equip.level)).AddQualityColor(m_data.m_equipment.Equip.qualityID));

        Image im = UIUtility.GetComponentFromChild<Image>(transform, "panel/model");
        Image imGlow = UIUtility.GetComponentFromChild<Image>(transform, "panel/model_glow");

        var res = m_data.m_equipment.Equip;
        var sprite = res.GetIconSprite();
        im.sprite = sprite;
        imGlow.sprite = sprite;

        var color = res.GetQualityColor();
        imGlow.color = color;
        var outline = imGlow.GetComponent<Outline>();
        // The outline is tinted only when the glow image has one.
        if (outline != null)
        {
            outline.effectColor = color;
        }

        SetLabel(Find("panel/combat"), TextData.GetText(100043, m_data.m_equipment.Equip.score.ToString()));

        SetLabel(Find("panel/equip_value/price_value"), m_data.m_equipment.m_sell_price.ToString());
        // Owned count of this equipment config, the same figure the auction button tests against
        // 0.
        SetLabel("panel/title/info", TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(m_data.m_equipment.Equip).ToString());

        SetActive("panel/maker_info", false);

        // The quality index picks a template image under quality_bg_condidates, e.g. index 3 gives
        // quality_bg_3, whose sprite becomes the title background.
        int color_index = m_data.m_equipment.Equip.GetQualityColorIndex();
        string bg_img = "panel/quality_bg_condidates/quality_bg_" + color_index;
        var image = UIUtility.GetComponentFromChild<Image>(transform, bg_img);
        LoadIcon(Find("panel/title/equip_bg"), image.sprite);

        InitBtns();
        InitAttr();
    }

    private void InitBtns()
    {
        Transform trans = Find("panel/btns");
        // Items worn by a hero offer only the equip-off button.
        if (m_data.m_tip_type == EquipTipType.HeroEquip)
        {
            SetActive(trans.Find("resolve_btn"), false);
            SetActive(trans.Find("auction_btn"), false);
            SetActive(trans.Find("equip_on_btn"), false);
            SetActive(trans.Find("equip_off_btn"), true);
            SetLabel("panel/btns/resolve_btn/Text", TextData.GetText(202505));
        }
        else
        {
            SetActive(trans.Find("resolve_btn"), true);
            SetActive(trans.Find("auction_btn"), true);
            SetActive(trans.Find("equip_on_btn"), false);
            SetActive(trans.Find("equip_off_btn"), false);

            // Resolve is shown but disabled and darkened; its click case does nothing.
            trans.Find("resolve_btn").GetComponent<Button>().interactable = false;
            trans.Find("resolve_btn").GetComponent<Image>().color = Color.black;
            trans.Find("resolve_btn/Text").GetComponent<Text>().text = TextData.GetText(100095, new string[] { TextData.GetText(202505) });
        }
    }

    private void InitAttr()
    {
        Transform attr_root = Find("panel/attr_box/attr_list");
        // Shared slot counter: each positive attribute takes the next child of attr_list in the
        // order below.
        int count = 0;
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.Health, ref count, "Health");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.Attack, ref count, "Attack");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.SkillAttack, ref count, "SkillAttack");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.PhysicsDefense, ref count, "PhysicsDefense");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.SkillDefense, ref count, "SkillDefense");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.Critical, ref count, "Critical");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.Dodge, ref count, "Dodge");
        InitAttrDetail(attr_root, m_data.m_equipment.m_attr.Speed, ref count, "Speed");

        Debug.Log("attr count:" + count + 1);
        // Children past the filled count are hidden; e.g. Health 120, Attack 0 and Speed 5 put
        // Health in child 0 and Speed in child 1 and hide the rest.
        for (int i = count; i < attr_root.childCount; i++)
        {
            SetActive(attr_root.GetChild(i), false);
        }
    }

    /// <summary>
    /// The attribute name serves both as icon file name and as key for the text id. Values of zero
    /// or less, and attributes beyond the available children, are skipped without moving index.
    /// </summary>
    private void InitAttrDetail(Transform root, int value, ref int index, string icon)
    {
        if (value > 0 && index < root.childCount)
        {
            Transform trans = root.GetChild(index);
            SetActive(trans, true);
            LoadIcon(trans.Find("icon"), "Hero/AttrIcons/", icon);
            SetLabel(trans.Find("text"), TextData.GetText(UIUtility.GetAttrTextId(icon), value.ToString()));
            index = index + 1;
        }
    }

    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        switch (sender.name)
        {
            case "close_bg":
            case "close_btn":
                TCoreSystem<UISys>.Instance.CloseWindow(this);
                break;
            case "resolve_btn":
                break;
            case "auction_btn":
                var equip = m_data.m_equipment;
                // Stops when the item is no longer owned; this return also skips the click sound
                // at the end.
                if (  equip == null || TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip.Equip) == 0)
                {
                    Debug.LogError("[equip not exist]");
                    TCoreSystem<UISys>.Instance.ShowTip("[equip not exist]");
                    return;
                }

                // Capacity arrives through a callback; the captured equip is what the sell window
                // receives.
                TCoreSystem<EquipmentSys>.Instance.RequestAuctionCapacity(capacity=> {
                    if (capacity > 0)
                    {
                        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_shangjia_ui_window", true, UILayer.Dynamic, new HandleSellSettingWindow.OpenParams()
                        {
                            userEquip = equip,
                            callback = OnDidConfirmSellEquip_EquipStore
                        });
                    }
                    else
                    {
                        TCoreSystem<UISys>.Instance.ShowTip("There is no capacity in auction");
                    }
                });
                break;
            case "equip_on_btn":
                break;
            case "equip_off_btn":
                // The callback runs before the window closes, so the owner's equip-off request
                // starts while this popup is still open.
                if (m_data != null && m_data.m_equip_off_cbk != null)
                {
                    m_data.m_equip_off_cbk.Invoke();
                }
                TCoreSystem<UISys>.Instance.CloseWindow(this);
                break;
        }

        // The sound is picked after the button is handled: close buttons use the window-close
        // sound, all others the normal click.
        if (sender.name == "close_bg" || sender.name == "close_btn")
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        else
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }

    private void OnDidConfirmSellEquip_EquipStore(int equipUid, int count, int price)
    {
        var tradeSys = TCoreSystem<TradeSys>.Instance;
        // The equipment is fetched again by uid from EquipmentSys instead of reusing m_data.
        var equip = TCoreSystem<EquipmentSys>.Instance.GetUserEquip(equipUid);
        tradeSys.RequestTradeOn(equip, count, price, (succ, errmsg, auctionInfo) => {
            // On failure the popup stays open and only a tip is shown.
            if(!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201502));
                return;
            }
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201501));
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            // Publishing TradeItemEditedEvent and RefreshHeroTipEvent lets other views refresh
            // after a successful listing.
            TradeItemEditedEvent evt = GameEvents.Get<TradeItemEditedEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);

            var evtRefreshTip = GameEvents.Get<RefreshHeroTipEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evtRefreshTip);
        });
    }
}
