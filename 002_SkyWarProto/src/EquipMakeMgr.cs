/*
 * Looks up equipment-making info by equipment config id in the game data table, returning null
 * when the id is absent.
 */
using System.Collections.Generic;
using SkyWarProto;

[RegisterSystem(typeof(EquipMakeMgr))]
public class EquipMakeMgr : TCoreSystem<EquipMakeMgr>
{
    public EquipMakeMgr()
    {

    }

    public EquipMakeInfo GetEquipMakeInfo(int equipCfgId)
    {
        Dictionary<int, EquipMakeInfo> dict = TCoreSystem<GameDataMgr>.Instance.EquipMakeInfoDict;
        EquipMakeInfo info = null;
        dict.TryGetValue(equipCfgId, out info);
        return info;
    }
}
