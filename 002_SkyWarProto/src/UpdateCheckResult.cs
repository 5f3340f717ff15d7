using System.Collections.Generic;

/// <summary>
/// What GameUpdateSys.CheckUpdate found newer than this client.
/// </summary>
public class UpdateCheckResult
{
    public bool NeedUpdate { get; set; }

    public bool IsForceUpdate { get; set; }

    public bool IsPackageUpdateAvailable { get; set; }

    public bool IsResourceUpdateAvailable { get; set; }

    public string PackageUpdateDesc { get; set; }

    public string PackageUpdateUrl { get; set; }

    public string PublishedVersion { get; set; }

    /// <summary>
    /// The resource packages to update, in config order.
    /// </summary>
    public List<UpdateConfig.ResInfo> ResInfos { get; private set; }

    public UpdateCheckResult()
    {
        ResInfos = new List<UpdateConfig.ResInfo>();
    }
}
