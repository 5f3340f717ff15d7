/*
 * Downloads and unpacks one update archive, then reports the outcome through a callback. A caller
 * runs Init or InitBonus to set the version and remote base path, then BeginUpdate to store the
 * file record and callback. Subclasses follow that with DownloadUpdateFiles, which starts a
 * coroutine. The coroutine runs CDownLoadFile and then CUnzipFile on worker threads and polls
 * their status fields each frame. It retries the whole download-and-unzip cycle, then calls
 * EndUpdate, which forwards type, result, version, md5 and lowercased language.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;

public class UpdateBase : EZFunMonoBehaviour
{

    /// <summary>
    /// The loop test runs after each attempt with a post-increment, so one file gets up to four
    /// attempts, with the counter going from 0 through 3.
    /// </summary>
    private const int m_downloadRetryMaxCount = 3;

    private UpdateEndCB m_endUpdateCB;
    /// <summary>
    /// Stays MAX until a subclass Init sets its own type.
    /// </summary>
    protected UpdateType m_updateType = UpdateType.MAX;
    protected PelvoRo.UpdateInfo m_UpdateInfo;
    private string m_availablePath;
    public string m_downloadPath;
    private int m_downloadRetryTimes;
    protected int m_updateResult;
    public bool m_needUpdate;
    private string m_version = string.Empty;

    private int m_currentIndex;
    private int m_totalIndex;
    private Thread m_unzipThread;
    private Thread m_downLoadThread;
    public UpdateBase()
    {
    }

    public virtual void Init(int current, int totalIndex, string version, string downloadPath)
    {
        m_currentIndex = current;
        m_totalIndex = totalIndex;
        m_version = version;
        m_downloadPath = downloadPath;
    }

    public virtual void Release()
    {
        
    }

    /// <summary>
    /// 继续BonusPackage
    /// </summary>
    public void InitBonus(int current, int totalIndex, string version)
    {
        // Same as Init but keeps the previously set m_downloadPath.
        m_currentIndex = current;
        m_totalIndex = totalIndex;
        m_version = version;
    }

    public virtual void BeginUpdate(PelvoRo.UpdateInfo updateInfo, UpdateEndCB endCallBack)
    {
        Debug.LogWarning("begin update" + m_updateType);
        m_UpdateInfo = updateInfo;
        m_endUpdateCB = endCallBack;
        // With no file record the update ends at once as a download failure, and the callback is
        // still invoked.
        if (null == m_UpdateInfo)
        {
            m_updateResult = (int)EnumUpdateResult.UR_DownLoadFailed;
            EndUpdate();
            return;
        }

        // The trailing separator lets file names be appended directly.
        m_availablePath = EZFunTools.AvailablePath + Path.DirectorySeparatorChar;
        m_downloadRetryTimes = 0;
        m_updateResult = (int)EnumUpdateResult.UR_OK;
    }

    public virtual void EndUpdate()
    {
        Debug.LogWarning("endupdate" + m_updateType);
        if (null == m_endUpdateCB)
        {
            return;
        }
        // A null record gives an empty md5 and language; the language is lowercased before it is
        // reported.
        string md5 = null != m_UpdateInfo ? m_UpdateInfo.md5 : string.Empty;
        string lang = (null != m_UpdateInfo && null != m_UpdateInfo.lang) ? m_UpdateInfo.lang.ToLower() : string.Empty;
        m_endUpdateCB((int)m_updateType, m_updateResult, m_version, md5, lang);
    }

    protected void DownloadUpdateFiles()
    {
        StartCoroutine(DownloadFiles());
    }

    private IEnumerator DownloadFiles()
    {
        // A missing name or md5, or a size of zero or less, fails before any thread starts.
        if (string.IsNullOrEmpty(m_UpdateInfo.name) || string.IsNullOrEmpty(m_UpdateInfo.md5) || m_UpdateInfo.size <= 0)
        {
            m_updateResult = (int)EnumUpdateResult.UR_DownLoadFailed;
            EndUpdate();
            yield break;
        }
        string downloadPath = m_downloadPath + m_UpdateInfo.GenDownloadPath();
        // The local zip name joins name, version and language: name res, version 1.2 and lang cn
        // give res1.2_cn.zip under the available path.
        string saveFileName = m_availablePath + m_UpdateInfo.name + m_version + "_" + m_UpdateInfo.lang + ".zip";
        bool downLoadSuc = false;
        do 
        {
            CDownLoadFile downLoadFile = new CDownLoadFile(saveFileName, downloadPath, m_UpdateInfo.md5);
            m_downLoadThread = new Thread(downLoadFile.BeginDownLoad);
            m_downLoadThread.Start();
            // Yields one frame-length wait per poll until the worker thread moves off the WAITING
            // status.
            while (downLoadFile.m_downLoadStatus == CDownLoadFile.EnumDownLoadStatus.EDLS_WAITING)
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }

            if (downLoadFile.m_downLoadStatus != CDownLoadFile.EnumDownLoadStatus.EDLS_SUCCESS)
            {
                Debug.LogError("download error:" + downLoadFile.m_downLoadStatus);
                // Only the final failed download sets a result here; a download failure on an
                // earlier attempt leaves whatever value BeginUpdate or a prior attempt set.
                if (m_downloadRetryTimes >= m_downloadRetryMaxCount)
                {
                    //下载文件失败
                    m_updateResult = (int)EnumUpdateResult.UR_FileMayBeDamaged;

                    // ORs both flags, so the callback sees a damaged-file error and an unzip error
                    // together.
                    m_updateResult |= (int)EnumUpdateResult.UR_UnzipError;
                }
            }
            else
            {
                // The archive unpacks into the available path plus the record name, for example
                // res.
                string saveDirec = m_availablePath + m_UpdateInfo.GenUnZipPath();
                CUnzipFile unzipFile = new CUnzipFile(saveDirec, saveFileName);
                m_unzipThread = new Thread(unzipFile.BeginUnzip);
                m_unzipThread.Start();
                while (unzipFile.m_unzipState == CUnzipFile.EnumUnzipStatus.EUS_WAITING)
                {
                    yield return new WaitForSeconds(Time.deltaTime);
                }

                if (unzipFile.m_unzipState == CUnzipFile.EnumUnzipStatus.EUS_SUCCESS)
                {
                    m_updateResult = (int)EnumUpdateResult.UR_OK;
                    downLoadSuc = true;
                }
                else
                {
                    //解压资源错误，可能需要重新下载
                    m_updateResult = (int)EnumUpdateResult.UR_UnzipError;
                }
            }

        } while (m_downloadRetryTimes++ < m_downloadRetryMaxCount && downLoadSuc == false);

        EndUpdate();
    }

    void OnApplicationQuit()
    {
        // Worker threads are aborted on quit on every platform except the iPhone player.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (null != m_downLoadThread)
            {
                m_downLoadThread.Abort();
            }
            if (null != m_unzipThread)
            {
                m_unzipThread.Abort();
            }
        }
    }
}
