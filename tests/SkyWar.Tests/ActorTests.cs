using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using SGame;
using Spine.Unity;
using UnityEngine;
using Xunit;
using zenrelin;

// Actors: factories registered by ActorManager, components, component events and state machines.
// The prefabs the actors load are built here and handed to the game's resource cache.
public class ActorTests : System.IDisposable
{
    static GameObject s_camera;

    // The camera made for a run with no scene goes after the test: a scene loaded later has its own main camera.
    public void Dispose() { if (s_camera != null) Object.DestroyImmediate(s_camera); }

    static void Boot()
    {
        // ActorManager registers the factories of the game's assembly when GameRoot starts it.
        if (GameRoot.Instance == null)
            Player.CreateBootScene();
        if (Camera.main == null)
        {
            var cam = s_camera = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Object.DontDestroyOnLoad(cam);
        }
    }

    // A prefab of an actor (with ActorController and IsoTransform) or of a part; a child named
    // "spine" holds a SkeletonAnimation.
    static GameObject Prefab(string path, bool actor, params string[] children)
    {
        var go = new GameObject(System.IO.Path.GetFileNameWithoutExtension(path));
        Object.DontDestroyOnLoad(go);
        if (actor)
        {
            go.AddComponent<ActorController>();
            go.AddComponent<IsoTransform>();
        }
        foreach (var child in children)
        {
            var parent = go.transform;
            foreach (var name in child.Split('/'))
            {
                var c = parent.Find(name) ?? new GameObject(name).transform;
                c.SetParent(parent);
                parent = c;
            }
            if (parent.name == "spine")
                parent.gameObject.AddComponent<SkeletonAnimation>();
        }
        TCoreSystem<ResourceCacheManager>.Instance.AddToCache(path, go);
        return go;
    }

    [Fact]
    public void BuildingFromItsFactoryGetsItsTypeComponentAndItsStateMachineFollowsEvents()
    {
        Boot();
        if (TCoreSystem<GameDataMgr>.Instance.cfg_buildingDict == null)
            TCoreSystem<GameDataMgr>.Instance.PreLoadConfigData();
        Prefab("Assets/XGame/Resources/Prefab/Model/Building/commandcentre.prefab", true, "model/spine");
        Prefab("Assets/XGame/Resources/Prefab/MainLand/building_info.prefab", false);
        Prefab("Assets/XGame/Resources/Prefab/MainLand/arrow.prefab", false);
        var info = new BuildingInfo();
        info.Config = TableLoader.Instance.GetEntry<ResBuildingShopList>(18) as ResBuildingShop;
        var param = new BuildingCreateParam { configId = 18, m_BuildingType = 18, buildingInfo = info, m_PrefabID = 18 };

        var factory = TCoreSystem<ActorManager>.Instance.GetActorFactory(ActorType.Building);
        var building = (Building)factory.CreateActor(param);

        // A client-made building gets a negative serial ID and is found by it.
        Assert.True(building.IsTempObject);
        Assert.Same(building, TCoreSystem<ActorManager>.Instance.GetActorByID<Building>(building.m_SerialID));
        Assert.IsType<CommandCenterComponent>(building.GetActorComponent<BuildingComponent>());
        Assert.Same(building.BuildingViewComponent, building.m_ViewComponent);
        Assert.Same(building, building.gameObject.GetComponent<ActorController>().Actor);
        var fsm = building.GetActorComponent<BuildingFsmComponent>();
        Assert.Equal(BuildingState.Idle, fsm.CurrentState);

        building.SendActorComponentEvent(new BuildingFsmEvent { Event = BuildingEvent.StartWork });
        Assert.Equal(BuildingState.Working, fsm.CurrentState);
        // Working has no way out on UpgradeCanceled; another event class reaches no handler.
        building.SendActorComponentEvent(new BuildingFsmEvent { Event = BuildingEvent.UpgradeCanceled });
        building.SendActorComponentEvent(new BuildingSynchronizedEvt());
        Assert.Equal(BuildingState.Working, fsm.CurrentState);

        ActorFactory<Building>.Instance.DestroyActor(building.m_SerialID);
        Assert.Null(building.gameObject);
        Assert.Null(building.GetActorComponent<BuildingFsmComponent>());
        Assert.Null(ActorFactory<Building>.Instance.GetActorByID(param.m_SerialID));
    }

    [Fact]
    public void HeroGoesFromIdleToAttackBackToIdleAndDiesOnItsAnimations()
    {
        Boot();
        var res = (TableLoader.Instance.GetTableList<ResHeroList>() as List<ResHero>)[0];
        Prefab("Assets/XGame/Resources/Prefab/Player/HeroActor.prefab", true, "Model", "HpPoint", "BuffPoint", "TalkPoint");
        foreach (var side in new[] { "_front", "_back" })
            Prefab("Assets/XGame/Resources/Prefab/Model/Characters/" + res.Model + side + ".prefab", false, "spine");
        var factory = (HeroActorFactory)TCoreSystem<ActorManager>.Instance.GetActorFactory(ActorType.Hero);
        // A new instance, as a scene's first hero gets: a kept one has had its Start with an earlier hero.
        factory.ClearAll(true);
        var hero = factory.CreateActor(new HeroActorCreateParam { HeroId = res.ID, m_PrefabID = res.ID, m_SerialID = 7001 });
        string playing = null;
        hero.HeroViewComponent.m_anim.state.Start += e => playing = e.animation.Name;
        EngineLoop.Frame();

        bool attacked = false;
        hero.Attack(() => attacked = true);
        Assert.Equal("attack", playing);
        Assert.True(EngineLoop.RunUntil(() => attacked, 5));
        Assert.Equal("idle", playing);

        hero.Dead(null);
        Assert.Equal("die", playing);
        Assert.True(EngineLoop.RunUntil(() => ActorFactory<HeroActor>.Instance.GetActorByID(7001) == null, 5));
        Assert.Null(hero.m_ActorController);
    }
}
