using System;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Downloads one file to a path and checks it against its md5, run on a worker thread
/// (BeginDownLoad); the caller polls m_downLoadStatus until it leaves EDLS_WAITING.
/// </summary>
public class CDownLoadFile
{
    public enum EnumDownLoadStatus
    {
        EDLS_WAITING,
        EDLS_SUCCESS,
        EDLS_DOWNLOAD_ERROR,
        EDLS_MD5_ERROR
    }

    private static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

    public volatile EnumDownLoadStatus m_downLoadStatus = EnumDownLoadStatus.EDLS_WAITING;

    private readonly string m_saveFileName;
    private readonly string m_url;
    private readonly string m_md5;

    public CDownLoadFile(string saveFileName, string url, string md5)
    {
        m_saveFileName = saveFileName;
        m_url = url;
        m_md5 = md5;
    }

    public void BeginDownLoad()
    {
        byte[] bytes;
        try
        {
            bytes = s_http.GetByteArrayAsync(m_url).Result;
        }
        catch (Exception e)
        {
            Debug.LogError("download " + m_url + ": " + (e.InnerException ?? e).Message);
            m_downLoadStatus = EnumDownLoadStatus.EDLS_DOWNLOAD_ERROR;
            return;
        }
        if (!CFileTools.SaveFiles(m_saveFileName, bytes))
        {
            m_downLoadStatus = EnumDownLoadStatus.EDLS_DOWNLOAD_ERROR;
            return;
        }
        // GenMD5 gives uppercase hex.
        m_downLoadStatus = CFileTools.VerifyMD5(m_saveFileName, m_md5.ToUpper())
            ? EnumDownLoadStatus.EDLS_SUCCESS : EnumDownLoadStatus.EDLS_MD5_ERROR;
    }
}
