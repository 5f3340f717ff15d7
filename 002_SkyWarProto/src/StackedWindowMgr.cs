/*
 * Keeps windows that implement IStackableWindow in stacks chosen by GetStackKey, so only the
 * newest window for each key is shown. Opening one hides the window on top of its stack and pushes
 * the new window. Closing the top window pops it and shows the one below. Every stack is dropped
 * when a scene change starts. ClearWinStack empties one key's stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StackedWindowMgr : UISysPluginBase {
    private Dictionary<string, Stack<BaseWindow>> m_winStackDict = new Dictionary<string, Stack<BaseWindow>>();

    public StackedWindowMgr()
    {
        TCoreSystem<SceneMgr>.Instance.onSceneWillTransition += OnSceneWillChange;
    }

    private void OnSceneWillChange(string fromScene, string toScene)
    {
        // Only the bookkeeping is cleared. The windows keep their current shown or hidden state.
        m_winStackDict.Clear();
    }
    
    public override void OnWindowOpened(BaseWindow win, UILayer layer, params object[] theParams)
    {
        IStackableWindow iswin = win as IStackableWindow;
        if (iswin == null)
        {
            return;
        }
        
        string stackKey = iswin.GetStackKey();
        Stack<BaseWindow> winStack = GetWinStack(stackKey);
        // For windows A, B, C opened with the same key: B's opening hides A, and C's opening hides
        // B.
        if (winStack.Count > 0)
        {
            BaseWindow lastWin = winStack.Peek();
            TCoreSystem<UISys>.Instance.HideWindow(lastWin);
        }
        winStack.Push(win);
    }

    public override void OnWindowClosed(BaseWindow win)
    {
        IStackableWindow iswin = win as IStackableWindow;
        if (iswin == null)
        {
            return;
        }
        
        string stackKey = iswin.GetStackKey();
        Stack<BaseWindow> winStack = GetWinStack(stackKey);
        Debug.Log("stack key:" + stackKey + ", count:" + winStack.Count);
        // Only closing the top window pops. Closing C shows B again. Closing a window that is not
        // on top leaves the stack unchanged and shows nothing.
        if (winStack != null && winStack.Count > 0 && winStack.Peek() == win)
        {
            Debug.Log("stack pop");
            winStack.Pop();
            Debug.Log("stack left count:" + winStack.Count);
            if (winStack.Count > 0)
            {
                BaseWindow lastWin = winStack.Peek();
                Debug.Log("shoiwWin:" + lastWin.m_ResPath);
                TCoreSystem<UISys>.Instance.ShowWindow(lastWin);
            }
        }
    }

    private Stack<BaseWindow> GetWinStack(string key)
    {
        Stack<BaseWindow> stack = null;
        // An unknown key gets a new empty stack, which is stored, so GetWinStack never returns
        // null.
        if (!m_winStackDict.TryGetValue(key, out stack))
        {
            stack = new Stack<BaseWindow>();
            m_winStackDict.Add(key, stack);
        }

        return stack;
    }

    public void ClearWinStack(BaseWindow win)
    {
        IStackableWindow iswin = win as IStackableWindow;
        if (iswin == null)
        {
            return;
        }
        
        string stackKey = iswin.GetStackKey();
        Stack<BaseWindow> winStack = GetWinStack(stackKey);
        // Windows in the stack are neither shown nor hidden here. Only the records are dropped.
        if (winStack.Count > 0)
        {
            winStack.Clear();
        }
    }
}
