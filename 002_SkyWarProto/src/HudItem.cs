/*
 * Holds a HUD display object and the camera used to project its target.
 */
using UnityEngine;

public class HudItem
{
    public Camera FromCamera
    {
        get;
        set;
    }

    public GameObject DisplayObject
    {
        get;
        set;
    }
}
