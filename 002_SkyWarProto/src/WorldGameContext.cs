/*
 * Context for the world scene: swipe and pinch gestures go to the camera handler, and taps go to
 * the world tap handler.
 */
using UnityEngine;

public class WorldGameContext : BaseGameContext
{
	public WorldGameContext() : base()
	{

	}

	public override void InitDefaultGestureHandlers()
	{
		this.DefaultSwipeHandler = cameraHandler;
		this.DefaultPinchHandler = cameraHandler;
		this.DefaultTapHandler = GestureHandler.WorldTapGestureHandler;
	}
}
