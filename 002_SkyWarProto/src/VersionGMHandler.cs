/*
 * Handles "version": with no arguments it lists the base, package and published versions, one per
 * line; "clean" deletes the version file; any other argument returns null, so nothing is printed.
 */
using UnityEngine;
using SkyWarProto;
using zenrelin;

using System.Text;

public class VersionGMHandler : IClientGMHandler
{
    public string GetCmd()
    {
        return "version";
    }

    public GMCmdResult HandleGMCommand(params string[] parameters)
    {
        if (parameters == null || parameters.Length == 0)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("BaseVersion:" + Version.Instance.GetVersion(VersionType.Base));
            sb.AppendLine("PackageVersion:" + Version.Instance.GetVersion(VersionType.PackageVersion));
            sb.AppendLine("PublishedVersion:" + Version.Instance.GetVersion(VersionType.PublishedAppVersion));
            return new GMCmdResult(sb.ToString());
        }
        else
        {
            string cmd = parameters[0];
            if (cmd == "clean")
            {
                string file = Version.GetVersionFilePath();
                // File.Delete does nothing when the file is absent, but throws if its directory
                // does not exist.
                System.IO.File.Delete(file);
                return new GMCmdResult("Done.");
            }
        }
        return null;
    }
}
