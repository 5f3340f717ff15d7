using System;
using System.Collections;
using System.Collections.Generic;
using EZFun.SGame.GlobalType;
using UnityEngine;

/// <summary>
/// The login window's version check and resource update. CheckUpdate reads the update config
/// (Constants.UPDATE_URL + UPDATE_CONFIG_FILE) and tells the delegate what is newer than this
/// client. StartResourceUpdate runs the executor of each newer resource package in turn and
/// records the resource version once its package is in place; a failed package stops the update.
/// </summary>
[RegisterSystem(typeof(GameUpdateSys))]
public class GameUpdateSys : TCoreSystem<GameUpdateSys>, IUpdateExecutorDelegate
{
    public enum ErrorCode
    {
        ConfigDownloadFailed,
        ConfigParseFailed,
        DownloadFailed,
        UnzipFailed
    }

    /// <summary>
    /// What the executors build the CDN path from.
    /// </summary>
    public class UpdateContext
    {
        public string BaseVersion;
        public BasePlatform BasePlatform;
    }

    public class UpdateResult
    {
        /// <summary>
        /// The resource version in place after the update.
        /// </summary>
        public string ResVersion;
    }

    /// <summary>
    /// Executors by the resource type they update (UpdateConfig.ResInfo.type).
    /// </summary>
    private readonly Dictionary<string, IUpdateExecutor> m_executors = new Dictionary<string, IUpdateExecutor>();

    private IUpdateSysDelegate m_delegate;
    private int m_current;
    private int m_total;
    private bool m_failed;

    public GameUpdateSys()
    {
        IUpdateExecutor table = new TableUpdateExecutor();
        m_executors.Add(table.GetUpdateType(), table);
    }

    public void CheckUpdate(IUpdateSysDelegate del)
    {
        GameRoot.StartMonoCoroutine(CheckUpdateCoroutine(del));
    }

    public void StartResourceUpdate(UpdateCheckResult result, IUpdateSysDelegate del)
    {
        GameRoot.StartMonoCoroutine(UpdateCoroutine(result.ResInfos, del));
    }

    private IEnumerator CheckUpdateCoroutine(IUpdateSysDelegate del)
    {
        string url = Constants.UPDATE_URL + Constants.UPDATE_CONFIG_FILE;
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("update config " + url + ": " + www.error);
            del.OnCheckUpdateError(ErrorCode.ConfigDownloadFailed);
            yield break;
        }

        UpdateConfig config;
        try
        {
            config = LitJson.JsonMapper.ToObject<UpdateConfig>(www.text);
        }
        catch (Exception e)
        {
            Debug.LogError("update config " + url + ": " + e.Message);
            del.OnCheckUpdateError(ErrorCode.ConfigParseFailed);
            yield break;
        }
        Version.Instance.SetVersion(VersionType.PublishedAppVersion, config.publishedVersion);
        del.OnCheckUpdateSuccess(Compare(config));
    }

    /// <summary>
    /// A package is offered when the config's package version is above the installed one, a
    /// resource package when its version is above the client's resource version.
    /// </summary>
    private UpdateCheckResult Compare(UpdateConfig config)
    {
        var result = new UpdateCheckResult();
        int resVersion = Version.GetVersionCode(Version.Instance.GetVersion(VersionType.Resource));
        foreach (UpdateConfig.ResInfo info in config.resInfos)
        {
            if (m_executors.ContainsKey(info.type) && Version.GetVersionCode(info.versionInfo.resVersion) > resVersion)
            {
                result.ResInfos.Add(info);
            }
        }
        result.PublishedVersion = config.publishedVersion;
        result.IsPackageUpdateAvailable = Version.GetVersionCode(config.packageVersion)
            > Version.GetVersionCode(Version.Instance.GetVersion(VersionType.PackageVersion));
        result.IsResourceUpdateAvailable = result.ResInfos.Count > 0;
        result.NeedUpdate = result.IsPackageUpdateAvailable || result.IsResourceUpdateAvailable;
        result.IsForceUpdate = config.forceUpdate;
        result.PackageUpdateDesc = config.packageDesc;
        result.PackageUpdateUrl = config.packageUrl;
        Debug.Log("update check: published " + result.PublishedVersion + ", need update " + result.NeedUpdate
            + " (package " + result.IsPackageUpdateAvailable + ", resources " + result.ResInfos.Count + ")");
        return result;
    }

    private IEnumerator UpdateCoroutine(List<UpdateConfig.ResInfo> infos, IUpdateSysDelegate del)
    {
        var context = new UpdateContext
        {
            BaseVersion = Version.Instance.GetVersion(VersionType.Base),
            BasePlatform = Version.Instance.GetBasePlatform()
        };
        m_delegate = del;
        m_total = infos.Count;
        for (m_current = 0; m_current < infos.Count; m_current++)
        {
            UpdateConfig.ResInfo info = infos[m_current];
            m_failed = false;
            yield return m_executors[info.type].GetUpdateCoroutine(info, context, this);
            if (m_failed)
            {
                yield break;
            }
            Version.Instance.SetVersion(VersionType.Resource, info.versionInfo.resVersion);
        }
        del.OnUpdateSuccessed(new UpdateResult { ResVersion = Version.Instance.GetVersion(VersionType.Resource) });
    }

    public void OnUpdateError(IUpdateExecutor executor, ErrorCode errCode, UpdateConfig.ResInfo info)
    {
        Debug.LogError("update " + executor.GetUpdateType() + " " + info.versionInfo.resVersion + " failed: " + errCode);
        m_failed = true;
        m_delegate.OnUpdateError(errCode);
    }

    public void OnUpdateFinish(IUpdateExecutor executor, UpdateConfig.ResInfo info)
    {
        Debug.Log("update " + executor.GetUpdateType() + " " + info.versionInfo.resVersion + " done");
    }

    /// <summary>
    /// The executor's progress (0 to 1) is spread over all packages of this update.
    /// </summary>
    public void OnUpdateProgress(IUpdateExecutor executor, float progress, UpdateConfig.ResInfo info)
    {
        var total = new UpdateProgressInfo { progress = (m_current + progress) / m_total };
        Debug.Log("update " + executor.GetUpdateType() + " " + info.versionInfo.resVersion + ": " + (int)(total.progress * 100) + "%");
        m_delegate.OnUpdateProgress(total);
    }
}
