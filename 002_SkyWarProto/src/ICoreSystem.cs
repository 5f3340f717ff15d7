using UnityEngine;
using Logger = UnityEngine.Debug;

public interface ICoreSystem
{
    /// <summary>
    /// 获得AddObject的次序，
    /// 因为存储在SystemMgr中的CoreSystem会放到数组中，
    /// 进行Initialize UnitInitialize Update 或其他帧函数,
    /// 这种情况可能有一定的依赖性
    /// 某些存储在SystemMgr会出现错乱的执行情况。
    /// 定义帧函数优先级，值越大的优先级越高，触发的次序
    /// 就越高
    /// </summary>
    /// <returns></returns>
    int GetExecuteOrder(SystemModuleType type);

    /// <summary>
    /// Order is kept per SystemModuleType, so one system can rank differently in each frame
    /// function.
    /// </summary>
    void SetExecuteOrder(SystemModuleType type, int value);
}
