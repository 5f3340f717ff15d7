/*
 * Home base building component. Besides opening its info window, it reports how the home base
 * level caps other buildings by reading the HomeBaseUpgrade table row for a level and indexing its
 * per-building and per-type limit lists. The level-requirement methods walk upward from the
 * current home base level until a cap would allow the next level or count. EnterWorkState plays a
 * timed work cycle by sending StartWork and scheduling WorkFinished.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;
using SGame;

public class HomeBaseBuilding : BuildingComponent
{
    /// <summary>
    /// 延迟结束工作状态的时间
    /// </summary>
    const float DELAY_TIME = 9.3f;

    public HomeBaseBuilding() : base() { }

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);

        TCoreSystem<UISys>.Instance.OpenWindow("HomeBase/HomeBaseInfo_ui_window", 
            true, UILayer.Dynamic, building);
    }

    /// <summary>
    /// Maps a building config ID to its slot in building_limit; for example, ID 5 maps to index 3.
    /// </summary>
    public int GetLimitIndexByID(int id)
    {
        return id - 2;
    }

    /// <summary>
    /// Building types start at 1, so type 1 reads building_type_limit[0].
    /// </summary>
    public int GetTypeLimitIndexByType(int building_type)
    {
        return building_type - 1;
    }

    /// <summary>
    /// True when the building is below the level cap allowed at the current home base level. With a
    /// cap of 5, level 4 gives true and level 5 gives false.
    /// </summary>
    public bool CheckCanLvup(int building_level, int cfg_id)
    {
        int homebase_lv = (GetOwner() as Building).Info.Level;
        int new_building_lv = GetBuildingLimit(cfg_id, homebase_lv).lv;
        return building_level < new_building_lv;
    }

    /// <summary>
    /// 基于基地的等级和建筑的id获得改建筑的最大数量和等级
    /// </summary>
    /// <returns>The building limit.</returns>
    /// <param name="building_id">Building identifier.</param>
    /// <param name="level">Level.</param>
    public BuildLimit GetBuildingLimit(int building_id, int level, bool may_overload = false)
    {
        // Table rows are keyed by home base level.
        var homebase_data = TCoreSystem<TableLoader>
            .Instance.GetEntry<ResHomeBaseUpgradeList>(level) as ResHomeBaseUpgrade;

        if (homebase_data == null) {
            // may_overload is passed when probing past the current level, so reaching the end of
            // the table ends a search without logging.
            if (!may_overload) {
                Debug.LogError("HomeBaseUpgrade.xls doesn't have ID " + level);
            }
            return null;
        }

        return homebase_data.building_limit[GetLimitIndexByID(building_id)];
    }

    /// <summary>
    /// 大本营建筑等级上限对某一建筑的升级对大本营等级需求的影响
    /// </summary>
    /// <returns>The homebase lv for building lv limit.</returns>
    /// <param name="building_id">Building identifier.</param>
    /// <param name="building_level">Building level.</param>
    public int GetHomebaseLvForBuildingLvLimit(int building_id, int building_level)
    {
        int homebase_lv = (GetOwner() as Building).Info.Level;

        BuildLimit limit = GetBuildingLimit(building_id, homebase_lv);

        // Example: at home base 3 with a cap of 5, a building at level 5 moves the check to level
        // 4; if that cap is 6, the answer is 4. A building level below the cap returns the current
        // level, and one above it is treated as bad data. -1 also comes back when the table runs
        // out.
        while (limit != null) {
            if (building_level > limit.lv) {
                Debug.LogError("[ERROR] Data of the building with id " + building_id + " is wrong!!!");
                return -1;
            } else if (building_level < limit.lv) {
                return homebase_lv;
            } else {
                limit = GetBuildingLimit(building_id, ++homebase_lv, true);
            }
        }

        return -1;
    }

    /// <summary>
    /// 大本营建筑等级上限对某一建筑数量的升级对大本营等级需求的影响
    /// </summary>
    /// <returns>The homebase lv for building lv limit.</returns>
    /// <param name="building_id">Building identifier.</param>
    /// <param name="building_number">Building number.</param>
    public int GetHomeBaseLvForBuildingNumberLimit(int building_id, int building_number)
    {
        int homebase_lv = (GetOwner() as Building).Info.Level;

        BuildLimit limit = GetBuildingLimit(building_id, homebase_lv);

        // Same walk as the level version, using the count cap num instead of lv.
        while (limit != null) {
            if (building_number > limit.num) {
                Debug.LogError("[ERROR] Data of the building with id " + building_id + " is wrong!!!");
                return -1;
            } else if (building_number < limit.num) {
                return homebase_lv;
            } else {
                limit = GetBuildingLimit(building_id, ++homebase_lv, true);
            }
        }

        return -1;
    }

    /// <summary>
    /// Gets the building type limit.
    /// </summary>
    /// <returns>The building type limit.</returns>
    /// <param name="building_type">Building type.</param>
    /// <param name="level">Level.</param>
    public int GetBuildingTypeLimit(int building_type, int level)
    {
        var homebase_data = TCoreSystem<TableLoader>
            .Instance.GetEntry<ResHomeBaseUpgradeList>(level) as ResHomeBaseUpgrade;

        // Returns 0 when the row is missing, but 1 when the type index is beyond the list.
        if (homebase_data == null) {
            Debug.LogError("HomeBaseUpgrade.xls doesn't have ID " + level);
            return 0;
        }

        int idx = GetTypeLimitIndexByType(building_type);
        if (idx < homebase_data.building_type_limit.Count) {
            return homebase_data.building_type_limit[idx];
        } else {
            Debug.LogError("invalid type limit index:" + idx);
            return 1;
        }
    }

    public void EnterWorkState() {

        BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
        bevt.Event = BuildingEvent.StartWork;
        GetOwner().SendActorComponentEvent(bevt);
        
        // The timer sends WorkFinished DELAY_TIME seconds later, so callers need not end the state
        // themselves.
        TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(delegate {
            bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
            bevt.Event = BuildingEvent.WorkFinished;
            GetOwner().SendActorComponentEvent(bevt);
        }, DELAY_TIME);
    }
}
