using UnityEngine;
using System.Collections;

/// <summary>
/// 增强版的场景加载进度提示接口定义
/// 将场景卸载和安装阶段分开，便于替换加载进度条
/// 和得到更精确的进度提示
/// </summary>
public interface IEnhancedSceneLoadProgressHandler
{
    /// <summary>
    /// 场景加载准备阶段
    /// 这个阶段会Hold住HudSystem的管理器层
    /// 以避免被Unload掉。
    /// 另外会将SDK等效果，
    /// 如PushNotification这些阻挡UI输入的操作停止掉
    /// </summary>
    IEnumerator PrepareLoadCoroutine();

    /// <summary>
    /// 场景加载之后的进度提示
    /// 加载UI置顶，阻挡用户场景，并且停止PushNotification等
    /// 阻挡后台操作的模块，等user data初始化完成之后释放锁定
    /// HudSystem管理器层，释放掉PushNotification等模块。
    /// </summary>
    IEnumerator AfterLoadCoroutine();

    /// <summary>
    /// 加载进度
    /// </summary>
    /// <param name="progress">[0, 1]之间的进度</param>
    /// <param name="isDone"></param>
    /// <param name="error"></param>
    void OnLoadProgress(string loadingPhaseMsg, string error, float progress, bool isDone);
}
