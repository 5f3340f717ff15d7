/*
 * Plug-in hooks for window events: created, opening and opened on a UILayer with parameters,
 * closing and closed.
 */
using UnityEngine;

/// <summary>
/// 地图UI变更代理
/// </summary>
public interface IUISysPlugin
{
    void OnWindowCreated(BaseWindow win);
    void OnWillOpenWindow(BaseWindow win, UILayer layer, params object[] theParams);
    void OnWindowOpened(BaseWindow win, UILayer layer, params object[] theParams);
    void OnWillCloseWindow(BaseWindow win);
    void OnWindowClosed(BaseWindow win);
}
