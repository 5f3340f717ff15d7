/*
 * Points the player at a building for a task. The first jump parameter is a building config id,
 * and the highest-level existing building with that id gets the guide effect.
 */
using UnityEngine;

public class BuildingJumpWorker : BaseJumpWorker
{
    public BuildingJumpWorker()
    {
    }

    public override void DoJump(GameTask task)
    {
        base.DoJump(task);
        if (task.Data.JumpParam == null ||  task.Data.JumpParam.Count <= 0)
        {
            return;
        } 
        var list = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(task.Data.JumpParam[0]);
        if (list == null || list.Count == 0)
        {
            Debug.LogError("cannot find building with cfgId:" + task.Data.JumpParam[0]);
            return;
        }
        Building BestCandidate = null;
        for (int i = 0; i < list.Count; ++i)
        {
            var building = list[i];
            // Strict less-than keeps the first building among equal levels; e.g. levels 2, 5, 5
            // pick the first level-5 building.
            if (BestCandidate == null || BestCandidate.Info.Level < building.Info.Level)
            {
                BestCandidate = building;
            }
        }
        BestCandidate.ShowGuideEffect();
    }

    public override void Reset()
    {
        base.Reset();
    }
}
