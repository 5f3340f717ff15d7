/*
 * Turns a tap into a selection event. It casts an isometric ray from the tap through the main
 * camera. On a hit whose GameObject has an ActorController, it publishes a select event for a
 * building, troop or mine actor. On a miss, it publishes SelectEmptyPlaceEvent with the tapped iso
 * x/z rounded to integers.
 */
using UnityEngine;

public class WorldTapHandler : ITapGestureHandler
{
	public void OnTap(HedgehogTeam.EasyTouch.Gesture gesture)
	{
		GameObject targetGameObject = null;
		var ray = Assets.UltimateIsometricToolkit.Scripts.Utils.Isometric.ScreenSpaceToIsoRay(gesture.position, Camera.main);
		Assets.UltimateIsometricToolkit.Scripts.physics.IsoRaycastHit isoRaycastHit;
		if (Assets.UltimateIsometricToolkit.Scripts.physics.IsoPhysics.Raycast(ray, out isoRaycastHit, Mathf.Infinity))
		{
			targetGameObject = isoRaycastHit.Collider.gameObject;
			ActorController actorBase = targetGameObject.GetComponent<ActorController>();
			// A hit object without an ActorController, or an actor of any other type, publishes
			// nothing.
			if (actorBase != null)
			{
				if (actorBase.Actor is WorldBuilding)
				{
					Debug.Log("publish select WorldBuilding event");
					// Each event is taken from GameEvents.Get and gets its one target field filled
					// before it is published.
					SelectWorldBuildingEvent selectEvt = GameEvents.Get<SelectWorldBuildingEvent>();
					selectEvt.TheBuilding = (actorBase.Actor as WorldBuilding);
					TCoreSystem<EventSys>.Instance.Publish(selectEvt);
				}
				else if(actorBase.Actor is WorldTroop)
				{
					Debug.Log("publish select WorldTroop event");
					SelectWorldTroopEvent selectEvt = GameEvents.Get<SelectWorldTroopEvent>();
					selectEvt.TheTroop = (actorBase.Actor as WorldTroop);
					TCoreSystem<EventSys>.Instance.Publish(selectEvt);
				}
				else if(actorBase.Actor is WorldMine)
				{
					Debug.Log("publish select WorldMine event");
					SelectWorldMineEvent selectEvt = GameEvents.Get<SelectWorldMineEvent>();
					selectEvt.TheMine = (actorBase.Actor as WorldMine);
					TCoreSystem<EventSys>.Instance.Publish(selectEvt);
				}
			}
		}
		else
		{
			Vector3 isoPos = GameUtils.ScreenPositionToIsoPosition(gesture.position);
			// The iso x and z become the grid coordinate; for example, (12.4, 0, 7.6) gives (12,
			// 8).
			IntVector2 coordinate = new IntVector2(Mathf.RoundToInt(isoPos.x), Mathf.RoundToInt(isoPos.z));
			
			SelectEmptyPlaceEvent selectEmptyPlaceEvent = GameEvents.Get<SelectEmptyPlaceEvent>();
			selectEmptyPlaceEvent.Coordinate = coordinate;
			TCoreSystem<EventSys>.Instance.Publish(selectEmptyPlaceEvent);
		}
	}
}
