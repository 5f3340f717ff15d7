using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Paths, files and strings.
/// </summary>
public static class EZFunTools
{
    /// <summary>
    /// The writable folder where updates and downloads go.
    /// </summary>
    public static string AvailablePath
    {
        get { return Application.persistentDataPath; }
    }

    public static string StreamPath
    {
        get { return Application.streamingAssetsPath; }
    }

    public static string LinkStr(params object[] parts)
    {
        return string.Concat(parts);
    }

    /// <summary>
    /// Null when the file does not exist.
    /// </summary>
    public static byte[] ReadFile(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        return data.IsObject && data.ContainsKey(key);
    }
}
