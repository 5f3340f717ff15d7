using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The engine stand-in and the game's systems are single-threaded singletons: run tests one at a time,
// in the same order on every machine (by class, then by test name), as each starts from the state the last left.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("TestSetup", "SkyWar.Tests")]
[assembly: TestCaseOrderer("TestSetup", "SkyWar.Tests")]

public class TestSetup : ITestCollectionOrderer, ITestCaseOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
    {
        return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
    }

    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
    {
        return testCases.OrderBy(t => t.DisplayName, StringComparer.Ordinal);
    }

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
