using System.IO;
using EZFun.SGame.GlobalType;
using UnityEngine;

/// <summary>
/// The client's versions by VersionType, kept in a "Type=version" line file under the persistent
/// data folder; a version never set reads as Constants.RESS_VERSION. Version strings are compared
/// through GetVersionCode.
/// </summary>
public class Version
{
    private static Version s_instance;

    public static Version Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new Version();
            }
            return s_instance;
        }
    }

    private readonly string[] m_versions = new string[(int)VersionType.Max];

    public string PackageUpdateDesc { get; private set; }

    public string PackageUpdateUrl { get; private set; }

    private Version()
    {
        string file = GetVersionFilePath();
        if (!File.Exists(file))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(file))
        {
            int eq = line.IndexOf('=');
            VersionType type;
            if (eq > 0 && System.Enum.TryParse(line.Substring(0, eq), out type) && type < VersionType.Max)
            {
                m_versions[(int)type] = line.Substring(eq + 1);
            }
        }
    }

    public static string GetVersionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "version.txt");
    }

    /// <summary>
    /// "a.b.c" gives ((a * 100) + b) * 100 + c, so a larger code is a later version; parts that
    /// are not numbers count as 0.
    /// </summary>
    public static int GetVersionCode(string version)
    {
        int code = 0;
        if (string.IsNullOrEmpty(version))
        {
            return code;
        }
        foreach (string part in version.Split('.'))
        {
            int n;
            int.TryParse(part, out n);
            code = code * 100 + n;
        }
        return code;
    }

    public string GetVersion(VersionType type)
    {
        return m_versions[(int)type] ?? Constants.RESS_VERSION;
    }

    public int GetVersion(string version)
    {
        return GetVersionCode(version);
    }

    public void SetVersion(VersionType type, string version)
    {
        m_versions[(int)type] = version;
        using (StreamWriter writer = new StreamWriter(GetVersionFilePath()))
        {
            for (int i = 0; i < m_versions.Length; i++)
            {
                if (m_versions[i] != null)
                {
                    writer.WriteLine((VersionType)i + "=" + m_versions[i]);
                }
            }
        }
    }

    public int GetRessVersion()
    {
        return GetVersionCode(GetVersion(VersionType.Resource));
    }

    /// <summary>
    /// The SDK channel this player was built for, from the platform it runs on.
    /// </summary>
    public BasePlatform GetBasePlatform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return BasePlatform.sgame_googleplay;
            case RuntimePlatform.IPhonePlayer:
                return BasePlatform.sgame_appstore;
            default:
                return BasePlatform.general;
        }
    }

    public BasePlatform GetPublishSDKPlatform()
    {
        return GetBasePlatform();
    }

    public void SetPackageInfo(string desc, string url)
    {
        PackageUpdateDesc = desc;
        PackageUpdateUrl = url;
    }
}
