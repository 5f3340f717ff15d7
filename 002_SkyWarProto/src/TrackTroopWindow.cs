/*
 * Lists the tracked troops, using pooled rows that are made once at creation from a template child
 * and placed under the panel. While the window is open it listens for UpdateTrackTroopState and
 * rebuilds every row from TroopSys on each event. The listener is added on open and removed on
 * close.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackTroopWindow : BaseWindow
{
    TrackTroopItem m_trackTroopItem;
    ReusePool<TrackTroopItem> m_trackTroopItemReusePool;
    public TrackTroopWindow()
    {

    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        m_trackTroopItem = GetComponentFromChild<TrackTroopItem>("prefab/trackTroopItem");
        m_trackTroopItemReusePool = new ReusePool<TrackTroopItem>(m_trackTroopItem, Find("panel") , transform);
        // Four rows are made up front; the pool supplies more through Reuse when more troops are
        // tracked.
        m_trackTroopItemReusePool.PreWarm(4);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        TCoreSystem<EventSys>.Instance.AddListener<UpdateTrackTroopState>(OnUpdateTrackTroopState);
        UpdateTrackTroopData(); 
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<UpdateTrackTroopState>(OnUpdateTrackTroopState);
    }

    void UpdateTrackTroopData()
    {
        // All rows go back to the pool first, so the rows shown always match the current data,
        // even when the list shrinks.
        m_trackTroopItemReusePool.RecycleAllUsingObjects();
        List<TrackTroop> allTrackTroopInfo = TCoreSystem<TroopSys>.Instance.GetTrackTroopData();
        for (int i = 0 ; i < allTrackTroopInfo.Count ; i ++)
        {
            TrackTroopItem trackTroopItem = m_trackTroopItemReusePool.Reuse();
            // The handler is set before Render because Render uses it to load the icon.
            trackTroopItem.SetLoadHeroIconHandler((Transform trans, int heroid) => { LoadHeroIcon(trans, heroid); });
            trackTroopItem.Render(allTrackTroopInfo[i]);
        }
    }

    void OnUpdateTrackTroopState(UpdateTrackTroopState evt)
    {
        UpdateTrackTroopData();
    }
}
