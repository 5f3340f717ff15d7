/*
 * Two plain data holders: one refers to a building, the other to a building plus its original grid
 * position.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using SkyWarProto;
using UnityEngine;


public class BuildObjectInfo
{

    public Building Actor { get; set; }

}

public class EditingObjectInfo
{
    public Building Building { get; set; }
    public IntVector2 OriginPosition { get; set; }
}
