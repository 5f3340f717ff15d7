// Stand-in for the update server (the CDN behind Constants.UPDATE_URL and M_CDN_URL), not the
// real one. "/update/<UPDATE_CONFIG_FILE>" answers the update config (the game's UpdateConfig as
// JSON); "/cdn/<base>/<platform>/<version>/Table.zip" answers the table package of the published
// version, built at request time from the shipped tables (StreamingAssets/TableData/en) in the
// form TableLoader reads from AvailablePath/Table: one protobuf ResXxxList.bytes per table.
// The published version is env SKYWAR_PUBLISHED_VERSION, else the client's own
// (Constants.RESS_VERSION), so nothing newer is offered unless it is set.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using ProtoBuf;
using UnityEngine;

public static class UpdateRoutes
{
    static string Published
    {
        get
        {
            string version = Environment.GetEnvironmentVariable("SKYWAR_PUBLISHED_VERSION");
            return string.IsNullOrEmpty(version) ? Constants.RESS_VERSION : version;
        }
    }

    /// <summary>Answers a request under /update/ or /cdn/ (true); anything else is left to the caller (false).</summary>
    public static bool Serve(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        byte[] body;
        if (path == "/update/" + Constants.UPDATE_CONFIG_FILE)
            body = Encoding.UTF8.GetBytes(Config());
        else if (path.StartsWith("/cdn/"))
            body = path.EndsWith("/" + Published + "/Table.zip") ? TableZip() : null;
        else
            return false;
        Console.WriteLine("UpdateRoutes: " + path + " -> " + (body == null ? "404" : body.Length + " bytes"));
        if (body == null)
            ctx.Response.StatusCode = 404;
        else
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
        return true;
    }

    static string Config()
    {
        var config = new UpdateConfig
        {
            publishedVersion = Published,
            packageVersion = Constants.RESS_VERSION,
            packageUrl = "",
            packageDesc = "",
            forceUpdate = false,
        };
        config.resInfos.Add(new UpdateConfig.ResInfo { type = "Table", versionInfo = new UpdateConfig.VersionInfo { resVersion = Published } });
        return LitJson.JsonMapper.ToJson(config);
    }

    /// <summary>Converts each shipped table with TableLoader's own JSON reader, writes it as protobuf, zips the folder.</summary>
    static byte[] TableZip()
    {
        string work = Path.Combine(Path.GetTempPath(), "skywar-update-" + Guid.NewGuid().ToString("N"));
        string dir = Path.Combine(work, "Table");
        Directory.CreateDirectory(dir);
        MethodInfo fromJson = typeof(TableLoader).GetMethod("FromJson", BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            foreach (string file in Directory.GetFiles(Application.streamingAssetsPath + "/TableData/en", "*.json"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                Type list = typeof(TableLoader).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(IExtensible).IsAssignableFrom(t));
                if (list == null)
                    continue;
                try
                {
                    object table = fromJson.Invoke(null, new object[] { list, LitJson.JsonMapper.ToObject(File.ReadAllText(file)) });
                    using (Stream stream = File.Create(Path.Combine(dir, name + ".bytes")))
                        Serializer.NonGeneric.Serialize(stream, table);
                }
                catch (Exception e)
                {
                    Console.WriteLine("UpdateRoutes: table " + name + " left out: " + (e.InnerException ?? e).Message);
                }
            }
            CFileTools.FastZipCompress(dir);
            return File.ReadAllBytes(dir + ".zip");
        }
        finally
        {
            Directory.Delete(work, true);
        }
    }
}
