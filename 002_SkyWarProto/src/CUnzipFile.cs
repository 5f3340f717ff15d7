using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// Unpacks a zip into a folder, run on a worker thread (BeginUnzip); the caller polls
/// m_unzipState until it leaves EUS_WAITING.
/// </summary>
public class CUnzipFile
{
    public enum EnumUnzipStatus
    {
        EUS_WAITING,
        EUS_SUCCESS,
        EUS_ERROR
    }

    public volatile EnumUnzipStatus m_unzipState = EnumUnzipStatus.EUS_WAITING;

    private readonly string m_unzipDir;
    private readonly string m_zipFile;

    public CUnzipFile(string unzipDir, string zipFile)
    {
        m_unzipDir = unzipDir;
        m_zipFile = zipFile;
    }

    public void BeginUnzip()
    {
        try
        {
            new FastZip().ExtractZip(m_zipFile, m_unzipDir, string.Empty);
            m_unzipState = EnumUnzipStatus.EUS_SUCCESS;
        }
        catch (Exception e)
        {
            Debug.LogError("unzip " + m_zipFile + ": " + e.Message);
            m_unzipState = EnumUnzipStatus.EUS_ERROR;
        }
    }
}
