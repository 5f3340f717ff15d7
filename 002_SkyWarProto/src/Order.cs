/*
 * Builds a client-side order from a server OrderUnit. The order holds the goods it demands and the
 * goods it rewards, with the coin and role-experience reward amounts pulled out as plain numbers,
 * plus a display name from text data. The demand list is then checked against equipment stock in
 * EquipmentSys, either to tell whether every demand is met or to price the shortfall in diamonds.
 * InitWithData must run before ResetState, because the two lists are only created there.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

public class Order : BaseDrivenDataModel
{
    public List<Goods> DemandsList;
    public List<Goods> RewardsList;
    public int RewardCoin;
    public int RewardExp;
    public string Name { get; set; }
    /// <summary>
    /// All fields are rebuilt from fresh lists, so calling this again on a live order replaces its
    /// content rather than appending to it.
    /// </summary>
    public void InitWithData(OrderUnit data)
    {
        DemandsList = new List<Goods>();
        RewardsList = new List<Goods>();
        RewardCoin = RewardExp = 0;

        Id = data.iOrderID;
        var demands = data.astOrderDemands;
        var rewards = data.astOrderRewards;
        for (int i = 0; i < demands.Count; i++)
        {
            var demand = demands[i];
            var goods = demand.GetGoods();
            DemandsList.Add(goods);
        }

        for (int i = 0; i < rewards.Count; i++)
        {
            var reward = rewards[i];
            var goods = reward.GetGoods();

            RewardsList.Add(goods);
            // RewardCoin and RewardExp are assigned, not summed, so with two coin entries the last
            // one wins. Goods that are neither coin nor experience still go into RewardsList.
            if (goods.IsCoin)
            {
                RewardCoin = goods.Count;
            }
            else if (goods.IsRoleExp)
            {
                RewardExp = goods.Count;
            }
        }

        var id = data.iOrderNameID;
        Name = GetNameFromId(id);
    }

    private string GetNameFromId(int id)
    {
        // The text key is the order's name id shifted by a fixed offset.
        return TextData.GetText(201708 + id);
    }

    public override void InitFromAttributes()
    {
    }

    public override void ResetState()
    {
        Id = 0;
        RewardCoin = RewardExp = 0;
        DemandsList.Clear();
        RewardsList.Clear();
    }

    /// <summary>
    /// Sums equip.value times the shortfall over each demand. Example: a demand of 5, with 2 in
    /// stock and a value of 10, adds 30; a demand covered by stock adds 0. Demands without an Equip
    /// are skipped, so they cost nothing.
    /// </summary>
    public int GetDiamondsPriceToSatisfyLeftDemands()
    {
        if (DemandsList == null)
        {
            Debug.LogError("demand list is null");
            return 0;
        }
        var diamonds = 0;
        for (int i = 0; i < DemandsList.Count; i++)
        {
            var demand = DemandsList[i];
            if (demand.Equip == null)
            {
                Debug.LogError("equip is null, ignore");
                continue;
            }
            var equip = demand.Equip.Equip;
            var numberInStock = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip);
            var leftCount = demand.Count - numberInStock;
            if (leftCount > 0)
            {
                diamonds += equip.value * leftCount;
            }
            
        }

        return diamonds;
    }

    public bool IsSatisfied()
    {
        var demands = DemandsList;
        // An order with no demands counts as met.
        if (demands == null || demands.Count == 0)
        {
            return true;
        }

        for (int i = 0; i < demands.Count; i++)
        {
            var demand = demands[i];
            if (demand.Equip == null)
            {
                Debug.LogError("equip is null");
                // A demand without an Equip makes the whole order unmet.
                return false;
            }
            var numberInStock = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(demand.Equip.Equip);
            if (numberInStock < demand.Count)
            {
                return false;
            }
        }

        return true;
    }

    
}
