/*
 * Runs one package update as a Unity coroutine. The subclass supplies the URL, the local zip path
 * and the target folder. The zip is fetched with WWW and saved, then a CUnzipFile runs on a new
 * thread while the coroutine polls its state each frame. The delegate gets progress 0, 0.5 and 1
 * and then finish, or a single error call that ends the coroutine. m_downloadPath is shared with
 * CleanCachedResource, so cleanup only has a file to remove once a run has started.
 */
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Updates one resource package: downloads its zip from the CDN, then unpacks it into the
/// executor's folder on a worker thread. Subclasses name the URL, the download file and the folder.
/// </summary>
public abstract class BaseUpdateExecutor : IUpdateExecutor
{
    /// <summary>
    /// Null until the first update run sets it, so CleanCachedResource does nothing before then.
    /// </summary>
    private string m_downloadPath;

    public abstract string GetUpdateType();

    protected abstract string GetDownloadUrl(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context);

    protected abstract string GetDownloadPath(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context);

    protected abstract string GetUnzipDir();

    /// <summary>
    /// Deletes the downloaded zip.
    /// </summary>
    public void CleanCachedResource()
    {
        if (m_downloadPath != null && File.Exists(m_downloadPath))
        {
            File.Delete(m_downloadPath);
        }
    }

    public IEnumerator GetUpdateCoroutine(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context, IUpdateExecutorDelegate del)
    {
        string url = GetDownloadUrl(info, context);
        m_downloadPath = GetDownloadPath(info, context);
        del.OnUpdateProgress(this, 0f, info);

        WWW www = new WWW(url);
        yield return www;
        // SaveFiles is only tried when the download had no error, so a failed request never writes
        // the file.
        bool saved = www.error == null && CFileTools.SaveFiles(m_downloadPath, www.bytes);
        if (!saved)
        {
            Debug.LogError("download " + url + ": " + (www.error ?? "cannot save " + m_downloadPath));
        }
        www.Dispose();
        if (!saved)
        {
            del.OnUpdateError(this, GameUpdateSys.ErrorCode.DownloadFailed, info);
            yield break;
        }
        del.OnUpdateProgress(this, 0.5f, info);

        CUnzipFile unzipFile = new CUnzipFile(GetUnzipDir(), m_downloadPath);
        new Thread(unzipFile.BeginUnzip).Start();
        // Yields one frame at a time until the worker thread moves the state out of EUS_WAITING.
        while (unzipFile.m_unzipState == CUnzipFile.EnumUnzipStatus.EUS_WAITING)
        {
            yield return null;
        }
        // The zip is deleted before the result is checked, so it is gone whether unzipping
        // succeeded or failed.
        CleanCachedResource();
        if (unzipFile.m_unzipState != CUnzipFile.EnumUnzipStatus.EUS_SUCCESS)
        {
            del.OnUpdateError(this, GameUpdateSys.ErrorCode.UnzipFailed, info);
            yield break;
        }
        del.OnUpdateProgress(this, 1f, info);
        del.OnUpdateFinish(this, info);
    }
}
