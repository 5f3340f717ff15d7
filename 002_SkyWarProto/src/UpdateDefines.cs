/*
 * Update executors name their update type, can drop cached resources and return a coroutine for
 * one ResInfo. They report errors, progress and finish to a delegate. The file also declares
 * update results, update and version kinds, and an end-of-update callback with type, resource,
 * version, md5 and language.
 */
using System.Collections;

public interface IUpdateExecutor
{
    string GetUpdateType();

    void CleanCachedResource();

    IEnumerator GetUpdateCoroutine(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context, IUpdateExecutorDelegate del);
}

public interface IUpdateExecutorDelegate
{
    void OnUpdateError(IUpdateExecutor executor, GameUpdateSys.ErrorCode errCode, UpdateConfig.ResInfo info);

    void OnUpdateFinish(IUpdateExecutor executor, UpdateConfig.ResInfo info);

    void OnUpdateProgress(IUpdateExecutor executor, float progress, UpdateConfig.ResInfo info);
}

public delegate void UpdateEndCB(int type, int upRes, string version, string md5, string lang);

public struct UpdateProgressInfo
{
    public float progress;

    public enum Phase
    {
        Downloading = 0,
        Unpacking = 1
    }
}

public enum UpdateResult
{
    /// <summary>
    /// After Success 0 the values 1, 2, 4 and 8 are single bits, though the enum has no [Flags]
    /// attribute.
    /// </summary>
    Success = 0,
    Failed = 1,
    Skip = 2,
    NeedRestart = 4,
    FailedNetError = 8
}

public enum UpdateType
{
    Table = 0,
    AssetsBundle = 1,
    DLL = 2,
    Lua = 3,
    MapFile = 4,
    /// <summary>
    /// MAX is 5, the count of kinds before it, so it can size arrays indexed by UpdateType.
    /// </summary>
    MAX = 5
}

public enum VersionType
{
    Base = 0,
    Resource = 1,
    Activity = 2,
    PublishedAppVersion = 3,
    PackageVersion = 4,
    /// <summary>
    /// Max is 5, the count of the version kinds listed before it.
    /// </summary>
    Max = 5
}
