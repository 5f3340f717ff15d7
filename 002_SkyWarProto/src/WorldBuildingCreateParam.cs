/*
 * Carries a building's map position, built from m_PosX and m_PosY, into creation.
 */
using UnityEngine;

public class WorldBuildingCreateParam : ActorCreateParam
{
    public Vector2 Position;
}
