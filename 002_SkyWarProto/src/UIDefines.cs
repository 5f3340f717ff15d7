/*
 * UI definitions: window layers, animation kinds, window flags and HUD items. It also has small
 * interfaces windows implement for a unique key, closing on scene change, open and close hooks,
 * cell hiding and dropping.
 */
using UnityEngine;

/// <summary>
/// Layers run from Background -30000 up to Forground 20000, and Invalid -32766 is below them all.
/// Background, Stable and Dynamic are negative.
/// </summary>
public enum UILayer
{
    Invalid = -32766,
    Background = -30000,
    Stable = -20000,
    Dynamic = -10000,
    FrontDynamic = 10000,
    Message = 15000,
    Forground = 20000
}

public enum UIAniType
{
    Common = 0,
    BuildingLeft = 1,
    BuildingRight = 2,
    Shop = 3
}

public enum WindowFlag
{
    /// <summary>
    /// DestroyWhenClose 1 and UnrefResoruce 2 are separate bits, but without [Flags] a combined
    /// value 3 has no name.
    /// </summary>
    None = 0,
    DestroyWhenClose = 1,
    UnrefResoruce = 2
}

public enum HudLayerItem
{
    /// <summary>
    /// noItem is -1, so the real HUD items count from 0.
    /// </summary>
    noItem = -1,
    buildingUpgrade = 0,
    heroDemand = 1,
    buildingOutput = 2
}

public interface IUniqueWindow
{
    string GetUniqueWindowKey();
}

public interface INeedCloseWhenSceneTransition
{
    /// <summary>
    /// Gets both scene names to decide whether the window must close.
    /// </summary>
    bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene);
}

public interface IExecuteLastWindowFunc
{
    void WindowOpenFunc();

    void WindowCloseFunc();
}

public interface IHideEnhanceCell
{
    void OnCellHide();
}

public interface IDroppable
{
    void Drop(GameObject draggingObject, object sender);
}
