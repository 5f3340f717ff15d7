/*
 * Client-side model of one demand, filled from a DemandUnit message: it names one equipment item
 * the player must hand in and the reward goods, and can check whether the player currently holds
 * that item.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

public class Demand : BaseDrivenDataModel
{
    public Goods DemandGoods;

    public List<Goods> RewardsList;

    public int RewardExp;

    public int RewardCoin
    {
        get
        {
            if (DemandGoods != null)
            {
                // The coin reward is the demanded equipment's maximum sell price, or 0 when there
                // are no demanded goods.
                return DemandGoods.Equip.Equip.maxSellPrice;
            }
            return 0;
        }
    }

    public void InitWithData(DemandUnit data)
    {
        RewardsList = new List<Goods>();

        // The hero uid doubles as the demand's id, so the manager keys demands by it.
        Id = data.iUidHero;

        GoodInfo demandGoodsInfo = data.stDemandGood;
        // Invalidate UID
        int uid = demandGoodsInfo.iUidGood;
        // The demanded item is rewritten to the equipment config currently tied to that uid and
        // its uid is cleared, so GetGoods builds the goods by config alone.
        int equipCfgId = TCoreSystem<EquipmentUpgradeMgr>.Instance.GetCurrentEquipmentId(uid);
        demandGoodsInfo.iCfgID = equipCfgId;
        demandGoodsInfo.iUidGood = 0;

        DemandGoods = demandGoodsInfo.GetGoods();
        List<GoodInfo> rewards = data.astDemandRewards;
        for (int i = 0; i < rewards.Count; ++i)
        {
            GoodInfo rewardInfo = rewards[i];
            Goods g = rewardInfo.GetGoods();
            RewardsList.Add(g);

            if (g.IsCoin)
            {
            }
            else if(g.IsRoleExp)
            {
                // If several experience rewards appear, the last one's count wins.
                RewardExp = g.Count;
            }
        }
    }

    public void RefreshCoin()
    {
    }

    public override void InitFromAttributes()
    {

    }

    public override void ResetState()
    {
        Id = 0;
        RewardExp = 0;
        DemandGoods = null;
        RewardsList.Clear();
    }

    public bool IsSatisfied()
    {
        UserEquipment equip = DemandGoods.Equip;
        if(equip == null)
        {
            Debug.LogError("equip is null");
            return false;
        }

        // The demand counts as satisfied once the player owns at least one of the demanded
        // equipment.
        int num = TCoreSystem<EquipmentSys>.Instance.GetNumberOfEquip(equip.Equip);
        return num > 0;
    }
}
