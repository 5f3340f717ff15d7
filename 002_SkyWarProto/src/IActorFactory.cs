using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色工厂的用途是方便进行SceneActor的管理
/// </summary>
public interface IActorFactory
{
    ActorType GetSceneActorType();

    void Update();

    /// <summary>
    /// 获取地图角色列表
    /// </summary>
    /// <param name="actorList"></param>
    void GetActorList(ref List<SceneActor> actorList);

    /// <summary>
    /// 创建不受服务器驱动的actor，都是客户端创建的actor
    /// </summary>
    /// <param name="param"></param>
    SceneActor CreateActor(ActorCreateParam param);

    void Initialize();

    /// <summary>
    /// cleanCache defaults to false, so a bare ClearAll() call leaves cleaning the cache off.
    /// </summary>
    void ClearAll(bool cleanCache = false);
}
