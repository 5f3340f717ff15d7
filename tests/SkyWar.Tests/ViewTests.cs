/*
 * Boot creates the boot scene only when none exists, and each test calls it first. WindowPaths
 * scans the game's C# sources for window paths, and the prewarm test marks a path as failed on any
 * of three signs: a thrown exception, a logged lookup error, or a missing window. The remaining
 * tests check the login window's defaults after loading the Login scene, and round-trip a packed
 * BattleLog through zlib.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using SkyWarProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Views: every window path that the code names loads through ResourceManager and builds with the
// lookups of its window class; the start reaches the login window from its scene.
public class ViewTests
{
    static void Boot()
    {
        if (GameRoot.Instance == null)
            Player.CreateBootScene();
    }

    // The window paths named in the game's calls and constants.
    static string[] WindowPaths()
    {
        var src = Path.Combine(AssetLoader.ProjectRoot, "002_SkyWarProto", "src");
        // Group 1 takes the literal first argument of OpenWindow or PreWarm. Group 2 takes any
        // string literal containing _window, so constants count too. Paths containing
        // building_window_base are dropped, then duplicates are removed and the rest sorted.
        var call = new Regex("(?:OpenWindow|PreWarm)\\s*\\(\\s*\"([\\w/]+)\"|\"([\\w/]*_window\\w*)\"");
        return Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
            .SelectMany(f => call.Matches(File.ReadAllText(f)).Cast<Match>())
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
            .Where(p => !p.Contains("building_window_base"))
            .Distinct().OrderBy(p => p).ToArray();
    }

    static string CaptureLog(Action action)
    {
        // Console output goes to a StringWriter and is restored in finally, so a throwing action
        // never leaves the console redirected.
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void EveryNamedWindowPathBuildsWithAllItsLookups()
    {
        Boot();
        var paths = WindowPaths();
        Assert.Contains("zhuchangjing/major_interface_window", paths);
        var lookupErrors = new Regex("\\[Exception\\]|no window at path|doesn't have match script|RegistBtnAction get a|tr is null|tr == null|cannot find a module|prefab at path is null");
        var failed = paths.Where(path =>
        {
            // A thrown exception counts as a failure instead of ending the query, so the list
            // names every bad path.
            try { return lookupErrors.IsMatch(CaptureLog(() => TCoreSystem<UISys>.Instance.PreWarm(path))) || TCoreSystem<UISys>.Instance.GetWindow(path) == null; }
            catch (Exception) { return true; }
        }).ToList();

        Assert.Empty(failed);
    }

    [Fact]
    public void TheLoginSceneOpensTheLoginWindowOnTheLocalServer()
    {
        Boot();
        TCoreSystem<SceneMgr>.Instance.LoadScene("Login");
        Assert.True(EngineLoop.RunUntil(() => TCoreSystem<UISys>.Instance.GetWindow("login_ui_window") is HandleLoginWindow w && w.m_open, 5));

        var login = TCoreSystem<UISys>.Instance.GetWindow("login_ui_window");
        Assert.Equal("127.0.0.1", login.GetComponent<HandleLoginWindow>().dropDown.options[0].text);
        Assert.Equal("Guest", login.transform.Find("Channel/Visitor/Text").GetComponent<Text>().text);
        Assert.NotNull(TCoreSystem<UISys>.Instance.UICamera);
    }

    [Fact]
    public void AZlibCompressedBattleLogUnpacksAndACutOneFails()
    {
        var log = new BattleLog();
        log.astbatOrder.Add(new BatOrder { ceLogType = 3, unindex = 513 });
        // 1 << 16 gives 65536 bytes, used only as room to pack into. Only the GetUsedSize bytes
        // are compressed.
        var buf = new byte[1 << 16];
        var writer = new DrWriteBuf(buf, buf.Length);
        log.pack(writer);
        Func<int, System.Collections.Generic.List<sbyte>> zip = size =>
        {
            var zipped = new MemoryStream();
            using (var z = new DeflaterOutputStream(zipped))
                z.Write(buf, 0, size);
            return zipped.ToArray().Select(b => (sbyte)b).ToList();
        };

        var got = new BattleLog();
        Assert.True(got.DecompressBattleLog(zip(writer.GetUsedSize())));
        Assert.Equal(513, got.astbatOrder.Single().unindex);
        // Dropping the last two packed bytes before compressing yields a well-formed zlib stream
        // holding a cut log, and DecompressBattleLog must reject it.
        Assert.False(new BattleLog().DecompressBattleLog(zip(writer.GetUsedSize() - 2)));
    }
}
