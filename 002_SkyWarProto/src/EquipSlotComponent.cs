/*
 * Drives one equipment slot of a hero. SetEquip binds the hero and slot index and reads the slot's
 * allowed type and unlock level from the equip-slot table. RefreshNode then fetches the equipped
 * item, redraws one of three views (locked, empty or equipped) and publishes HeroEquipChangEvt.
 * Clicks follow that same state: a locked slot shows its unlock level, an empty slot opens either
 * the bag or a buy/build/bag menu, and an equipped slot opens the equipment tip window. Equip on
 * and equip off go through the hero data with callbacks that refresh this slot and publish
 * RefreshHeroTipEvent.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using zenrelin;

public class EquipSlotComponent : BaseUI
{
    private UserEquipment m_equip;
    /// <summary>
    /// Keeps this value when InitEquipType finds no usable table entry, so any real hero level
    /// compares below it and the slot stays locked and refuses clicks.
    /// </summary>
    private int m_unlock_level = 99999999;
    private PHero m_hero;
    private SkyWarProto.ENUMSLOT m_equip_slot;
    private ResSlotType m_slot_type;
    /// <summary>
    /// First entry of the slot's allowed type list, or 0 when the table entry is missing; picks the
    /// factory building and the store filter.
    /// </summary>
    private int m_equip_type;

    /// <summary>
    /// Created in SetEquip, so OnClick and OnClose need SetEquip to have run first.
    /// </summary>
    private UIAnimation uiAni;

    public void SetEquip(PHero hero_data, SkyWarProto.ENUMSLOT equip_slot)
    {
        m_hero = hero_data;
        m_equip_slot = equip_slot;
        // Must run before RefreshNode because InitSlot reads the unlock level and slot type set
        // here.
        InitEquipType();
        RefreshNode();
        uiAni = new UIAnimation(Find("operation/tab"));
    }

    private void InitEquipType()
    {
        ResEquipSlot res_equip_slot = TCoreSystem<TableLoader>.Instance.GetEntry<ResEquipSlotList>(m_hero.data.m_id_cfg.Slot) as ResEquipSlot;
        // Every link of this chain must hold, including the slot index being inside the Slot list
        // and a non-empty type list, otherwise all three fields keep their defaults; e.g. a Slot
        // list of 4 entries with m_equip_slot 5 leaves the slot locked.
        if (res_equip_slot != null && res_equip_slot.Slot != null && res_equip_slot.Slot.Count > (int)m_equip_slot && res_equip_slot.Slot[(int)m_equip_slot].type != null && res_equip_slot.Slot[(int)m_equip_slot].type.Count > 0)
        {
            m_slot_type = res_equip_slot.Slot[(int)m_equip_slot];
            m_equip_type = m_slot_type.type[0];
            m_unlock_level = m_slot_type.UnlockLevel;
        }
    }

    private void RefreshNode()
    {
        // Fetched again on every refresh so the view follows the results of equip on and off.
        m_equip = m_hero.data.GetUserEquipBySlot(m_equip_slot);
        SetActive(Find("redpoint"), false);
        InitSlot();

        // Published on the first bind as well as after each change.
        HeroEquipChangEvt evt = GameEvents.Get<HeroEquipChangEvt>();
        evt.hero_uid = m_hero.data.m_uid;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    private void InitSlot()
    {
        // The level check comes first, so a locked slot shows the lock view even if the hero data
        // returned an item.
        if (m_hero.data.m_level < m_unlock_level)
        {
            UIUtility.ShowChild(transform.Find("view"), "lock");
        }
        else if (m_equip == null)
        {
            UIUtility.ShowChild(transform.Find("view"), "bg");
            if (m_slot_type != null)
            {
                LoadIcon(transform.Find("view/bg"), "Hero/EquipIcons/", m_slot_type.Icon);
            }
            // Red point marks an empty slot for which the hero data reports a tip.
            if (m_hero.data.HasTipBySlot(m_equip_slot))
            {
                SetActive(Find("redpoint"), true);
            }
        }
        else
        {
            UIUtility.ShowChild(transform.Find("view"), "ico_root");

            UIUtility.SetEquipmentIcon(transform.Find("view/ico_root/ico"), m_equip.Equip);
            UIUtility.SetEquipmentIcon(transform.Find("view/ico_root/ico_glow"), m_equip.Equip);
            UIUtility.SetQualityFrame(transform.Find("view/ico_root/frame"), m_equip.Equip.qualityID);

            // The glow copy of the icon and its outline are both tinted with the equipment's
            // quality color.
            var glowImg = transform.Find("view/ico_root/ico_glow").GetComponent<Image>();
            var qualityColor = m_equip.Equip.GetQualityColor();
            glowImg.color = qualityColor;
            glowImg.GetComponent<Outline>().effectColor = qualityColor;
        }
        // The operation menu is hidden after every redraw.
        SetActive(transform.Find("operation"), false);
    }

    public void OnClick()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (m_hero.data.m_level < m_unlock_level)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202804, m_unlock_level.ToString()));
            return;
        }

        if (m_equip == null)
        {
            // With a tip available the bag opens directly; otherwise the buy/build/bag menu is
            // shown.
            if (m_hero.data.HasTipBySlot(m_equip_slot))
            {
                OnClickBag();
            }
            else
            {
                SetActive(transform.Find("operation"), true);
                // Moving the parent to the last sibling makes Unity draw it after its siblings, so
                // the menu is not covered by neighbouring slots.
                transform.parent.SetAsLastSibling();
                uiAni.OnStartOpenWindowAnimation(null);
            }
        }
        else
        {
            // The tip window calls back into OnClickEquipOff through m_equip_off_cbk when its
            // equip-off button is pressed.
            HandleEquipTipWindow.EquipTipParam param = new HandleEquipTipWindow.EquipTipParam { 
                m_tip_type=HandleEquipTipWindow.EquipTipType.HeroEquip, 
                m_equipment=m_equip,
                m_equip_off_cbk = new Action(OnClickEquipOff)
                };
            TCoreSystem<UISys>.Instance.OpenWindow("cangku/cangku_equipment_tips_window", true, UILayer.Dynamic, param);
        }
    }

    private void OnClickEquipOff()
    {
        // m_equip.UID is read when the callback runs, so it acts on the item shown at that moment;
        // the completion callback redraws the slot and refreshes hero tips.
        m_hero.data.EquipOff(gameObject, m_equip_slot, m_equip.UID, () =>
        {
            RefreshNode();
            NoticeRefreshHeroTip();
        });
    }

    public void OnClose()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // The menu is hidden only once the close animation has finished.
        uiAni.OnStartCloseWindowAnimation(() =>
        {
            SetActive(transform.Find("operation"), false);
        });
    }

    public void OnClickBuy()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        SetActive(transform.Find("operation"), false);

        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_ui_window", true, UILayer.Dynamic, GetBagFilterParams());
    }

    public void OnClickBuild()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        SetActive(transform.Find("operation"), false);

        // Factory lookup uses the slot's first allowed type; without one, a tip names the building
        // needed for that type.
        Building build_data = TCoreSystem<BuildingSys>.Instance.GetEquipmentFactory(m_equip_type);
        if (build_data != null)
        {
            TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_window", true, UILayer.Dynamic, build_data, new HandleEquipmentFactoryWindow.OpenParams
            {
                LocateEquipType = m_equip_type,
                HeroLevel = m_hero.data.m_level
            });
        }
        else
        {
            Debug.LogError("have none armory");
            string bname = TCoreSystem<BuildingSys>.Instance.GetEquipmentBuildingName(m_equip_type);
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201908, bname));
        }
    }

    public void OnClickBag()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        SetActive(transform.Find("operation"), false);

        // OnClickBuy and OnClickBag share GetBagFilterParams, so both windows open filtered to
        // this slot's equipment and report picks to EquipOnFunc.
        Building build_data = TCoreSystem<BuildingSys>.Instance.GetEquipmentStore();
        if (build_data != null)
        {
            TCoreSystem<UISys>.Instance.OpenWindow("cangku/equipment_cangku_ui_window", true, UILayer.Dynamic, build_data, GetBagFilterParams());
        }
        else
        {
            Debug.LogError("have none armory");
        }
    }

    private HandleEquipmentStoreWindow.OpenParams GetBagFilterParams()
    {
        ResEquipment equip = TCoreSystem<EquipmentSys>.Instance.GetCfgWithType(m_equip_type);
        // Without config for the type, the store opens with all major types, the Terran race and
        // no slot filter.
        if (equip == null)
        {
            return new HandleEquipmentStoreWindow.OpenParams()
            {
                MajorType = EquipMajorType.All,
                RaceType = EquipRaceType.Terran,
                callBack = EquipOnFunc,
                HeroLevel = m_hero.data.m_level
            };
        }
        else
        {
            return new HandleEquipmentStoreWindow.OpenParams()
            {
                MajorType = (EquipMajorType)equip.majortype,
                RaceType = (EquipRaceType)equip.racetype,
                FilterType = equip.slot,
                callBack = EquipOnFunc,
                HeroLevel = m_hero.data.m_level
            };
        }
    }

    /// <summary>
    /// Selection callback for the store and trade windows; the returned bool reports whether the
    /// item was accepted. Equipment level must not exceed hero level: a level 10 hero accepts level
    /// 10 gear but rejects level 11.
    /// </summary>
    private bool EquipOnFunc(UserEquipment ueq)
    {
        if (ueq.Equip.level <= m_hero.data.m_level)
        {
            // The success tip is shown before EquipOn completes; the redraw happens in its
            // callback.
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202805));
            m_hero.data.EquipOn(gameObject, m_equip_slot, ueq.UID, () =>
            {
                RefreshNode();
                NoticeRefreshHeroTip();
            });
            return true;
        }
        else
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202823));
            return false;
        }
    }

    private void NoticeRefreshHeroTip()
    {
        var evt = GameEvents.Get<RefreshHeroTipEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
}
