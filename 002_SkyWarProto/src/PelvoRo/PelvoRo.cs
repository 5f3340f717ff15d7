/*
 * Plain data classes describing an update manifest. UpdateStruct holds server entries, platform
 * package URLs and a list of per-version packages. Each package lists per-app entries, and each
 * app entry lists UpdateInfo file records. UpdateInfo is what UpdateBase consumes, turning its
 * name into a download file name and an unzip folder. CUpdateManager only pairs one updater with
 * one file record, a version and a game value.
 */
using System.Collections.Generic;

namespace PelvoRo
{
    /// <summary>
    /// Ver文件结构信息
    /// </summary>
    public class UpdateStruct
    {
        public List<SvrInfo> svr_info = new List<SvrInfo>();
        public List<PackageURL> package_url = new List<PackageURL>();
        public List<PackageURL> fenbao_package_url = new List<PackageURL>();
        /// <summary>
        /// Created in the constructor rather than inline, but like the other lists it starts empty,
        /// not null.
        /// </summary>
        public List<UpdatePackageInfo> update_package_info;

        public UpdateStruct()
        {
            update_package_info = new List<UpdatePackageInfo>();
        }
    }

    /// <summary>
    /// 服务器信息
    /// </summary>
    public class SvrInfo
    {
        /// <summary>
        /// Defaults to 1, unlike AppUpdateInfo.appNameIndex, which its constructor sets to 0.
        /// </summary>
        public int appNameIndex = 1;
        public string version = string.Empty;
    }

    public class PackageURL
    {
        public int platform;
        public string version = string.Empty;
        public string m_maxVersion = string.Empty;
        public string update_url = string.Empty;
        public string m_updateDesc = string.Empty;
    }

    public class UpdatePackageInfo
    {
        public string version;
        public List<AppUpdateInfo> app_update_info;

        public UpdatePackageInfo()
        {
            version = string.Empty; 
            app_update_info = new List<AppUpdateInfo>();
        }
    }

    public class AppUpdateInfo
    {
        public int appNameIndex;
        public string version;
        public bool ignore;

        public string m_testSvrIDLs = string.Empty;
        public List<UpdateInfo> UpdateInfo;

        public AppUpdateInfo()
        {
            this.appNameIndex = 0;
            m_testSvrIDLs = string.Empty;
            this.UpdateInfo = new List<PelvoRo.UpdateInfo>();
        }
    }

    public class UpdateInfo
    {
        public string name;
        public int size;
        public string md5;
        public string lang;
        public UpdateInfo()
        {
            name = string.Empty;
            size = 0;
            md5 = string.Empty;
            lang = string.Empty;
        }
        /// <summary>
        /// Appends .zip to the name, so "lua" gives "lua.zip"; UpdateBase prefixes its remote
        /// download path to this to form the URL.
        /// </summary>
        public string GenDownloadPath()
        {
            string str = name + ".zip";
            return str;
        }

        /// <summary>
        /// Relative folder equal to the bare name; UpdateBase prefixes the local available path.
        /// </summary>
        public string GenUnZipPath()
        {
            return name;
        }
    }
}//end PelvoRo

/// <summary>
/// Holds its constructor arguments and adds no behavior of its own.
/// </summary>
public class CUpdateManager
{
    public UpdateBase m_updateBase;
    public PelvoRo.UpdateInfo m_updateInfo;
    public int m_gameEnum;
    public string m_version;
    public CUpdateManager(UpdateBase updateBase, PelvoRo.UpdateInfo updateInfo, string version, int gameEnum)
    {
        m_updateBase = updateBase;
        m_updateInfo = updateInfo;
        m_version = version;
        m_gameEnum = gameEnum;
    }
}
