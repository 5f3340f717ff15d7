/*
 * A base state for world-scene operations, binding BaseGameState to WorldGameContext.
 */
using UnityEngine;

public class WorldOpState : BaseGameState<WorldGameContext>
{
    public WorldOpState(WorldGameContext context) : base(context)
    {

    }
}
