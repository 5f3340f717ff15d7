/*
 * Supplies table-resource locations to BaseUpdateExecutor: a CDN URL built from base version,
 * platform number, resource version and type, a local zip path, and an unzip folder named Table.
 */
using UnityEngine;

using EZFun;

public class TableUpdateExecutor : BaseUpdateExecutor 
{
    public TableUpdateExecutor() { }

    public override string GetUpdateType()
    {
        return "Table";
    }

    protected override string GetDownloadUrl(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context)
    {
		// The base URL is concatenated with no separator, so Constants.M_CDN_URL must end with a
		// slash.
		string url = Constants.M_CDN_URL + 
			context.BaseVersion + "/" +
			(int)context.BasePlatform + "/" +
			info.versionInfo.resVersion + "/" +
			info.type + ".zip";

        return url;
    }

    protected override string GetDownloadPath(UpdateConfig.ResInfo info, GameUpdateSys.UpdateContext context)
    {
        return EZFunTools.AvailablePath + "/" + info.type + ".zip";
    }

    protected override string GetUnzipDir()
    {
		return EZFunTools.AvailablePath + "/" + GetUpdateType();
    }
}
