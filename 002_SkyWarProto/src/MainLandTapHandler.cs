/*
 * In normal main-land mode, a tap is raycast into the isometric scene. When the hit object has an
 * ActorController, a selection event is published for a Building or a HeroActor. A tap that hits
 * nothing, or an object without ActorController, does nothing.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Assets.UltimateIsometricToolkit.Scripts.physics;

/// <summary>
/// 建筑与英雄
/// </summary>
public class MainLandTapHandler : ITapGestureHandler
{
	public MainLandTapHandler()
	{
	}

	public void OnTap(Gesture gesture)
	{
        Debug.Log("CT sOnTap: " + gesture.position);
        GameObject target = null;
        var ray = Isometric.ScreenSpaceToIsoRay(gesture.position, Camera.main);
        IsoRaycastHit hit;
        if (IsoPhysics.Raycast(ray, out hit))
        {
            target = hit.Collider.gameObject;
            var actorTool = target.GetComponent<ActorController>();
            if(actorTool != null)
            {
                // Building is tested before HeroActor, and an actor of any other type is ignored
                // without publishing anything.
                if(actorTool.Actor is Building)
                {
                    Debug.Log("publish select building event");
                    SelectBuildingEvent evt = GameEvents.Get<SelectBuildingEvent>();
                    evt.Building = actorTool.Actor as Building;
                    TCoreSystem<EventSys>.Instance.Publish(evt);
                }
                else if(actorTool.Actor is HeroActor)
                {
                    Debug.Log("publish select HeroActor event");
                    SelectHeroActorEvent evt = GameEvents.Get<SelectHeroActorEvent>();
                    evt.TheHero = actorTool.Actor as HeroActor;
                    TCoreSystem<EventSys>.Instance.Publish(evt);
                }
            }
        }
	}
}
