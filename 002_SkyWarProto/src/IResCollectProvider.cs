/*
 * Pairs a displayer that animates collected resources between two screen positions with the target
 * that receives them.
 */
using UnityEngine;

/// <summary>
/// 资源采集表现处理
/// </summary>
public interface IResourceCollectDisplayer
{
    /// <summary>
    /// completedCallback is an Action to run once the display is done.
    /// </summary>
    void ShowCollect(ResourceCollectSys.ResType type, Vector2 fromScreenPos, Vector2 toScreenPos, int ammount, Sprite icon, System.Action completedCallback);
}

public interface IResourceCollectTarget
{
    ResourceCollectSys.ResType GetCollectType();

    Vector2 GetEndScreenPosition();

    void OnResourceCollectStart(Sprite icon);

    /// <summary>
    /// The target is told the amount collected.
    /// </summary>
    void OnResourceCollected(int ammount);
}
