/*
 * Works out which equipment a factory building can make at each level, and whether each item is
 * unlocked yet. Every level of a building has an upgrade config that lists equipment serie ids.
 * Each serie is resolved to its current item from the player's present quality for that serie.
 * Listing methods walk a range of levels, collect the resolved items, may filter them by equipment
 * type, and wrap them with an unlocked flag.
 */
using System;
using System.Collections.Generic;
using zenrelin;
using SkyWarProto;

public class EquipmentInfo
{
    /// <summary>
    /// The equipment config entry for one item, at the quality current when the list was built.
    /// </summary>
    public ResEquipment Equip;
    public bool IsUnlocked;
    public UInt32 LastMakeTime;
}

[RegisterSystemAttribute(typeof(EquipmentFactoryUpgradeMgr))]
public class EquipmentFactoryUpgradeMgr : TCoreSystem<EquipmentFactoryUpgradeMgr>
{
    /// <summary>
    /// 获取工厂某个等级的配置
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public ResEquipmentFactoryUpgradeCfg GetEquipmentFactoryUpgradeCfg(int buildingId, int level)
    {
        // The config id packs building and level together, for example building 12 at level 3
        // gives 12003; this assumes level stays below 1000.
        int cfgId = buildingId * 1000 + level;
        Dictionary<int, ResEquipmentFactoryUpgradeCfg> dict = TCoreSystem<GameDataMgr>.Instance.cfg_equipmentFactoryUpgradeDict;
        ResEquipmentFactoryUpgradeCfg cfg = null;
        // A missing level leaves cfg as null and returns it, so callers must check for null.
        dict.TryGetValue (cfgId, out cfg);
        return cfg;
    }

    /// <summary>
    /// 某个建筑的某个等级可以制造的装备, 并且显示当前是解锁还是未解锁
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="buildingLevel"></param>
    /// <param name="toLevel"></param>
    /// <returns></returns>
    public List<EquipmentInfo> GetEquipmentInfos(int buildingId, int buildingLevel, int toLevel, int type)
    {
        List<EquipmentInfo> equipInfoList = new List<EquipmentInfo> ();
        // Items from levels 1 to the current level are unlocked, and those from the next level up
        // to toLevel are locked; unlocked items always come first in the result.
        List<ResEquipment> unlockedEquipList = GetEquipmentsCanBuild (buildingId, 1, buildingLevel, type);
        for (int i = 0; i < unlockedEquipList.Count; i++) {
            EquipmentInfo info = new EquipmentInfo ();
            info.IsUnlocked = true;
            info.Equip = unlockedEquipList [i];
            equipInfoList.Add (info);
        }

        // When toLevel is not above buildingLevel this range is empty, so only unlocked items are
        // returned.
        List<ResEquipment> lockedEquipList = GetEquipmentsCanBuild (buildingId, buildingLevel + 1, toLevel, type);
        for (int i=0; i< lockedEquipList.Count; i++) {
            EquipmentInfo info = new EquipmentInfo ();
            info.IsUnlocked = false;
            info.Equip = lockedEquipList [i];
            equipInfoList.Add (info);
        }

        return equipInfoList;
    }

    public List<EquipmentInfo> GetEquipmentInfosCanBuild(int buildingId, int buildingLevel)
    {
        List<EquipmentInfo> equipInfoList = new List<EquipmentInfo> ();
        // Unlike GetEquipmentInfos, this takes no type, so items of every type up to the current
        // level are returned.
        List<ResEquipment> unlockedEquipList = GetEquipmentsCanBuild (buildingId, 1, buildingLevel);
        for (int i = 0; i < unlockedEquipList.Count; i++) {
            EquipmentInfo info = new EquipmentInfo ();
            info.IsUnlocked = true;
            info.Equip = unlockedEquipList [i];
            equipInfoList.Add (info);
        }
        return equipInfoList;
    }

    /// <summary>
    /// 某个建筑从一个等级到另一个等级能够制造的装备
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="toLevel"></param>
    /// <returns></returns>
    public List<ResEquipment> GetEquipmentsCanBuild(int buildingId, int fromLevel, int toLevel)
    {
        Dictionary<int, EquipMakeInfo> dict = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoDict;//装备制造的信息
        List<ResEquipment> equipList = new List<ResEquipment> ();
        for (int i = fromLevel; i <= toLevel; i++) {
            ResEquipmentFactoryUpgradeCfg upgradeCfg = GetEquipmentFactoryUpgradeCfg (buildingId, i);//某个工厂的升级配置
            // A level with no config is logged and skipped, and the rest of the range is still
            // read.
            if (upgradeCfg == null) {
                UnityEngine.Debug.LogError ("no upgrade config for buildingID, level:" + buildingId + "," + i);
            } else {
                ResEquipment equip = null; //修改为每个serie的最新的equip。
                List<int> serieList = upgradeCfg.unlockEquipID;//这个工厂现在比较解锁的装备
                for (int j = 0; j < serieList.Count; j++) {
                    int serieId = serieList[j];
                    // Serie ids of zero or less are empty slots in the config and are skipped.
                    if (serieId > 0) {
                        // The item comes from the player's current quality, so the same serie can
                        // give a different item once it is upgraded.
                        equip = GetCurrentEquipWithSerie(serieId);
                        if(equip == null) {
                            UnityEngine.Debug.LogError("equipment with id not exist, serie id:" + serieId);
                        } else {
                            equipList.Add(equip);
                        }
                    }
                }
            }
        }
        return equipList;
    }

   

    /// <summary>
    /// 某个建筑的某个装备种类
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="fromLevel"></param>
    /// <param name="toLevel"></param>
    /// <param name="type">装备种类</param>
    /// <returns></returns>
    public List<ResEquipment> GetEquipmentsCanBuild(int buildingId, int fromLevel, int toLevel, int type)
    {
        List<ResEquipment> allEquipList = GetEquipmentsCanBuild (buildingId, fromLevel, toLevel);
        List<ResEquipment> typeEquipList = new List<ResEquipment> ();
        for (int i = 0; i < allEquipList.Count; i++) {
            ResEquipment equip = allEquipList [i];
            // Filtering happens after the full level range is collected, so the error logs above
            // are written even for items of other types.
            if (equip.type == type) {
                typeEquipList.Add (equip);
            }
        }
        return typeEquipList;
    }

    /// <summary>
    /// 根据serie获取当前最新等级的装备
    /// </summary>
    /// <param name="equipSerie"></param>
    private ResEquipment GetCurrentEquipWithSerie(int equipSerie)
    {
        Dictionary<int, ResEquipment> cfg_equipDict = TCoreSystem<GameDataMgr>.Instance.cfg_equipDict;
        int quality = GetCurrentEquipQuality (equipSerie);
        int index = GetEquipCfgId (equipSerie, quality);
        ResEquipment equip = null;
        cfg_equipDict.TryGetValue (index, out equip);
        return equip;
    }

    private int GetCurrentEquipQuality(int equipSerie)
    {
        return TCoreSystem<EquipmentUpgradeMgr>.Instance.GetCurrentQuality (equipSerie);
    }

    /// <summary>
    /// 工厂新解锁的装备
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public List<ResEquipment> GetUnlockEquipments(int buildingId, int level)
    {
        List<ResEquipment> equipList = new List<ResEquipment> ();
        ResEquipmentFactoryUpgradeCfg upgradeCfg = GetEquipmentFactoryUpgradeCfg (buildingId, level);
        if (upgradeCfg == null) {
            // An empty list comes back without an error log, unlike the level-range walk above.
            return equipList; // the top level has no next level to unlock
        }
        ResEquipment equip = null;
        List<int> serieList = upgradeCfg.unlockEquipID;//这个工厂现在比较解锁的装备
        for (int j = 0; j < serieList.Count; j++) {
            int serieId = serieList[j];
            if (serieId > 0) {
                equip = GetCurrentEquipWithSerie(serieId);
                if(equip == null){
                    UnityEngine.Debug.LogError("equipment with id not exist, serie id:" + serieId);
                }else{
                    equipList.Add(equip);
                }
            }
        }
        return equipList;
    }

    /// <summary>
    /// 装备id可以根据serie和quality计算出来
    /// </summary>
    /// <param name="equipSerie"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    private int GetEquipCfgId(int equipSerie, int quality)
    {
        // For example serie 45 at quality 2 gives item id 4502; this assumes quality stays below
        // 100.
        return equipSerie * 100 + quality;
    }
}
