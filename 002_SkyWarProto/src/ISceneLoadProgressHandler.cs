/// <summary>
/// 场景加载系统的进度提示接口
/// </summary>
public interface ISceneLoadProgressHandler
{
    /// <summary>
    /// 进度提示
    /// </summary>
    /// <param name="loadingPhaseMsg">进度提示消息</param>
    /// <param name="error">加载完毕时候的错误提示</param>
    /// <param name="progress">加载进度[0.0f, 1.0f]</param>
    /// <param name="isDone">是否加载完毕</param>
    void OnLoadProgress(string loadingPhaseMsg, string error, float progress, bool isDone);
}
