/*
 * One row in the tracked-troop list, showing the leader's icon through a loader the owner supplies
 * and moving the world camera to the troop's current position. The loader must be set before
 * Render, or no icon is loaded.
 */
using UnityEngine;

public class TrackTroopItem : MonoBehaviour {

    IWorldPositionProvider positionProvider;
    System.Action<Transform , int> loadHeroIconHanlder;

    public void Render(TrackTroop data)
    {
        positionProvider = data;

        // When the troop has no leader, the icon id falls back to constant 11101.
        Hero hero = TCoreSystem<TroopSys>.Instance.GetTroop(data.TroopId).GetLeader();
        if (hero != null && loadHeroIconHanlder != null)
        {
            loadHeroIconHanlder(transform.Find("icon"), hero.m_id);
        }
        else if (loadHeroIconHanlder != null)
        {
            loadHeroIconHanlder(transform.Find("icon"), ConstantData.GetValue(11101));
        }
    }

    public void MoveTotargetPos()
    {
        TCoreSystem<WorldSys>.Instance.CameraMoveTo(positionProvider.GetCurrentWorldPosition());
    }

    public void SetLoadHeroIconHandler(System.Action<Transform , int> handler)
    {
        loadHeroIconHanlder = handler;
    }

}
