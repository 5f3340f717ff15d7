/*
 * Component event carrying the BuildingEvent that BuildingFsmComponent fires on its state machine.
 */
using SGame;

public class BuildingFsmEvent : TActorComponentEvent<BuildingFsmEvent>
{
	public BuildingEvent Event;
}
