/*
 * Provides PVE level data from the level table and sends level requests to the game server.
 * GetLatestLevel and GetCurrentLevels start from the stored progress ID and read the table through
 * the table loader. A challenge reply's battle log is decompressed, handed to a FightDisplayMgr
 * and played in the arena scene, and the caller's callback runs only when that playback finishes.
 * The patrol requests update the troop and fire troop events before they report back.
 */
using SkyWarProto;
using zenrelin;
using System;
using System.Collections.Generic;

[RegisterSystem(typeof(PveLevelSys))]
/// <summary>
/// PVE关卡系统
/// </summary>
public class PveLevelSys : TCoreSystem<PveLevelSys>,IInitializeable
{
    /// <summary>
    /// 关卡进度，即上次最后一次通关的关卡，如果没有通过任何一个关卡，则值为0
    /// 此值由服务器传递，客户端使用
    /// </summary>
    private int m_progressLevelId;

    /// <summary>
    /// Handler for reply 352: it replays the battle log in the arena scene and loads MainLand once
    /// playback finishes. UnInitialize removes it from the game-server connection.
    /// </summary>
    private void OnLevelChangeRsp(CSMsgResult result,SkyWarProto.CSMsg msg)
    {
        var rsp = msg.stBody.stDungeonsChallengeRsp;
        Action onFinish = () =>{
            // Any ibSuccess above zero counts as a victory.
            LevelResult levelResult = (LevelResult)(rsp.ibSuccess > 0 ? LevelResult.Victory : LevelResult.Failure);
            var goodInfoList = rsp.stRewardGoods.astObjGoodList;
            var rewardGoodsList = new List<Goods>();
            for (int i = 0; i < goodInfoList.Count;i++ )
            {
                var goodInfo = goodInfoList[i];
                var goods = goodInfo.GetGoods();
                rewardGoodsList.Add(goods);
            }
            TCoreSystem<SceneMgr>.Instance.LoadSceneAsync("MainLand", "loading_ui_window");
        };

        SkyWarProto.BattleLogSnapshoot battleLog = new SkyWarProto.BattleLogSnapshoot();
        // If the battle log fails to decompress, no scene is loaded and onFinish never runs.
        if (battleLog.DecompressBattleLog(rsp.acdata))
        {
            FightDisplayMgr display = new FightDisplayMgr(battleLog, onFinish);
            var state = FightingState.Instance;
            state.SetFightDisplayMgr(display);
            TCoreSystem<SceneMgr>.Instance.LoadSceneAsync("Arena01", "loading_ui_window");
        }
    }

    /// <summary>
    /// Per-chapter level lists, created on the first GetLevelsInChapter call and filled one chapter
    /// at a time.
    /// </summary>
    private Dictionary<int, List<ResHeroPveLevel>> m_chapterLevelsDict;

    public void Initialize()
    {
    }

    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(352u, OnLevelChangeRsp, NetConnectionType.GameServer);
    }

    /// <summary>
    /// 设置用户的关卡进度
    /// </summary>
    /// <param name="levelId"></param>
    public void SetProgress(int levelId)
    {
        m_progressLevelId = levelId;
    }

    /// <summary>
    /// 获取当前进度的关卡
    /// </summary>
    /// <returns></returns>
    public ResHeroPveLevel GetLatestLevel()
    {
        // With no progress (0 or negative), the first level in the table becomes the stored
        // progress, so later calls use its ID.
        if(m_progressLevelId <=0 )
        {
            m_progressLevelId = GetFirstLevel().ID;
        }
        UnityEngine.Debug.Log("progressLevelId:" + m_progressLevelId);
        return _GetLevel(m_progressLevelId);
    }

    /// <summary>
    /// 获取指定的关卡信息
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public ResHeroPveLevel GetLevel(int levelId)
    {
        return _GetLevel(levelId);
    }

    private ResHeroPveLevel _GetLevel(int levelId)
    {
        // When no level has this ID, or the entry is not a ResHeroPveLevel, this logs an error and
        // returns null.
        ResHeroPveLevel level = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroPveLevelList>(levelId) as ResHeroPveLevel;
        if (level == null)
        {
            UnityEngine.Debug.LogError("cannot find level with id:" + levelId);
        }
        return level;
    }

    /// <summary>
    /// 获取章节包含的关卡列表
    /// </summary>
    /// <param name="chapterId"></param>
    /// <returns></returns>
    public List<ResHeroPveLevel> GetLevelsInChapter(int chapterId)
    {
        if (m_chapterLevelsDict == null)
        {
            m_chapterLevelsDict = new Dictionary<int, List<ResHeroPveLevel>>();
        }
        List<ResHeroPveLevel> result = null;
        // A cached list is returned as the same instance, so changes a caller makes to it show up
        // in later calls.
        m_chapterLevelsDict.TryGetValue(chapterId, out result);
        if (result != null)
        {
            return result;
        }
        result = new List<ResHeroPveLevel>();
        var levelList = GetAllLevels();
        for (int i = 0; i < levelList.Count; i++)
        {
            ResHeroPveLevel level = levelList[i];
            if (level.Chapter == chapterId)
            {
                result.Add(level);
            }
        }
        // A chapter with no levels caches an empty list, and the next call returns it without
        // scanning again.
        m_chapterLevelsDict.Add(chapterId, result);
        return result;
    }

    /// <summary>
    /// 获取全部关卡信息
    /// </summary>
    /// <returns></returns>
    public List<ResHeroPveLevel> GetAllLevels()
    {
        System.Object o = TCoreSystem<TableLoader>.Instance.GetTableList<ResHeroPveLevelList>();
        // Null if the table list is missing or is not a List<ResHeroPveLevel>.
        return o as List<ResHeroPveLevel>;
    }

    /// <summary>
    /// 获取当前可挑战关卡的关卡信息
    /// </summary>
    /// <returns></returns>
    public List<ResHeroPveLevel> GetCurrentLevels(int unlockedLevelsCount)
    {
        var lastSuccessLevelId = GetLatestLevel().ID;
        // The cutoff is an ID, not a count: progress ID 1005 with unlockedLevelsCount 2 allows IDs
        // up to 1007.
        var idx = lastSuccessLevelId + unlockedLevelsCount;
        var allLevel = GetAllLevels();
        var levels = new System.Collections.Generic.List<ResHeroPveLevel>();
        for (int i = 0; i < allLevel.Count; i++)
        {
            var level = allLevel[i];
            // The loop stops at the first ID above the cutoff, so the result depends on the table
            // being in ascending ID order; every level before that point is included.
            if (level.ID > idx)
            {
                break;
            }
            levels.Add(level);
        }
        return levels;
    }

    private ResHeroPveLevel GetFirstLevel()
    {
        // Throws if the level table is empty.
        return GetAllLevels()[0];
    }

    /// <summary>
    /// 是否已经有关卡领取，有需要显示提示
    /// </summary>
    /// <returns></returns>
    public bool HasTip()
    {
        var completedCount = TCoreSystem<TroopSys>.Instance.GetPatrolCompletedCount();
        // True when TroopSys reports at least one completed patrol.
        return completedCount > 0;
    }

    public void RequestChallenge(ResHeroPveLevel level, Troop troop, Action<bool, string, LevelResult, List<Goods>> callback)
    {
        // Request 351 carries the level ID and the troop UID.
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(351);
        var requestMsg = msg.stBody.stDungeonsChallengeReq;
        requestMsg.iUidDungeons = level.ID;
        requestMsg.iUidTroops = troop.UID;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (result, rspMsg) =>
        {
            if (result == CSMsgResult.Success)
            {
                var rsp = rspMsg.stBody.stDungeonsChallengeRsp;
                Action onFinish = () =>
                {
                    LevelResult levelResult = (LevelResult)(rsp.ibSuccess > 0 ? LevelResult.Victory : LevelResult.Failure);
                    var goodInfoList = rsp.stRewardGoods.astObjGoodList;
                    var rewardGoodsList = new List<Goods>();
                    for (int i = 0; i < goodInfoList.Count; i++)
                    {
                        var goodInfo = goodInfoList[i];
                        var goods = goodInfo.GetGoods();
                        rewardGoodsList.Add(goods);
                        
                    }
                    // This is set before the callback runs, so when the level result window
                    // closes, the MainLand scene loads with its loading UI.
                    HandleLevelResultWindow.m_on_close_callback = () =>
                    {
                        TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI("MainLand", "loading_ui_window");
                    };
                    if (callback != null)
                    {
                        callback(true, null, levelResult, rewardGoodsList);
                    }
                };

                SkyWarProto.BattleLogSnapshoot battleLog = new SkyWarProto.BattleLogSnapshoot();
                // If decompression fails, neither the arena scene nor the callback runs for this
                // successful reply.
                if (battleLog.DecompressBattleLog(rsp.acdata))
                {
                    FightDisplayMgr display = new FightDisplayMgr(battleLog, onFinish);
                    var state = FightingState.Instance;
                    state.SetFightDisplayMgr(display);
                    TCoreSystem<SceneMgr>.Instance.LoadSceneAsync("Arena01", "loading_ui_window");
                }
                
            }
            else if (callback != null)
            {
                // A failure reports LevelResult.Failure and a null reward list.
                callback(false, "error", LevelResult.Failure, null);
            }
        },this, NetConnectionType.GameServer);
    }

    public void RequestPatrol(ResHeroPveLevel level, Troop troop, Action<bool, string> callback)
    {
        // Request 353 sends the level ID and the troop UID to start a patrol.
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(353);
        var requestMsg = msg.stBody.stDungeonsPatrolReq;
        requestMsg.iUidDungeons = level.ID;
        requestMsg.iUidTroops = troop.UID;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (result, rspMsg) =>
        {
            if (result == CSMsgResult.Success)
            {
                var startTime = rspMsg.stBody.stDungeonsPatrolRsp.uiTimeStart;
                // The troop stores the server start time and the level ID before StartPatrol
                // fires, so listeners see the new values.
                troop.LevelStartTime = startTime;
                troop.LevelId = level.ID;
                troop.FireEvent(TroopEvent.StartPatrol);
                if (callback != null)
                {
                    callback(true, null);
                }
            }
            else if (callback != null)
            {
                callback(false, "error");
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestPatrolCompleted(Troop troop, Action<bool, string> callback)
    {
        // Request 355 carries only the troop UID, and the reply body is not read.
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(355);
        var req = msg.stBody.stDungeonsPatrolCompleteRep;
        req.iUidTroops = troop.UID;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (result, rspMsg) =>
        {
            if (result == CSMsgResult.Success)
            {
                if (callback != null)
                {
                    callback(true, null);
                }
            }
            else if (callback != null)
            {
                callback(false, "error");
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestGetPatrolReward(Troop troop, Action<bool, string, List<Goods>> callback)
    {
        // Request 357 claims the troop's patrol reward; the reply's goods list is converted into
        // Goods.
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(357);
        var req = msg.stBody.stDungeonsGetBoxReq;
        req.iUidTroops = troop.UID;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (result, rspMsg) =>
        {
            if (result == CSMsgResult.Success)
            {
                var rsp = rspMsg.stBody.stDungeonsGetBoxRsp;
                var goodInfoList = rsp.stRewardGoods.astObjGoodList;
                var rewardGoodsList = new List<Goods>();
                for (int i = 0; i < goodInfoList.Count; i++)
                {
                    var goodInfo = goodInfoList[i];
                    var goods = goodInfo.GetGoods();
                    rewardGoodsList.Add(goods);
                }
                // GetReward fires before the callback. On failure neither the event nor the
                // callback runs.
                troop.FireEvent(TroopEvent.GetReward);
                if (callback != null)
                {
                    callback(true, null, rewardGoodsList);
                }
            }
        }, this, NetConnectionType.GameServer);
    }
}
