using System;
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;
using zenrelin;

/// <summary>
/// Keeps the task series the server pushes (CSLoginTaskListRsp) in GameTaskDataMgr, jumps to a
/// task's target and claims the reward of a completed task (CSTaskGetRewardReq).
/// </summary>
[RegisterSystem(typeof(GameTaskSys))]
public class GameTaskSys : TCoreSystem<GameTaskSys>, IInitializeable
{
    /// <summary>
    /// Push of the whole task list, at login and whenever it changes.
    /// </summary>
    public const ushort MSG_LOGIN_TASK_LIST_RSP = 22;
    /// <summary>
    /// CSTaskGetRewardReq; the reply CSTaskGetRewardRsp is the id + 1.
    /// </summary>
    public const ushort MSG_TASK_GET_REWARD_REQ = 501;

    GameTaskDataMgr m_dataMgr;

    GameTaskDataMgr DataMgr
    {
        get
        {
            if (m_dataMgr == null)
            {
                m_dataMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<GameTaskDataMgr>((int)GameTaskType.NotView);
            }
            return m_dataMgr;
        }
    }

    public void Initialize()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(MSG_LOGIN_TASK_LIST_RSP, OnTaskListResponse, NetConnectionType.GameServer);
    }

    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(MSG_LOGIN_TASK_LIST_RSP, OnTaskListResponse, NetConnectionType.GameServer);
    }

    void OnTaskListResponse(CSMsgResult result, CSMsg msg)
    {
        InitWithData(msg.stBody.stLoginTaskListRsp.sttaskMgr);
    }

    /// <summary>
    /// Adds the series not yet known and updates the others; a task whose row is missing from
    /// ResTaskList is skipped.
    /// </summary>
    public void InitWithData(TaskMgr taskMgr)
    {
        for (int i = 0; i < taskMgr.asttaskLinkMgr.Count; ++i)
        {
            int linkType = i < taskMgr.aisystemCount.Count ? taskMgr.aisystemCount[i] : i;
            List<TaskLink> links = taskMgr.asttaskLinkMgr[i].asttaskList;
            for (int n = 0; n < links.Count; ++n)
            {
                Task data = links[n].sttaskObj;
                ResTask res = TCoreSystem<TableLoader>.Instance.GetEntry<ResTaskList>(data.icfgID) as ResTask;
                if (res == null)
                {
                    Debug.LogError("cannot find task with cfgId:" + data.icfgID);
                    continue;
                }

                int id = links[n].itaskLinkID;
                bool exist = DataMgr.IsExist(id);
                GameTaskSeries series = exist ? DataMgr.Get(id) : DataMgr.Create(id);
                series.LinkType = linkType;
                series.CurrentTask = new GameTask(res, series, (GameTask.GameTaskState)data.ieState, data.iprogressCount);
                if (exist)
                {
                    DataMgr.Update(series);
                }
                else
                {
                    DataMgr.Add(series);
                }
                PublishTaskUpdated(series.CurrentTask);
            }
        }
    }

    void PublishTaskUpdated(GameTask task)
    {
        TaskUpdatedEvent evt = GameEvents.Get<TaskUpdatedEvent>();
        evt.TheTask = task;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Series with a current task; an archived series only when its last task says
    /// DisplayWhenFinish.
    /// </summary>
    public List<GameTaskSeries> GetActiveTaskSeriesList()
    {
        List<GameTaskSeries> list = new List<GameTaskSeries>();
        List<GameTaskSeries> all = DataMgr.GetList(false);
        for (int i = 0; i < all.Count; ++i)
        {
            GameTask task = all[i].CurrentTask;
            if (task != null && (task.State != GameTask.GameTaskState.SerieCompleted || task.Data.DisplayWhenFinish))
            {
                list.Add(all[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// The unfinished series whose current task has the highest SuggestValue, or null.
    /// </summary>
    public GameTaskSeries GetSuggestTaskSeries()
    {
        GameTaskSeries best = null;
        List<GameTaskSeries> all = DataMgr.GetList(false);
        for (int i = 0; i < all.Count; ++i)
        {
            GameTask task = all[i].CurrentTask;
            if (task == null || task.State == GameTask.GameTaskState.SerieCompleted)
            {
                continue;
            }
            if (best == null || best.CurrentTask.Data.SuggestValue < task.Data.SuggestValue)
            {
                best = all[i];
            }
        }
        return best;
    }

    public bool HasCompletedTask()
    {
        List<GameTaskSeries> all = DataMgr.GetList(false);
        for (int i = 0; i < all.Count; ++i)
        {
            if (all[i].CurrentTask != null && all[i].CurrentTask.State == GameTask.GameTaskState.Completed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Points the player at the task's target (JumpID) and starts its window guide (GuideID).
    /// </summary>
    public void JumpToTask(GameTask task)
    {
        TCoreSystem<TaskGuideSys>.Instance.JumpTaskForGuide(task);
        if (task.Data.GuideID > 0)
        {
            TCoreSystem<TaskGuideSys>.Instance.InitCustomizedGuide(task);
        }
    }

    /// <summary>
    /// Only a completed task can be claimed. On success the series moves on to its next task
    /// (the row of the same Series that lists this one in PreTasks), or is archived when there is
    /// none; the callback gets the task's rewards.
    /// </summary>
    public void RequestGetTaskReward(GameTask task, Action<bool, string, List<Goods>> cb)
    {
        if (task.State != GameTask.GameTaskState.Completed)
        {
            Debug.LogError("task not completed:" + task.Data.ID);
            if (cb != null)
            {
                cb(false, "task not completed", null);
            }
            return;
        }

        CSMsg msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(MSG_TASK_GET_REWARD_REQ);
        CSTaskGetRewardReq req = msg.stBody.stTaskGetRewardReq;
        req.ieTaskLinkType = task.Owner.LinkType;
        req.itaskLinkID = task.Owner.Id;
        req.itaskID = task.Data.ID;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, delegate(CSMsgResult result, CSMsg rsp)
        {
            if (result != CSMsgResult.SUCCESS || rsp.stBody.stTaskGetRewardRsp.nResult != 0)
            {
                Debug.LogError("get task reward failed:" + task.Data.ID);
                if (cb != null)
                {
                    cb(false, "error", null);
                }
                return;
            }

            List<Goods> goodsList = new List<Goods>();
            for (int i = 0; i < task.Data.TaskReward.Count; ++i)
            {
                goodsList.Add(new Goods(task.Data.TaskReward[i].ID, task.Data.TaskReward[i].Num));
            }

            GameTaskSeries series = task.Owner;
            ResTask next = FindNextTask(task.Data);
            if (next != null)
            {
                series.CurrentTask = new GameTask(next, series, GameTask.GameTaskState.Activated, 0);
            }
            else
            {
                task.State = GameTask.GameTaskState.SerieCompleted;
            }
            Debug.Log("task reward got:" + task.Data.ID + " next:" + (next == null ? 0 : next.ID));

            if (cb != null)
            {
                cb(true, null, goodsList);
            }
            DataMgr.Update(series);
            PublishTaskUpdated(series.CurrentTask);
        }, this);
    }

    ResTask FindNextTask(ResTask current)
    {
        List<ResTask> rows = TCoreSystem<TableLoader>.Instance.GetTableList<ResTaskList>() as List<ResTask>;
        if (rows == null)
        {
            return null;
        }
        for (int i = 0; i < rows.Count; ++i)
        {
            if (rows[i].Series == current.Series && rows[i].PreTasks.Contains(current.ID))
            {
                return rows[i];
            }
        }
        return null;
    }
}
