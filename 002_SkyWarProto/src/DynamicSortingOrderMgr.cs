/*
 * Gives each window a sorting order as it opens, keeping one list of records per UI layer. The
 * first window in a layer gets 0. Each later window gets the order of the record at index Count-1
 * in that layer's stack, plus 100. The will-close hook removes the window's record, so later
 * windows build on whatever record is then at that index. Each layer's stack is created on first
 * use.
 */
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EZFun;

public class DynamicSortingOrderMgr : UISysPluginBase {
    /// <summary>
    /// 两个窗口之间的排序值间距
    /// </summary>
    const int ORDERS_PER_WINDOW = 100;
    /// <summary>
    /// Null until GetWindowStack first runs; it fills this map one layer at a time.
    /// </summary>
    Dictionary<UILayer, ListStack<WindowData>> m_layer2StatckMap;

    public DynamicSortingOrderMgr()
    {
    }

    public override void OnWillOpenWindow(BaseWindow win, UILayer layer, params object[] theParams) {
        ListStack<WindowData> stack = GetWindowStack(layer);   
        // The order is worked out before the push, so it builds on the records of windows opened
        // earlier.
        int order = GenerateOrder(stack);
        win.Order = order;
        WindowData data = new WindowData() {SortingOrder = order, Window = win};
        stack.Push(data);
    }

    public override void OnWillCloseWindow(BaseWindow win) {
        ListStack<WindowData> stack = GetWindowStack(win.m_Layer);
        // Records are matched by window reference. A window with no record is skipped, and nothing
        // is removed.
        WindowData data = stack.Find(d => d.Window == win);
        if (data != null)
        {
            stack.Remove(data);
        }
    }

    private void PrintStack(ListStack<WindowData> data, string desText="stack:")
    {
        StringBuilder sb = new StringBuilder(desText);
        // Each record's window and its current Order go into one Debug.Log entry, separated by
        // commas and line breaks.
        foreach (WindowData windowData in data)
        {
            sb.Append(windowData.Window.ToString() + ">order:" + windowData.Window.Order);
            sb.Append(",\n");
        }
        Debug.Log(sb.ToString());
    }

    private int GenerateOrder(ListStack<WindowData> stack)
    {
        // An empty layer starts at 0. Otherwise, if the record at index Count-1 holds 200, the new
        // window gets 300, which leaves 99 free values for canvases inside a window.
        if (stack == null || stack.Count == 0)
        {
            return 0;
        }
        
        return stack[stack.Count - 1].SortingOrder + ORDERS_PER_WINDOW;
    }
    
    /// <summary>
    /// 获取指定层级的窗口栈
    /// </summary>
    private ListStack<WindowData> GetWindowStack(UILayer layer)
    {
        if (m_layer2StatckMap == null)
        {
            m_layer2StatckMap = new Dictionary<UILayer, ListStack<WindowData>>();
        }

        ListStack<WindowData> stack = null;
        if (!m_layer2StatckMap.TryGetValue(layer, out stack))
        {
            stack = new ListStack<WindowData>();
            m_layer2StatckMap.Add(layer, stack);
        }
        return stack;
    }
}

/// <summary>
/// SortingOrder is a copy of the int given at open time, so it stays the same if the window's Order
/// changes later.
/// </summary>
class WindowData {
    public int SortingOrder { get; set; }
    public BaseWindow Window { get; set; }
}
