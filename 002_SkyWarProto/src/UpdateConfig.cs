using System.Collections.Generic;

/// <summary>
/// The update config that the update server publishes (JSON, Constants.UPDATE_CONFIG_FILE): the
/// published app version, the newest app package with its link, and the resource packages by type
/// and version.
/// </summary>
public class UpdateConfig
{
    public string publishedVersion;
    public string packageVersion;
    public string packageUrl;
    public string packageDesc;
    public bool forceUpdate;
    public List<ResInfo> resInfos = new List<ResInfo>();

    public class ResInfo
    {
        /// <summary>
        /// The executor's update type, also the package name ("Table" gives Table.zip).
        /// </summary>
        public string type;
        public VersionInfo versionInfo;
    }

    public class VersionInfo
    {
        public string resVersion;
    }
}
