/*
 * Base component for UI windows. It keeps the window's Canvas sorting order equal to its UILayer
 * plus an Order offset, runs the create, open and close callbacks, and passes each of them on to
 * the registered sub-modules. It can add a background mask that closes the window when clicked,
 * and it plays open and close animators found among its children. Opening reapplies an Order
 * change made since the last open, and closing asks the guide system, at the end of the frame, to
 * check its guide effects.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections.Generic;
using System.Collections;


[RequireComponent(typeof(Canvas))]
public class BaseWindow : BaseUI
{


    /// <summary>
	/// 路径
	/// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public string m_ResPath = null;

    
    /// <summary>
    /// 点击蒙版关闭窗口？
    /// </summary>
    public bool isClickMaskToClose = false;   //点击蒙版关闭窗口？

    /// <summary>
    /// 缓存Canvas组件
    /// </summary>
    private Canvas _canvas;

    /// <summary>
    /// 指示当前窗口的 UILayer 是否变化。 
    /// </summary>
    private bool m_isOrderChanged = false;

    /// <summary>
    /// 提供内部调整窗口显示子层级 
    /// </summary>
    private int m_order = 0;

    /// <summary>
    /// 当前Window显示或隐藏
    /// </summary>
    public bool m_open = false;

    /// <summary>
    /// 窗口打开动画
    /// </summary>
    private List<GeneralUIAnimator> m_openAnimators = null;

    /// <summary>
    /// 窗口关闭动画
    /// </summary>
    private List<GeneralUIAnimator> m_closeAnimators = null;

    /// <summary>
    /// 指示当前窗口是否需要蒙版
    /// </summary>
    public bool needMask = true;



    /// <summary>
    /// 递归UI层级的小部分区域 
    /// </summary>
    private List<BaseUIModule> m_moduleList = null;



    /// <summary>
    /// 当前窗口的默认 UILayer 
    /// </summary>
    public UILayer m_DefaultLayer = UILayer.Dynamic;


    /// <summary>
    /// Stays Invalid until it is set through m_Layer, or until OnStart falls back to
    /// m_DefaultLayer.
    /// </summary>
    private UILayer m_RealLayer = UILayer.Invalid; // 当前窗口的实际 UILayer 
    #region windows core functions

    /// <summary>
    /// 访问内部字段
    /// </summary>
    protected Canvas m_Canvas
    {
        get
        {
            // Looked up on first access and cached; RequireComponent keeps a Canvas on this
            // object.
            if (_canvas == null)
            {
                _canvas = GetComponent<Canvas>();
            }
            return _canvas;
        }
    }

    protected virtual bool IsNeedMask()
    {
        return needMask;
    }

    public int SortingOrder
    {
        get
        {
            // The layer's enum value plus Order. For example, a layer valued 1000 with Order 5
            // gives 1005. OnLayerChanged writes this same value to the Canvas.
            return (int)m_RealLayer + this.Order;
        }
    }


    /// <summary>
    /// Gets or sets the window order which used to adjust the render sequence of windows with same base layer.
    /// </summary>
    /// <value>The order.</value>
    public int Order
    {
        get { return m_order; }
        set
        {
            // Only records the change. The Canvas picks up the new order at the next OnOpenWindow,
            // not here.
            if (m_order != value)
            {
                m_isOrderChanged = true;
                m_order = value;
            }
        }
    }


    /// <summary>
    /// 获取窗口在指定相对顺序时的实际显示顺序。
    /// </summary>
    /// <param name="relativeOrder">相对顺序</param>
    /// <returns></returns>
    public int GetSortingOrderFromRelativeOrder(int relativeOrder)
    {
        // Outside play mode the layer is not applied, so the relative order is returned unchanged.
        if (Application.isPlaying)
            return SortingOrder + relativeOrder;
        else
            return relativeOrder;
    }

    /// <summary>
    /// 获取或设置当前窗口实际使用的 UILayer
    /// </summary>
    public UILayer m_Layer
    {
        get
        {
            return m_RealLayer;
        }
        set
        {
            // Unlike Order, a layer change is pushed to the Canvas immediately.
            if (m_RealLayer != value)
            {
                m_RealLayer = value;
                OnLayerChanged();
            }
        }
    }

    /// <summary>
    /// BaseWindow组件初始回调
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// BaseWindow组件Start回调
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        // Keeps a layer that was assigned before Start and otherwise uses the default. The Canvas
        // is updated in both cases.
        if (m_RealLayer == UILayer.Invalid)
        {
            m_RealLayer = m_DefaultLayer;
        }

        OnLayerChanged();
    }

    #endregion

    /// <summary>
    /// 窗口预打开回调
    /// </summary>
    /// <param name="theParams">窗口打开参数(用来刷新窗口界面显示)</param>
    public virtual void OnWillOpenWindow(params System.Object[] theParams)
    {

    }

    /// <summary>
    /// 窗口打开回调
    /// </summary>
    /// <param name="theParams">窗口打开参数(用来刷新窗口界面显示)</param>
    public virtual void OnOpenWindow(params System.Object[] theParams)
    {
        // Window Open
        m_open = true;
        // 重新设置显示层级
        if (m_isOrderChanged)
        {
            // Clearing the flag first means later opens do not reapply the same order.
            m_isOrderChanged = false;
            OnLayerChanged();
        }
        //窗口中的小部分区域的窗口被打开
        if (m_moduleList != null)
        {
            // Modules are notified after the sorting order has been applied.
            for (int i = 0; i < m_moduleList.Count; i++)
            {
                var m = m_moduleList[i];
                m.OnOpenModule();
            }
        }
    }

    /// <summary>
    ///  锚点窗口即将Show时的回调
    /// </summary>
    public virtual void OnWindowWillAppear()
    {

    }
    /// <summary>
    /// 窗口隐藏回调
    /// </summary>
    public virtual void OnCloseWindow()
    {
        // 窗口被关闭
        m_open = false;

        // The guide system checks this window only at the end of the frame, after this close has
        // run.
        StartCoroutine(DelayCheckRemoveGuide());

        //窗口中的小部分区域的窗口被关闭
        if (m_moduleList != null)
        {
            for (int i = 0; i < m_moduleList.Count; i++)
            {
                var m = m_moduleList[i];
                m.OnCloseModule();
            }
        }
    }

    IEnumerator DelayCheckRemoveGuide()
    {
        //wait for a frame
        yield return new WaitForEndOfFrame();
        TCoreSystem<TaskGuideSys>.Instance.CheckRemoveGuideEffect(this);
    }

    public virtual void OnWindowClosed()
    {
    }

    /// <summary>
    ///  窗口创建回调
    /// </summary>
    public virtual void OnCreateWindow()
    {
        // 递归UI层级的小部分区域
        OnRegisterModules();
        // OnRegisterModules runs first, so the modules a subclass registers there are the ones
        // that receive OnCreateModule.
        if (m_moduleList != null)
        {
            for (int i = 0; i < m_moduleList.Count; i++)
            {
                var m = m_moduleList[i];
                m.OnCreateModule();
            }
        }

        if (IsNeedMask())//是否需要蒙版
        {
            GameObject prefab = GameUtils.InstantiateGameObject("UI/Item/WindowMask.prefab", transform);

      

            RectTransform rt = prefab.GetComponent<RectTransform>();
            // Index 0 makes the mask the first child, so UGUI draws it behind the window's other
            // content.
            rt.SetSiblingIndex(0);
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.one;
            // 点击关闭
            if (isClickMaskToClose)//点击蒙版时关闭窗口（在Inspector面板里可设置）
            {
                // The mask's Button is wired to OnClickClose, so an override of that method also
                // changes what a mask click does.
                var btn = prefab.GetComponent<UnityEngine.UI.Button>();
                btn.onClick.AddListener(OnClickClose);
            }
        }
    }

    /// <summary>
    /// 销毁回调
    /// </summary>
    public virtual void OnDestroyWindow()
    {
    }

    /// <summary>
    ///  复用窗口（可理解为刷新窗口）
    /// </summary>
    /// <param name="theParams"></param>
    public virtual void RefreshWindow(params System.Object[] theParams)
    {
    }



    /// <summary>
    /// 图层更改时的回调
    /// </summary>
    private void OnLayerChanged()
    {
        m_Canvas.overrideSorting = true;
        m_Canvas.sortingOrder = (int)m_RealLayer + this.Order;
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public virtual void OnClickClose()
    {
        //点击关闭按钮 关闭窗口
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this, true, WindowFlag.None);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public virtual void OnClickCloseBtn(Transform btnTr)
    {
        // The button transform is ignored; every close button behaves like OnClickClose.
        OnClickClose();
    }



    #region Util Method

    /// <summary>
    /// Get params with index and convert it to expected type
    /// </summary>
    /// <returns>params converted successfull, conver result or default value(null)</returns>
    /// <param name="param">Parameter list.</param>
    /// <param name="index">Index.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    protected T GetParams<T>(System.Object[] param, int index) where T : class
    {
        // The index must be below the array length. With two params, index 2 fails because 2 < 3.
        // The error is logged and null is returned; no exception is thrown.
        if (param.Length < index + 1)
        {
            Debug.LogError("invalid params, param.len not correct");
            return default(T);
        }

        var p = param[index];
        T r = p as T;
        // A null element and an element of the wrong type both end here, and the log names which
        // one was received.
        if (r == null)
        {
            Debug.LogError("invalid param, expect type:" + typeof(T) + ", get " + (p == null ? "null" : p.GetType().ToString()));
            return default(T);
        }

        return r;
    }

    #endregion

    #region 窗口动画逻辑

    /// <summary>
    /// 当启动窗口打开动画的时候，该类会寻找挂点在窗口下的动画，并且播放所有的动画
    /// </summary>
    public virtual void OnStartOpenWindowAnimation(System.Action completedAction = null)
    {
        Debug.Log("Enter open animation in window:" + m_ResPath);

        // Animators are collected on first use, whether that is an open or a close.
        if (m_openAnimators == null)
            InitAnimators();

        // no animation
        if (m_openAnimators == null || m_openAnimators.Count == 0)
        {
            // With no open animators the callback still runs, synchronously, so the caller's
            // continuation still happens.
            if (completedAction != null)
            {
                completedAction();
            }

            return;
        }

        // Pauses any close animation still in progress so it does not run together with the
        // opening.
        if (m_closeAnimators != null)
        {
            for (int i = 0; i < m_closeAnimators.Count; i++)
            {
                var a = m_closeAnimators[i];
                a.Pause();
            }
        }

        for (int i = 0; i < m_openAnimators.Count; ++i)
        {
            var a = m_openAnimators[i];
            a.Play();
        }

        // Runs right after Play has been called on each animator, without waiting for them to
        // finish.
        if (completedAction != null)
        {
            completedAction();
        }
    }

    private void InitAnimators()
    {
        // Passing true includes inactive children, so animators on hidden objects are collected
        // too. Animators of any other type are ignored.
        GeneralUIAnimator[] uiAnimators = gameObject.transform.GetComponentsInChildren<GeneralUIAnimator>(true);
        foreach (GeneralUIAnimator acurrAnim in uiAnimators)
        {
            if (acurrAnim.type == GeneralUIAnimator.AnimType.Open)
            {
                this.AddOpenAnimator(acurrAnim);
            }
            else if (acurrAnim.type == GeneralUIAnimator.AnimType.Close)
            {
                this.AddCloseAnimator(acurrAnim);
            }
        }
    }

    protected void AddOpenAnimator(GeneralUIAnimator a)
    {
        // The lists are created on the first add, so a window without animators keeps them null.
        if (m_openAnimators == null)
            m_openAnimators = new List<GeneralUIAnimator>(10);
        m_openAnimators.Add(a);
    }

    protected void AddCloseAnimator(GeneralUIAnimator a)
    {
        if (m_closeAnimators == null)
            m_closeAnimators = new List<GeneralUIAnimator>(10);
        m_closeAnimators.Add(a);
    }

    /// <summary>
    /// 当启动窗口关闭动画的时候，该类会寻找挂点在窗口下的动画，并且播放所有的动画
    /// </summary>
    /// <returns>The window close animation.</returns>
    public virtual void OnStartCloseWindowAnimation(System.Action completedAction = null)
    {
        Debug.Log("Enter close animation in window:" + m_ResPath);

        if (m_closeAnimators == null)
            InitAnimators();

        // As with opening, having no close animators means the callback runs at once.
        if (m_closeAnimators == null || m_closeAnimators.Count == 0)
        {
            if (completedAction != null)
            {
                completedAction();
            }

            return;
        }
        if (m_openAnimators != null)
        {
            for (int i = 0; i < m_openAnimators.Count; i++)
            {
                var a = m_openAnimators[i];
                a.Pause();
            }
        }
        //播放动画需要等待动画播放结束才执行回调
        GeneralUIAnimator longestDurationAnimator = null;
        // Picks the longest duration. Ties keep the earlier animator because the comparison is
        // strict: durations 0.3, 0.5, 0.5 select the second.
        for (int i = 0; i < m_closeAnimators.Count; ++i)
        {
            var a = m_closeAnimators[i];
            a.Play();
            if (longestDurationAnimator == null || longestDurationAnimator.duration < a.duration)
            {
                longestDurationAnimator = a;
            }
        }
        //设置最长窗口关闭动画播放后得回调-->真正销毁Window
        if (longestDurationAnimator != null)
        {
            // Only this animator carries the callback, so it fires once, when the longest close
            // animation completes. It replaces any callback already set on that animator.
            longestDurationAnimator.onComplected = completedAction;
        }
    }

    #endregion


    #region window modules

    /// <summary>
    /// Subclasses override this to register modules. OnCreateWindow calls it before the modules
    /// receive OnCreateModule.
    /// </summary>
    virtual public void OnRegisterModules()
    {


    }

    public void RegisterModuleFromHierarchy(string hierarchyPath)
    {
        // A missing path is logged and nothing is registered.
        var t = Find(hierarchyPath);
        if (t == null)
        {
            Debug.LogError("cannot find a module in path:" + hierarchyPath);
            return;
        }

        var module = t.GetComponent<BaseUIModule>();
        AddModule(module);
    }

    /// <summary>
    /// Returns the first registered module assignable to T, in registration order. If there is
    /// none, it logs a message and returns null.
    /// </summary>
    protected T GetModule<T>() where T : BaseUIModule
    {
        if (m_moduleList == null)
            return null;

        for (int i = 0; i < m_moduleList.Count; i++)
        {
            var m = m_moduleList[i];
            if (m is T)
            {
                return m as T;
            }
        }

        Debug.Log("cannot get module with type:" + typeof(T));
        return null;
    }

    protected void AddModule(BaseUIModule module)
    {
        // Modules are kept in registration order, which is also the order in which they receive
        // lifecycle calls.
        if (m_moduleList == null)
            m_moduleList = new List<BaseUIModule>(8);
        m_moduleList.Add(module);
    }


    public void CheckGuide()
    {
        StartCoroutine(DelayCheckGuide());
    }

    IEnumerator DelayCheckGuide()
    {
        // Waits 0.1 seconds before asking the guide system to add guide effects for this window.
        yield return new WaitForSeconds(0.1f);
        TCoreSystem<TaskGuideSys>.Instance.CheckAddGuideEffect(this);
    }

    #endregion
}
