/*
 * Returns the Canvas on the nearest BaseWindow, searching this object first and then its parents.
 */
using UnityEngine;

public class WindowCanvasLocator  : UICanvasLocator {
    public WindowCanvasLocator() {}
    public override Canvas GetCanvas() {
        BaseWindow window = this.GetComponentInParent<BaseWindow>();
        return window.gameObject.GetComponent<Canvas>();
    }
}
