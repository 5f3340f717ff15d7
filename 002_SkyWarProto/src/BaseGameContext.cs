/*
 * Picks the handler for each of four gestures (swipe, pinch, long tap, tap): a public getter
 * returns the override when one is set and the default otherwise. Subclasses fill the defaults in
 * InitDefaultGestureHandlers, which the constructor calls, and outside code can install overrides
 * at any time. The camera handler is created with the object, and SetCameraMoveBounds passes
 * bounds straight to it.
 */
using UnityEngine;

/// <summary>
/// 场景中负责手势处理逻辑的类
/// 2015年7月14日 19:09:59
/// </summary>
public class BaseGameContext
{
    /// <summary>
    /// 实现摄影机移动相关的类
    /// </summary>
    protected CameraGestureHandler cameraHandler = new CameraGestureHandler();

    /// <summary>
    /// gameplay类需要重新自定义inittDeafultGestureHanlders时需要保留这行
    /// 否则抛出异常
    /// </summary>
    public BaseGameContext()
    {
        // This virtual call runs during base construction. C# runs a subclass's field initializers
        // before it but runs the subclass constructor body only afterwards, so an override cannot
        // rely on state set in that body.
        InitDefaultGestureHandlers();
    }

    /// <summary>
    /// Any code can set an override, but only this class and its subclasses can read one back. Null
    /// means the default is used.
    /// </summary>
    public ISwipeGestureHandler OverrideSwipeHandler
    {
        protected get; set;
    }
    public IPinchGestureHandler OverridePinchHandler
    { 
       protected get; set;
    }
    public ILongTapGestureHandler OverrideLongTapHandler
    {
        protected get; set;
    }

    public ITapGestureHandler OverrideTapHandler
    {
        protected get;set;
    }

    /// <summary>
    /// With neither an override nor a default set, this returns null. The other three getters
    /// follow the same rule.
    /// </summary>
    public ISwipeGestureHandler SwipeHandler
    {
        get
        {
            if (OverrideSwipeHandler != null)
            {
                return OverrideSwipeHandler;
            }
            return DefaultSwipeHandler;
        }
    }

    public IPinchGestureHandler PinchHandler
    {
        get
        {
            if (OverridePinchHandler != null)
            {
                return OverridePinchHandler;
            }
            return DefaultPinchHandler;
        }
    }

    public ILongTapGestureHandler LongTapHandler
    {
        get
        {
            if (OverrideLongTapHandler != null)
            {
                return OverrideLongTapHandler;
            }
            return DefaultLongTapHandler;
        }
    }

    public ITapGestureHandler TapHandler
    {
        get
        {
            if(OverrideTapHandler != null)
            {
                return OverrideTapHandler;
            }
            return DefaultTapHandler;
        }
    }

    /// <summary>
    /// Defaults can only be set from this class or a subclass, normally in
    /// InitDefaultGestureHandlers. They stay null if no subclass assigns them.
    /// </summary>
    public ISwipeGestureHandler DefaultSwipeHandler {
        get; protected set;
    }
    public IPinchGestureHandler DefaultPinchHandler {
        get; protected set;
    }
    public ILongTapGestureHandler DefaultLongTapHandler {
        get; protected set;
    }
    public ITapGestureHandler DefaultTapHandler
    {
        get; protected set;
    }


    /// <summary>
    /// Empty hook. Subclasses assign the Default* properties here.
    /// </summary>
    public virtual void InitDefaultGestureHandlers() { }

    /// <summary>
    /// 设定可视范围
    /// </summary>
    /// <param name="bounds"></param>
    public void SetCameraMoveBounds(Bounds bounds)
    {
        // The camera handler does the actual clamping to these bounds.
        cameraHandler.SetBounds(bounds);
    }
}
