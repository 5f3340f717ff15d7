/*
 * Base class for UI system plugins. It gives each hook below an empty virtual body, so subclasses
 * override only the hooks they need.
 */
using UnityEngine;

public abstract class UISysPluginBase : IUISysPlugin {
    protected UISysPluginBase()
    {
    }
    public virtual void OnWindowCreated(BaseWindow win) {}
    public virtual void OnWillOpenWindow(BaseWindow win, UILayer layer, params object[] theParams) {}

    public virtual void OnWindowOpened(BaseWindow win, UILayer layer, params object[] theParams) {}

    public virtual void OnWillCloseWindow(BaseWindow win) {}

    public virtual void OnWindowClosed(BaseWindow win) {}
}
