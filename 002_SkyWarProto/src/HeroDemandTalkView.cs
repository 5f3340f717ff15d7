/*
 * Speech bubble over a hero that shows the demanded item's icon, with okObj marking whether the
 * player owns at least one. Show stores the demand and subscribes to equipment add, remove, update
 * and quality upgrade events that keep okObj current, and OnDestroy unsubscribes. Clicking
 * publishes a cancel event, then a SelectHeroDemandEvent carrying the demand. It also counts idle
 * cycles and fires the animator's switch trigger after a random number of them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeroDemandTalkView : MonoBehaviour
{

    public Image icon;
    public GameObject okObj;
    Demand m_demand;
    Animator m_animator;

    /// <summary>
    /// This range is shared by all instances and stays zero until SetIdleCountRange loads it from
    /// constants.
    /// </summary>
    static int m_minIdleCount;
    static int m_maxIdleCount;

    int m_idleCount;
    int m_count;


    public void Show(Demand demand)
    {
        _ResetIdleCount();
        m_demand = demand;
        this.icon.sprite = demand.DemandGoods.GetIcon();
        int num = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(m_demand.DemandGoods.Equip.Equip);
        this.okObj.SetActive(num > 0 ? true : false);
        this.m_animator = this.GetComponent<Animator>();

        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentAddEvent>(OnUserEquipmentAddEvent);
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentRemoveEvent>(OnUserEquipmentRemoveEvent);
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentUpdateEvent>(OnUserEquipmentUpdateEvent);
        TCoreSystem<EventSys>.Instance.AddListener<EquipmentQualityUpgradeEvent>(OnEquipmentQualityUpgradeEvent);
    }

    public void OnClickIcon()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        OpenWindowCancelBuildOrEditStateEvent evt = GameEvents.Get<OpenWindowCancelBuildOrEditStateEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
        SelectHeroDemandEvent evtRef = GameEvents.Get<SelectHeroDemandEvent>();
        evtRef.TheDemand = m_demand;
        TCoreSystem<EventSys>.Instance.Publish(evtRef);
    }

    /// <summary>
    /// Each call counts one cycle. When the count reaches the random target, the counter resets and
    /// the switch trigger fires; with a target of 3, the third call fires it. m_animator is set in
    /// Show, so this relies on Show having run.
    /// </summary>
    void _SwitchIdleAni()
    {
        m_count++;
        if (m_count < m_idleCount)
        {
            return;
        }
        _ResetIdleCount();
        m_animator.SetTrigger("switch");
    }

    void _ResetIdleCount()
    {
        m_count = 0;
        // Unity's integer Range excludes the maximum, so min 3 and max 6 gives 3, 4 or 5. If both
        // are zero the target is 0, so the next call switches.
        m_idleCount = UnityEngine.Random.Range(m_minIdleCount, m_maxIdleCount);
    }

    public static void SetIdleCountRange()
    {
        m_minIdleCount = ConstantData.GetValue(10425);
        m_maxIdleCount = ConstantData.GetValue(10426);
    }

    void OnUserEquipmentAddEvent(UserEquipmentAddEvent evt)
    {
        // Add and remove set okObj directly without recounting; the update handler recounts the
        // owned number.
        if (evt.Equip.Equip.ID != this.m_demand.DemandGoods.Equip.Equip.ID)
        {
            return;
        }
        this.okObj.SetActive(true);
    }

    void OnUserEquipmentRemoveEvent(UserEquipmentRemoveEvent evt)
    {
        if (evt.Equip.Equip.ID != this.m_demand.DemandGoods.Equip.Equip.ID)
        {
            return;
        }
        this.okObj.SetActive(false);
    }

    void OnUserEquipmentUpdateEvent(UserEquipmentUpdateEvent evt)
    {
		if (evt.Equip.Equip.ID != this.m_demand.DemandGoods.Equip.Equip.ID)
        {
            return;
        }
        int num = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(m_demand.DemandGoods.Equip.Equip);
        this.okObj.SetActive(num > 0 ? true : false);
    }

    void OnEquipmentQualityUpgradeEvent(EquipmentQualityUpgradeEvent evt)
    {
        UserEquipment src = this.m_demand.DemandGoods.Equip;
        int upgradeId = TCoreSystem<EquipmentUpgradeMgr>.Instance.GetEquipmentPreId(src.Equip.ID);
        // When both equipments map to the same id through GetEquipmentPreId, the demand switches
        // to the upgraded equipment and okObj is hidden.
        if (upgradeId == TCoreSystem<EquipmentUpgradeMgr>.Instance.GetEquipmentPreId(evt.Equip.ID)) {
            this.m_demand.DemandGoods.Equip.Equip = evt.Equip;
            okObj.SetActive(false);
        }
    }

    void OnDestroy()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentAddEvent>(OnUserEquipmentAddEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentRemoveEvent>(OnUserEquipmentRemoveEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentUpdateEvent>(OnUserEquipmentUpdateEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentQualityUpgradeEvent>(OnEquipmentQualityUpgradeEvent);
    }
}
