/// 调整一个Renderer或者Canvas层级，实际上是层级与窗口进行绑定，这样窗口管理客户端自动调层
/// 说明：
/// 在Canvas上挂载此脚本，可调整Canvas的层级
/// 在带有Renderer和子节点挂载此脚本，可调整Renderer以及子节点下的所有Renderer的层级，慎用！！！

using UnityEngine;

/// <summary>
/// Binds a renderer or canvas sorting order to the enclosing BaseWindow, so the window's order
/// decides the final value.
/// </summary>
public class UISortingOrderAdjuster : MonoBehaviour
{
    public enum AdjustTarget
    {
        ParticleSystem = 0,
        Canvas = 1,
        Renderer = 2
    }
    /// <summary>
    /// ParticleSystem and Renderer are treated alike. Canvas needs a Canvas component on this same
    /// object.
    /// </summary>
    public AdjustTarget target;
    /// <summary>
    /// Relative order, turned into an absolute sorting order by the parent window.
    /// </summary>
    public int order;
    bool m_hasInitialized;

    /// <summary>
    /// OnEnable runs before Start, so the first adjustment is left to Start. Later re-enables
    /// reapply the current window order.
    /// </summary>
    void OnEnable()
    {
        if (m_hasInitialized)
            Adjust();
    }

    void Start()
    {
        if (!m_hasInitialized)
        {
            m_hasInitialized = true;
            Adjust();
        }
    }

    [ContextMenu("现在刷新")]
    public void Adjust()
    {
        var win = gameObject.GetComponentInParent<BaseWindow>();
        if (win != null)
        {
            var sortingOrder = win.GetSortingOrderFromRelativeOrder(order);
            _Adjust(sortingOrder);
        }
        else
        {
            Debug.LogError("cannot find a BaseWindow component in parent");
        }
    }

    void _Adjust(int sortingOrder)
    {
        switch (target)
        {
            case AdjustTarget.ParticleSystem:
            case AdjustTarget.Renderer:
                SetRenderSortingOrder(sortingOrder);
                break;
            case AdjustTarget.Canvas:
                GetComponent<Canvas>().sortingOrder = sortingOrder;
                break;
        }
    }

    void SetRenderSortingOrder(int sortingOrder)
    {
        // Includes this object's own renderer and active child renderers, particle renderers among
        // them. Inactive children are skipped.
        var renderers = GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            r.sortingOrder = sortingOrder;
        }
    }
}
