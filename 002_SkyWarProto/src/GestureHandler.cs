/*
 * Holds one shared instance of each tap, long-tap and swipe handler, created when the class is
 * first used, so every caller gets the same handler objects.
 */
using UnityEngine;

public static class GestureHandler
{
    public static ITapGestureHandler MainLandEditModeTapHandler = new MainLandEditModeTapHandler();
    public static ITapGestureHandler MainLandBuildModeTapHandler = new MainLandBuildModeTapHandler();

    public static ITapGestureHandler MainLandSceneObjectTapHandler = new MainLandTapHandler();
    public static ILongTapGestureHandler MainLandBuildingLongTapGestureHandler = new MainLandBuildingLongTapHandler();
    public static ISwipeGestureHandler MainLandSceneObjectSwipeHandler = new MainLandBuildingSwipeHandler();

    public static ITapGestureHandler WorldTapGestureHandler = new WorldTapHandler();
}
