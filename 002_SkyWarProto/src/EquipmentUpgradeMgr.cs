/*
 * Tracks make progress (experience and quality) for each equipment series, stored in GameDataMgr's
 * dictionary and list, and turns server build-update responses into quality-upgrade events.
 * Initialize subscribes to the upgrade event and to the game-server connection. Once connected, it
 * registers the response handler, which publishes one event per upgraded id. The event handler
 * then opens the promotion window. Full equipment ids encode series and quality as series * 100 +
 * quality.
 */
using System.Collections.Generic;
using zenrelin;
using SkyWarProto;
using UnityEngine;

[RegisterSystem(typeof(EquipmentUpgradeMgr))]
public class EquipmentUpgradeMgr : TCoreSystem<EquipmentUpgradeMgr>, IInitializeable
{

    public void Initialize()
    {
        // Listens for the same event the server handler publishes, so each published upgrade
        // reaches OnEquipmentQualityUpgradeEvent and opens the window.
        TCoreSystem<EventSys>.Instance.AddListener<EquipmentQualityUpgradeEvent>(OnEquipmentQualityUpgradeEvent);
        TCoreSystem<EventSys>.Instance.AddListener<GameServerConnectedEvent>(OnGameServerConnectedEvent);
    }

    private void OnGameServerConnectedEvent(GameServerConnectedEvent evt)
    {
        // Handler registration waits for this connection event and runs again each time the event
        // fires.
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((int)ENUMMSGBODYDEF.rspUpDataBuilding, Server_OnUpdateEquipMakeInfo, NetConnectionType.GameServer);
    }

    /// <summary>
    /// 更新成功后, 会下发发生品质升级的装备id
    /// </summary>
    /// <param name="result"></param>
    /// <param name="msg"></param>
    private void Server_OnUpdateEquipMakeInfo(CSMsgResult result, CSMsg msg)
    {
        // On any non-Ok result the response is only logged, so no upgrade events are published.
        if (result != CSMsgResult.Ok)
        {
            Debug.LogError("server notify error:" + result);
            return;
        }

        List<EquipMakeInfo> list = msg.stBody.stUpDataBuildingRsp.stEquipMakeInfoMgr.astEquipMakeInfoList;
        // aiUpdateSign holds the series ids whose quality rose; each id yields one event, and its
        // make info is looked up in the list from the same response.
        List<int> qualityUpgradedRequipIdList = msg.stBody.stUpDataBuildingRsp.aiUpdateSign;
        for (int i = 0; i < qualityUpgradedRequipIdList.Count; i++)
        {
            Debug.Log("quality upgrade id:" + qualityUpgradedRequipIdList[i]);
            EquipMakeInfo info = list.Find((x) => x.iCfgIDEquip == qualityUpgradedRequipIdList[i]);
            EquipmentQualityUpgradeEvent evt = GameEvents.Get<EquipmentQualityUpgradeEvent>();
            // The quality used here comes from GameDataMgr's stored make info, not from the
            // response entry, so it reflects whatever that dictionary holds when this runs.
            evt.Equip = TCoreSystem<EquipmentSys>.Instance.GetEquipCfg(GetCurrentEquipmentId(info.iCfgIDEquip));
            TCoreSystem<EventSys>.Instance.Publish(evt);
        }
    }


    /// <summary>
    /// Merges received make infos into GameDataMgr's dictionary (keyed by series id) and its list,
    /// keeping both in step: a known series is replaced in the dictionary and moved to the end of
    /// the list, and a new series is added to both.
    /// </summary>
    public void UpdateEquipmentMakeInfos(List<EquipMakeInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            EquipMakeInfo info = list[i];
            Dictionary<int, EquipMakeInfo> dict = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoDict;
            List<EquipMakeInfo> infos = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoList;

            EquipMakeInfo oldInfo = null;
            if (dict.TryGetValue(info.iCfgIDEquip, out oldInfo))
            {
                dict[info.iCfgIDEquip] = info;
                // The old object is removed before the new one is appended, so the list keeps one
                // entry per series to match the dictionary.
                infos.Remove(oldInfo);
                infos.Add(info);
            }
            else
            {
                dict.Add(info.iCfgIDEquip, info);
                infos.Add(info);
            }
        }

    }

    private void OnEquipmentQualityUpgradeEvent(EquipmentQualityUpgradeEvent evt)
    {
        // Opens the promotion window on the foreground layer, passing the event's equipment config
        // and target quality as window arguments.
        TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_Promote_window",true,UILayer.Forground, evt.Equip, evt.TargetQuality);
    }

    public void UnInitialize()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<EquipmentQualityUpgradeEvent>(OnEquipmentQualityUpgradeEvent);
    }

    /// <summary>
    /// Looks up experience by the equipment's config id; a missing dictionary gives 0, and a
    /// missing series gives 0 with a warning.
    /// </summary>
    public int GetCurrentMakeExp(ResEquipment e)
    {
        Dictionary<int, EquipMakeInfo> dict = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoDict;
        if (dict == null)
        {
            return 0;
        }

        EquipMakeInfo makeInfo = null;
        if (dict.TryGetValue(e.GetConfigID(), out makeInfo))
        {
            return makeInfo.iExp;
        }
        else
        {
            Debug.LogWarning("makeInfoDict not contains a equip serie id:"+e.GetConfigID() +", use 0 as exp");
            return 0;
        }
    }

    public int GetCurrentQuality(ResEquipment e)
    {
        return GetCurrentQuality(e.GetConfigID());
    }
    /// <summary>
    /// Quality defaults to 1 when there is no dictionary or no entry for the series, so an unknown
    /// series is treated as quality 1.
    /// </summary>
    public int GetCurrentQuality(int equipSeriaID)
    {
        Dictionary<int, EquipMakeInfo> dict = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoDict;
        if (dict == null)
        {
            return 1;
        }

        EquipMakeInfo makeInfo = null;
        if (dict.TryGetValue(equipSeriaID, out makeInfo))
        {
            return makeInfo.iQuality;
        }
        else
        {
            Debug.LogWarning("makeInfoDict not contains a equip serie id:" + equipSeriaID + ", use 1 as quality");
            return 1;
        }
    }

    /// <summary>
    /// Builds a full equipment id from a series id and its current quality: series 1203 at quality
    /// 4 gives 1203 * 100 + 4 = 120304. The encoding holds only while quality stays within 0..99.
    /// </summary>
    public int GetCurrentEquipmentId(int equipSeraID)
    {
        int quality = GetCurrentQuality(equipSeraID);
        int equipId = equipSeraID * 100 + quality;
        return equipId;
    }

    /// <summary>
    /// 传递装备id,返回出此装备的initialID
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public int GetEquipmentPreId(int equipId)
    {
        // Inverse of GetCurrentEquipmentId: integer division drops the two quality digits, so
        // 120304 / 100 = 1203.
        return equipId/100;
    }
}
