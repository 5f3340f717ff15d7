/// <summary>
/// Hears GameUpdateSys: the outcome of CheckUpdate, then the progress and outcome of
/// StartResourceUpdate.
/// </summary>
public interface IUpdateSysDelegate
{
    void OnCheckUpdateError(GameUpdateSys.ErrorCode c);

    void OnCheckUpdateSuccess(UpdateCheckResult result);

    void OnUpdateProgress(UpdateProgressInfo info);

    void OnUpdateError(GameUpdateSys.ErrorCode c);

    void OnUpdateSuccessed(GameUpdateSys.UpdateResult result);
}
