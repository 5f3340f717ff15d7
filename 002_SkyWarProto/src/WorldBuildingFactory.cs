/*
 * Creates WorldBuilding actors from server property data. The create parameter takes the id and a
 * position read from two properties, OnCreateActor places the view there, and Create then sets the
 * name label and runs InitFromAttributes.
 */
using UnityEngine;

[RegisterActoryFactory(typeof(WorldBuildingFactory))]
public class WorldBuildingFactory : DrivenActorFactory<WorldBuilding>
{
    protected override ActorCreateParam GetCreateParam(
        int id, IServerDrivenDataPropsIterator propIterator)
    {
        WorldBuildingCreateParam param = new WorldBuildingCreateParam();
        param.m_SerialID =  id;
        // The id doubles as the prefab id, though GetSceneActorPrefabInfo ignores it.
        param.m_PrefabID = id;
        param.m_PosX = propIterator.GetInt(15014);
        param.m_PosY = propIterator.GetInt(15015);
        param.Position = new Vector2(param.m_PosX, param.m_PosY);

        return param;
    }

    public override SceneActor Create(
        int id, IServerDrivenDataPropsIterator propIterator)
    {
        SceneActor actor = base.Create(id, propIterator);
        WorldBuilding city = actor as WorldBuilding;
        city.ViewComponent.SetName(city.Name);
        city.InitFromAttributes();
        return actor;
    }

    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldBuilding;
    }
    protected override void OnCreateActor(WorldBuilding actor, ActorCreateParam param)
    {
        base.OnCreateActor(actor, param);
        WorldBuildingCreateParam worldBuildingCreateParam = param as WorldBuildingCreateParam;
        actor.ViewComponent.IsoPosition = worldBuildingCreateParam.Position;
        // The forced update writes the position if the iso transform now exists.
        actor.ViewComponent.TryUpdatePos(true);
    }
}
