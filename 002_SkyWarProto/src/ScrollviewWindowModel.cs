/*
 * Window that wires the scroller found under panel/Scroller to its ScrollviewCtlModel on creation
 * and reloads it each time the window opens.
 */
using EnhancedUI.EnhancedScroller;

public class ScrollviewWindowModel : BaseWindow
{
    private EnhancedScroller m_scroller;

    /// <summary>
    /// Relies on OnCreateWindow having set m_scroller; LoadData with no argument passes null data,
    /// so the scroller shows zero cells.
    /// </summary>
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        // 获取Scroller的Delegate
        ScrollviewCtlModel scrollviewCtl = m_scroller.Delegate as ScrollviewCtlModel;

        // 加载数据
        scrollviewCtl.LoadData();
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        CreateScrollView();
    }

    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();

        DestroyScrollView();
    }

    /// <summary>
    /// 创建ScrollView
    /// </summary>
    private void CreateScrollView()
    {
        var tsf = Find("panel/Scroller");;
        m_scroller = tsf.GetComponent<EnhancedScroller>();
        m_scroller.Delegate = tsf.GetComponent<ScrollviewCtlModel>();
    }

    private void DestroyScrollView()
    {
        m_scroller = null;
    }
}
