/// <summary>
/// Carries the data for creating a building. The factory, registered by attribute for the Building
/// actor type, copies the config id and info onto the actor and places its view at the logic grid
/// cell. It then adds a type-chosen component and then the state machine component, and on destroy
/// removes the building and FSM components.
/// </summary>
public class BuildingCreateParam : ActorCreateParam
{
    public int m_BuildingType;
    public int configId;
    public string m_PrefabName;
    public int level = 0;
    public int m_Width = 1;
    public int m_Length = 1;
    public BuildingInfo buildingInfo;
}

[RegisterActoryFactoryAttribute(typeof(BuildingFactory))]
public class BuildingFactory : ActorFactory<Building>
{
    public override ActorType GetSceneActorType()
    {
        return ActorType.Building;
    }

    protected override void OnCreateActor(Building actor, ActorCreateParam param)
    {
        BuildingCreateParam buildingParam = param as BuildingCreateParam;
        
        actor.ConfigID = buildingParam.configId;
        actor.Info = buildingParam.buildingInfo;
        
        actor.BuildingViewComponent.m_LogicX = param.m_PosX;
        actor.BuildingViewComponent.m_LogicY = param.m_PosY;
        // Forced, so the view is placed whatever the dirty flag was left at by the two setters
        // above.
        actor.BuildingViewComponent.TryUpdatePos(true);

        //to check whether creationg seed/special plots/functional building
        int bType = buildingParam.m_BuildingType;
        ActorComponent BuildingTypeComp = Building.CreateBuildingComponent(bType);
        actor.AddActorComponent(BuildingTypeComp);
        
        
        // Added after the type component; its Initialize attaches a BuildingUpgradeState bound to
        // this actor.
        BuildingFsmComponent fsmComp = new BuildingFsmComponent();
        actor.AddActorComponent(fsmComp);

        
    }

    protected override void OnDestroyActor(Building actor)
    {
        actor.RemoveActorComponent<BuildingComponent>();//in terms of hierarchy, it's better to put it the nearst the actor it-self.
        actor.RemoveActorComponent<BuildingFsmComponent>();//it depends players viewcomopn, data comp, hp comp.
    }
}
