/*
 * Registers the driven data managers for Troop (id 7) and TrackTroop (id 20), the ids TroopSys
 * passes to GetMgr to fetch them.
 */
using zenrelin;
using SkyWarProto;
using UnityEngine;


[RegisterDrivenDataMgr(7)]
public class TroopDataMgr : DrivenDataMgr<Troop>
{
    public override void Clear()
    {
        base.Clear();

        Debug.Log("troop all clear");
        // Every troop still held in m_list after the base clear is disposed before the list is
        // emptied.
        for(int i = 0; i < this.m_list.Count; ++i)
        {
            var troop = this.m_list[i];
            troop.Dispose();
        }
        this.m_list.Clear();
    }
}

[RegisterDrivenDataMgr(20)]
public class TrackTroopDataMgr : DrivenDataMgr<TrackTroop>
{

}
