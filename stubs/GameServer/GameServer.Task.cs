// Stand-in for the game server (not the server): the task job. The role's task chains, one per
// ResTaskList series, start at the series' first row; a task's progress is read off the role's
// state (Type 1: role level, Type 2: buildings owned). The task list (22, CSLoginTaskListRsp) is
// pushed at login, after each claim and after a request that moves a task (a build, role exp); a
// claim (501 -> 502) is refused unless that task of that chain is complete, and pays the task's
// rewards (items pushed; role exp levels the role up, pushed).
using System.Collections.Generic;
using SkyWarProto;
using zenrelin;

public partial class GameServer
{
    private const int TaskSystem = 1;
    private const short ResultTaskNotComplete = 1;

    private readonly Dictionary<uint, List<TaskLink>> m_tasks = new Dictionary<uint, List<TaskLink>>();

    private static List<ResTask> TaskRows()
    {
        return TableLoader.Instance.GetTableList<ResTaskList>() as List<ResTask> ?? new List<ResTask>();
    }

    private List<TaskLink> TasksOf(RoleState role)
    {
        List<TaskLink> links;
        if (!m_tasks.TryGetValue(role.Uid, out links))
        {
            links = new List<TaskLink>();
            foreach (ResTask row in TaskRows())
            {
                if (row.PreTasks.Count == 0)
                {
                    TaskLink link = new TaskLink();
                    link.itaskLinkID = row.Series;
                    link.sttaskObj.icfgID = row.ID;
                    links.Add(link);
                }
            }
            m_tasks.Add(role.Uid, links);
        }
        CountTasks(role, links);
        return links;
    }

    /// <summary>Reads each task's progress off the role's state; true when a progress or state moved.</summary>
    private static bool CountTasks(RoleState role, List<TaskLink> links)
    {
        bool changed = false;
        foreach (TaskLink link in links)
        {
            Task task = link.sttaskObj;
            ResTask row = TableLoader.Instance.GetEntry<ResTaskList>(task.icfgID) as ResTask;
            if (row == null || task.ieState == (int)GameTask.GameTaskState.SerieCompleted)
            {
                continue;
            }
            int value = row.Type == 1 ? role.Level : role.Buildings.Count;
            int progress = value < row.count ? value : row.count;
            int state = (int)(value >= row.count ? GameTask.GameTaskState.Completed : GameTask.GameTaskState.Activated);
            changed |= progress != task.iprogressCount || state != task.ieState;
            task.iprogressCount = progress;
            task.ieState = state;
        }
        return changed;
    }

    /// <summary>After a request that changed what the tasks count (buildings, role level): the task list, when a task moved.</summary>
    private void PushTaskProgress(ClientSession session, RoleState role)
    {
        List<TaskLink> links;
        if (m_tasks.TryGetValue(role.Uid, out links) && CountTasks(role, links))
        {
            PushTaskList(session, role);
        }
    }

    private void PushTaskList(ClientSession session, RoleState role)
    {
        CSMsg msg = NewMsg(GameTaskSys.MSG_LOGIN_TASK_LIST_RSP, role.Uid);
        TaskMgr mgr = msg.stBody.stLoginTaskListRsp.sttaskMgr;
        TaskLinkMgr links = new TaskLinkMgr();
        links.asttaskList = TasksOf(role);
        links.itaskListRef = links.asttaskList.Count;
        mgr.aisystemCount.Add(TaskSystem);
        mgr.isystemCountRef = 1;
        mgr.asttaskLinkMgr.Add(links);
        mgr.itaskLinkMgrRef = 1;
        session.Send(msg);
    }

    /// <summary>Role exp a request earned: the role's level and exp pushed, then the tasks if that moved them.</summary>
    private void GiveRoleExp(ClientSession session, RoleState role, int exp)
    {
        PushRoleLevel(session, role, AddRoleExp(role, exp));
        PushTaskProgress(session, role);
    }

    /// <summary>The exp is counted within the level (RoleSys.GetExpOfLevel); the last row's level is the top. True when the level rose.</summary>
    private static bool AddRoleExp(RoleState role, int exp)
    {
        int level = role.Level;
        role.Exp += exp;
        ResLevel row;
        while ((row = TableLoader.Instance.GetEntry<ResLevelList>(role.Level) as ResLevel) != null
            && role.Exp >= row.Experience && TableLoader.Instance.GetEntry<ResLevelList>(role.Level + 1) != null)
        {
            role.Exp -= row.Experience;
            role.Level++;
        }
        return role.Level > level;
    }

    [MsgHandler(GameTaskSys.MSG_TASK_GET_REWARD_REQ)]
    private void OnTaskGetReward(ClientSession session, CSMsg req)
    {
        CSTaskGetRewardReq body = req.stBody.stTaskGetRewardReq;
        CSMsg rsp = NewReply(req);
        CSTaskGetRewardRsp rspBody = rsp.stBody.stTaskGetRewardRsp;
        rspBody.ieTaskLinkType = body.ieTaskLinkType;
        rspBody.itaskLinkID = body.itaskLinkID;
        rspBody.itaskID = body.itaskID;

        RoleState role = session.Role;
        TaskLink link = role == null ? null : TasksOf(role).Find(l => l.itaskLinkID == body.itaskLinkID);
        if (link == null || link.sttaskObj.icfgID != body.itaskID || link.sttaskObj.ieState != (int)GameTask.GameTaskState.Completed)
        {
            rspBody.nResult = ResultTaskNotComplete;
            Log("task " + body.itaskID + " of chain " + body.itaskLinkID + ": not complete, refused");
            session.Send(rsp);
            return;
        }

        ResTask row = TableLoader.Instance.GetEntry<ResTaskList>(body.itaskID) as ResTask;
        List<int> paid = new List<int>();
        foreach (ResTaskReward reward in row.TaskReward)
        {
            if (reward.ID == (int)Goods.ResourceType.RoleExp)
            {
                PushRoleLevel(session, role, AddRoleExp(role, reward.Num));
            }
            else
            {
                AddItem(role, reward.ID, reward.Num);
                paid.Add(reward.ID);
            }
        }
        PushGoods(session, role, paid);
        ResTask next = TaskRows().Find(r => r.Series == row.Series && r.PreTasks.Contains(row.ID));
        if (next == null)
        {
            link.sttaskObj.ieState = (int)GameTask.GameTaskState.SerieCompleted;
        }
        else
        {
            link.sttaskObj.icfgID = next.ID;
        }
        Log("task " + row.ID + " of chain " + link.itaskLinkID + " claimed, coins " + role.Money[0] + ", level " + role.Level + ", next " + (next == null ? 0 : next.ID));
        session.Send(rsp);
        PushTaskList(session, role);
    }
}
