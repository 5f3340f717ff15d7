/*
 * Runs a callback on the first and last open windows that implement IExecuteLastWindowFunc.
 * WindowOpenFunc runs when such a window opens while none is tracked as open. WindowCloseFunc runs
 * when a closing window finds the close list holding exactly one entry. Entries join both lists on
 * the will-open hook and leave them on the closed hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class LastWindowHandleMgr : UISysPluginBase {
    List<IExecuteLastWindowFunc> m_openWindowFuncs = new List<IExecuteLastWindowFunc>();
    List<IExecuteLastWindowFunc> m_closeWindowFuncs = new List<IExecuteLastWindowFunc>();
    public LastWindowHandleMgr()
    {
        
    }
    public override void OnWillOpenWindow(BaseWindow win, UILayer layer, params object[] theParams)
    {
        base.OnWillOpenWindow(win, layer, theParams);
        IExecuteLastWindowFunc func = win as IExecuteLastWindowFunc;
        if (func != null)
        {
            if (!m_openWindowFuncs.Contains(func))
            {
                // Only a window that opens into an empty list runs WindowOpenFunc. If A opens and
                // then B, only A runs it.
                if (m_openWindowFuncs.Count == 0)
                {
                    func.WindowOpenFunc();
                    m_openWindowFuncs.Add(func);
                }
                else
                {
                    m_openWindowFuncs.Add(func);
                }
            }

            if (!m_closeWindowFuncs.Contains(func))
            {
                m_closeWindowFuncs.Add(func);
            }
        }
    }

    public override void OnWindowClosed(BaseWindow win)
    {
        base.OnWindowClosed(win);
        
        IExecuteLastWindowFunc func = win as IExecuteLastWindowFunc;
        if (func != null)
        {
            m_openWindowFuncs.Remove(func);
            // The count is checked before removal. If A and B are open and B closes, the count is
            // 2, so B is just dropped. When A closes next, the count is 1, so A runs
            // WindowCloseFunc.
            if (m_closeWindowFuncs.Count > 1)
            {
                m_closeWindowFuncs.Remove(func);
            }
            else if (m_closeWindowFuncs.Count == 1)
            {
                func.WindowCloseFunc();
                m_closeWindowFuncs.Remove(func);
            }
        }
    }
}
