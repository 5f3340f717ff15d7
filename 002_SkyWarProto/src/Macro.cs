using UnityEngine;

/// <summary>
/// 系统所处的阶段,当修改这个接口请修改SystemMgr的AddObject函数
/// </summary>
public enum SystemInitPriority
{
    Backgroud = 0,
    Startup = 1
}

/// <summary>
///  SystemMgrlv中定义的三大系统的类别
/// </summary>
public enum SystemLevel
{
    Persistent = 0,
    Loading = 1,
    EnterGame = 2
}

/// <summary>
///  定义了游戏资源对象的状态,用来描述GOManager触发的那一次操作
/// </summary>
public enum GameObjectState
{
    Spawned = 0,
    UnSpawned = 1,
    Released = 2
}

public enum SystemModuleType
{
    Initializeable = 0,
    Resetable = 1,
    Updateable = 2,
    FixedUpdateable = 3,
    LateUpdateable = 4,
    /// <summary>
    /// Count must stay last; it equals the number of module types, 5.
    /// </summary>
    Count
}

/// <summary>
///  定义Worlde的渲染队列
/// </summary>
public enum DefaultRenderQueduePriority
{
    /// <summary>
    /// World, Skinned and Particle take 1001, 1002 and 1003 implicitly.
    /// </summary>
    Shared = 1000,
    /// <summary>
    /// 标准场景
    /// </summary>
    World,

    /// <summary>
    /// 定义SkinnedMesh的渲染队列，防止与其他半透明物体发生渲染顺序错误
    /// </summary>
    Skinned,

    /// <summary>
    /// 定义场景粒子特效的的渲染队列,粒子特效用了半透明的Additive Shader
    /// </summary>
    Particle
}

/// <summary>
/// Values are implicit: Ready 0, Shutdown 1, Initializing 2.
/// </summary>
public enum SystemState
{
    Ready,
    Shutdown,
    Initializing
}
