/*
 * Holds the tab cells keyed by the integers in ConfigTabs, and tracks the current tab. Selecting a
 * tab notifies every cell in the key map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabController : BaseUI
{
    [Serializable]
    public class TabData
    {
        public int key;
        public TabCell cell;
    }
    public TabCell CurrentTab;
    public List<TabData> ConfigTabs = new List<TabData>();
    Dictionary<int, TabCell> tabs = new Dictionary<int, TabCell>();


    void Awake()
    {
    }

    void Update()
    {
    }

    public void SelectTab(TabCell chosen)
    {
        CurrentTab = chosen;
        foreach (var kv in tabs)
        {
            kv.Value.SelectTab(chosen);
        }
    }
    public void SelectTab(int index)
    {
        // The key map is built from ConfigTabs on the first selection by key. Until then,
        // SelectTab(TabCell) updates CurrentTab only.
        if(tabs.Count <=0)
        {
            for (int i = 0; i < ConfigTabs.Count; ++i)
            {
                tabs.Add(ConfigTabs[i].key, ConfigTabs[i].cell);
            }
        }
        // index is a key, not a list position. An unknown key throws KeyNotFoundException, and a
        // duplicate key throws while the map is being built.
        CurrentTab = tabs[index];
        foreach (var kv in tabs)
        {
            kv.Value.SelectTab(CurrentTab);
        }
    }

}
