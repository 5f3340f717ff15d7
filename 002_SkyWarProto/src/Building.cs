/*
 * Represents a building actor in the scene and supplies its own view component. It maps a building
 * config ID to a prefab path, and a numeric building type to the ActorComponent subclass that runs
 * its behaviour. It also computes how much time an upgrade has left. Both lookup tables are static
 * and filled on first use, so every Building shares them. The guide effect sits on a child named
 * "guide" and is hidden either directly or when a ClearPreviousTaskGuideEffect event arrives.
 */
using System;
using System.Collections.Generic;

public class Building : SceneActor
{
    public BuildingInfo Info { get; set; }
    /// <summary>
    /// Any building whose serial ID from the base actor is zero or negative counts as temporary.
    /// </summary>
    public bool IsTempObject
    {
        get { return m_SerialID <= 0; }
    }

    public zenrelin.ResBuildingShop Config { get; set; }
    public int ConfigID { get; set; }

    private BuildingViewComponent m_buildingViewComp;

    private static string BUILDING_PREFAB_PREFIX = "Assets/XGame/Resources/Prefab/Model/Building/";

    private static Dictionary<int, SceneActorPrefabInfo> prefabInfoDict;

	public BuildingEditorViewComponent Editor{ get; set;}

    /// <summary>
    /// Reports None whatever the building's config says.
    /// </summary>
    public BuildingType m_BuildingType {
        get { return BuildingType.None; }
    }

    public override ActorType GetSceneActorType()
    {
        return ActorType.Building;
    }

    /// <summary>
    /// Fetched from the actor's components on first access and cached; RegisterActorComponent adds
    /// the instance it finds.
    /// </summary>
    public BuildingViewComponent BuildingViewComponent
    {
        get
        {
            if (null == m_buildingViewComp)
            {
                m_buildingViewComp = this.GetActorComponent<BuildingViewComponent>();
            }

            return m_buildingViewComp;
        }
    }

    public override void RegisterActorComponent()
    {
        base.RegisterActorComponent();

        this.AddActorComponent(new BuildingViewComponent());
    }

    /// <summary>
    /// Unknown IDs get a fresh info pointing at a fixed fallback model in the building prefab
    /// folder rather than null; known IDs get the shared cached instance.
    /// </summary>
    public override SceneActorPrefabInfo GetSceneActorPrefabInfo(int id)
    {
        SceneActorPrefabInfo info = null;
        if (null == prefabInfoDict)
        {
            prefabInfoDict = LoadPrefabInfoDict();
        }

        if (!prefabInfoDict.TryGetValue(id, out info))
        {
            var defaultInfo = new SceneActorPrefabInfo();
            defaultInfo.m_ResourcePath = BUILDING_PREFAB_PREFIX + "leida.prefab";
            return defaultInfo;
        }

        return info;
    }

    /// <summary>
    /// Builds one entry per building config as prefix + initModel + ".prefab"; for example, an
    /// initModel of "tower" gives Assets/XGame/Resources/Prefab/Model/Building/tower.prefab.
    /// </summary>
    private Dictionary<int, SceneActorPrefabInfo> LoadPrefabInfoDict()
    {
        var dict = new Dictionary<int, SceneActorPrefabInfo>();
        foreach (var kv in TCoreSystem<GameDataMgr>.Instance.cfg_buildingDict)
        {
            var info = new SceneActorPrefabInfo();
            info.m_ResourcePath = BUILDING_PREFAB_PREFIX + kv.Value.initModel + ".prefab";

            dict.Add(kv.Key, info);
        }

        return dict;
    }

    private SceneActorPrefabInfo CreatePrefabInfo(uint id, string path)
    {
        var info = new SceneActorPrefabInfo();
        info.m_ResourcePath = BUILDING_PREFAB_PREFIX + path + ".prefab";

        return info;
    }

    private static Dictionary<int, Type> BUILDING_COMPONENT_TYPE_MAP = null;

    /// <summary>
    /// Creates a new component for the building type through its parameterless constructor; a type
    /// with no entry, such as 20, gets a GeneralBuildingComponent.
    /// </summary>
    static public ActorComponent CreateBuildingComponent(int typeid)
    {
        if (null == BUILDING_COMPONENT_TYPE_MAP)
        {
            InitializeBuildingComponentMap();
        }

        Type compType = null;
        if (BUILDING_COMPONENT_TYPE_MAP.TryGetValue(typeid, out compType))
        {
            var compInstance = Activator.CreateInstance(compType) as ActorComponent;
            return compInstance;
        }

        return new GeneralBuildingComponent();
    }

    /// <summary>
    /// Types 2 to 9 share the equipment factory component and 10 to 15 the resource output
    /// building; the map reaches the static field only after it is fully filled.
    /// </summary>
    static void InitializeBuildingComponentMap()
    {
        var usertype = new Dictionary<int, Type>();
        usertype.Add(1, typeof(HomeBaseBuilding));
        usertype.Add(2, typeof(EquipmentFactoryComponent));

		usertype.Add(3, typeof(EquipmentFactoryComponent));
		usertype.Add(4, typeof(EquipmentFactoryComponent));
		usertype.Add(5, typeof(EquipmentFactoryComponent));
		usertype.Add(6, typeof(EquipmentFactoryComponent));
        usertype.Add(7, typeof(EquipmentFactoryComponent));
        usertype.Add(8, typeof(EquipmentFactoryComponent));
        usertype.Add(9, typeof(EquipmentFactoryComponent));



        usertype.Add(10, typeof(ResOutputBuilding));
        usertype.Add(11, typeof(ResOutputBuilding));
        usertype.Add(12, typeof(ResOutputBuilding));
        usertype.Add(13, typeof(ResOutputBuilding));
        usertype.Add(14, typeof(ResOutputBuilding));
        usertype.Add(15, typeof(ResOutputBuilding));

        usertype.Add(16, typeof(ResWarehouseBuilding));

        usertype.Add(17, typeof(EquipmentStoreComponent));

        usertype.Add(18, typeof(CommandCenterComponent));

        usertype.Add(19, typeof(HeroRecruitBuilding));
        
        usertype.Add(21,typeof(OrderBuildingComponent));


        BUILDING_COMPONENT_TYPE_MAP = usertype;
    }

    /// <summary>
    /// The result is zero while UpgradeStartTime is 0. Otherwise it is upgrade_time, from the
    /// config fetched for the building's config ID and current level, minus the time elapsed since
    /// the start; upgrade_time 600 with 100 elapsed gives 500.
    /// </summary>
    public int GetUpgradeLeftTime()
    {
        var nextLvCfg = (zenrelin.ResBuildingUpgrade)TCoreSystem<TableLoader>.
            Instance.GetEntry< zenrelin.ResBuildingUpgradeList>(TCoreSystem<BuildingSys>.Instance.
                GetUpgradeCfgID(this.Info.Config.ID, this.Info.Level));
        uint startTime = this.Info.UpgradeStartTime;
        int leftTime = 0;
        if (startTime > 0)
        {
            uint currentTime = TCoreSystem<TimerSys>.Instance.GetCurrentDateTime();

            leftTime = nextLvCfg.upgrade_time - (int)(currentTime - startTime);
        }   

        return leftTime;
    }

    private void OnClearPreviousTaskGuideEffect(ClearPreviousTaskGuideEffect evt)
    {
        HideGuideEffect();
    }
    
    /// <summary>
    /// Subscribing here lets a ClearPreviousTaskGuideEffect event hide the effect; HideGuideEffect
    /// removes the same listener, so each show should be paired with one hide.
    /// </summary>
    public void ShowGuideEffect()
    {
        TCoreSystem<EventSys>.Instance.AddListener<ClearPreviousTaskGuideEffect>(this.OnClearPreviousTaskGuideEffect);
        AddGuideEffect(this,gameObject.transform.Find("guide"));
    }
    
    public void HideGuideEffect()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<ClearPreviousTaskGuideEffect>(this.OnClearPreviousTaskGuideEffect);
        RemoveGuideEffect(this,gameObject.transform.Find("guide"));
    }
}
