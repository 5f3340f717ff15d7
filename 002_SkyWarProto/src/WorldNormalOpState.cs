/*
 * A world operation state that only forwards its context to WorldOpState.
 */
using UnityEngine;

public class WorldNormalOpState : WorldOpState
{
	public WorldNormalOpState(WorldGameContext context) : base(context)
	{

    }
}
