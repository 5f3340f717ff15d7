/*
 * Closes open windows when a scene change starts. Opened windows are recorded by m_ResPath and
 * dropped when they close. On SceneMgr's onSceneWillTransition, which the constructor subscribes
 * to, each recorded window is asked whether it should close. Windows that implement
 * INeedCloseWhenSceneTransition decide with the from and to scene names, and all others are
 * closed. Windows to close are first gathered into a reused list and closed only after the
 * dictionary enumeration ends.
 */
using System.Collections.Generic;
using UnityEngine;
using EZFun;

public class SceneWindowControlMgr : UISysPluginBase {
    /// <summary>
    /// Keyed by resource path, so only the first open window with a given path is recorded. Closing
    /// any window with that path removes the entry.
    /// </summary>
    Dictionary<string, BaseWindow> m_openedWindowDict = new Dictionary<string, BaseWindow>();

    private List<BaseWindow> m_tempCollectList = new List<BaseWindow>();

    public SceneWindowControlMgr()
    {
        TCoreSystem<SceneMgr>.Instance.onSceneWillTransition += OnSceneTransition;
    }

    public override void OnWindowOpened(BaseWindow win, UILayer layer, params object[] theParams)
    {
        base.OnWindowOpened(win, layer, theParams);
        if (!m_openedWindowDict.ContainsKey(win.m_ResPath))
        {
            m_openedWindowDict.Add(win.m_ResPath, win);
        }
    }

    public override void OnWindowClosed(BaseWindow win)
    {
        base.OnWindowClosed(win);
        if (m_openedWindowDict.ContainsKey(win.m_ResPath))
        {
            m_openedWindowDict.Remove(win.m_ResPath);
        }
    }

    private void OnSceneTransition(string fromScene, string toScene)
    {
        CloseUnusedWindows(fromScene, toScene);
    }
    
    private void CloseUnusedWindows(string fromScene, string toScene)
    {
        if (m_openedWindowDict != null && m_openedWindowDict.Count > 0)
        {
            // Closing inside this loop would change the dictionary if OnWindowClosed runs during
            // CloseWindow, and a Dictionary enumerator throws once its dictionary changes.
            using (var enumerator = m_openedWindowDict.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    BaseWindow win = item.Value;
                    INeedCloseWhenSceneTransition iface = win as INeedCloseWhenSceneTransition;
                    bool shouldClose = true;
                    if (iface == null) {
                        //默认是要关闭的
                        shouldClose = true;
                    } else {
                        shouldClose = iface.IsNeedCloseWhenSceneTransition(fromScene, toScene);
                    }

                    if (shouldClose) {
                        m_tempCollectList.Add(win);
                    }
                }
            }
        }

        if (m_tempCollectList.Count > 0)
        {
            for (int i = 0; i < m_tempCollectList.Count; i++)
            {
                BaseWindow win = m_tempCollectList[i];
                TCoreSystem<UISys>.Instance.CloseWindow(win, WindowFlag.None);
            }
            // Emptied after use because the same list instance is shared by every transition.
            m_tempCollectList.Clear();
        }
    }
}
