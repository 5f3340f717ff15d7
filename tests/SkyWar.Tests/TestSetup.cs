using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in and the game's systems are single-threaded singletons: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // Each test run keeps its PlayerPrefs and downloads in a folder of its own, so a player run's
    // prefs (auto-login, the opening story) don't change what a test sees.
    [ModuleInitializer]
    internal static void Init()
    {
        string data = Path.Combine(Path.GetTempPath(), "skywar-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("SKYWAR_DATA", data);
    }
}
