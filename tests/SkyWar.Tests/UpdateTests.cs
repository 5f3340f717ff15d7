/*
 * The class acts as its own IUpdateSysDelegate: the two outcome callbacks set m_updateError or
 * m_updated, and the check and progress callbacks are ignored. The test asks GameUpdateSys for a
 * table update to an unpublished version and waits up to 40 seconds for either outcome. It then
 * expects DownloadFailed and an unchanged resource version.
 */
using UnityEngine;
using Xunit;

// Hot update (GameUpdateSys and its table executor), as the login window drives it.
public class UpdateTests : IUpdateSysDelegate
{
    private GameUpdateSys.ErrorCode? m_updateError;
    private bool m_updated;

    void IUpdateSysDelegate.OnCheckUpdateError(GameUpdateSys.ErrorCode c) { }
    void IUpdateSysDelegate.OnCheckUpdateSuccess(UpdateCheckResult result) { }
    void IUpdateSysDelegate.OnUpdateProgress(UpdateProgressInfo info) { }
    void IUpdateSysDelegate.OnUpdateError(GameUpdateSys.ErrorCode c) { m_updateError = c; }
    void IUpdateSysDelegate.OnUpdateSuccessed(GameUpdateSys.UpdateResult result) { m_updated = true; }

    [Fact]
    public void FailedPackageDownloadIsReportedAsUpdateErrorAndKeepsTheResourceVersion()
    {
        // The boot scene is created only when GameRoot.Instance is null, so a process that has
        // already booted reuses it.
        if (GameRoot.Instance == null)
        {
            Player.CreateBootScene();
        }
        string resVersion = Version.Instance.GetVersion(VersionType.Resource);
        var check = new UpdateCheckResult();
        // No update server publishes this version: the CDN answers 404, or nothing listens.
        check.ResInfos.Add(new UpdateConfig.ResInfo
        {
            type = "Table",
            versionInfo = new UpdateConfig.VersionInfo { resVersion = "99.0.0" }
        });

        TCoreSystem<GameUpdateSys>.Instance.StartResourceUpdate(check, this);

        Assert.True(EngineLoop.RunUntil(() => m_updateError != null || m_updated, 40));
        Assert.Equal(GameUpdateSys.ErrorCode.DownloadFailed, m_updateError);
        Assert.Equal(resVersion, Version.Instance.GetVersion(VersionType.Resource));
    }
}
