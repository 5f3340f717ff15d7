/*
 * Reads the shipped tables through the shared TableLoader.Instance and the game systems built on
 * it. The tests cover lookups by key, by composite key and by a generated field map. Two tests
 * create their own TableLoader, so those loads start from a new instance.
 */
using System.IO;
using ProtoBuf;
using Xunit;
using zenrelin;

// Config tables: the shipped data in StreamingAssets/TableData/en read through TableLoader.
public class TableTests
{
    [Fact]
    public void BuildingUpgradeRowIsFoundByItsCompositeKeyAndAMissingLevelIsNull()
    {
        var buildings = TCoreSystem<BuildingSys>.Instance;
        // GetUpgradeCfgID builds the key from building 18 and level 2. The row found has ID 18002,
        // while level 99 finds no row.
        var row = TableLoader.Instance.GetEntry<ResBuildingUpgradeList>(buildings.GetUpgradeCfgID(18, 2)) as ResBuildingUpgrade;

        Assert.Equal(18002, row.ID);
        Assert.Equal(10000, row.cost[0].id);
        Assert.Null(TableLoader.Instance.GetEntry<ResBuildingUpgradeList>(buildings.GetUpgradeCfgID(18, 99)));
    }

    [Fact]
    public void TextFillsItsPlaceholdersAndAMissingIdIsMarked()
    {
        Assert.Equal("Requires Headquarters Lv 3.", TextData.GetText(100011, "3"));
        Assert.Equal("[NO LABEL]99", TextData.GetText(99));
    }

    [Fact]
    public void PveLevelsKeepFileOrderAndTheBossIsAHero()
    {
        var levels = TCoreSystem<PveLevelSys>.Instance.GetLevelsInChapter(1);

        Assert.Equal(new[] { 1, 2 }, levels.ConvertAll(l => l.ID));
        Assert.Equal("Brutus", levels[0].GetBoss().Name);
    }

    [Fact]
    public void CommandCentreLevelsGiveTheTroopLimits()
    {
        var troops = TCoreSystem<TroopSys>.Instance;

        Assert.Equal(2, troops.GetUnlockLevel(2));
        Assert.Equal(2, troops.GetSystemMaxTroop());
    }

    [Fact]
    public void MapByFieldKeepsTheFirstRowOfAValue()
    {
        // GenMap indexes ResResOutputList by itemid under the given map name. Where rows share an
        // itemid the first one is expected to win, and an itemid with no row maps to null.
        TableLoader.Instance.GenMap<ResResOutputList>("ResId_Map_Building", "itemid");

        Assert.Equal(10001, (TableLoader.Instance.GetEntryFromMap("ResId_Map_Building", 10001) as ResResOutput).ID);
        Assert.Null(TableLoader.Instance.GetEntryFromMap("ResId_Map_Building", 10020));
    }

    [Fact]
    public void HotUpdatedTableIsReadBeforeTheShippedOne()
    {
        string dir = Path.Combine(EZFunTools.AvailablePath, "Table");
        string file = Path.Combine(dir, "ResMailList.bytes");
        var patched = new ResMailList();
        patched.list.Add(new ResMail { ID = 1, title = "Patched", name = "System", content = "", day = 1 });
        Directory.CreateDirectory(dir);
        using (var stream = File.Create(file))
        {
            Serializer.Serialize(stream, patched);
        }
        try
        {
            Assert.Equal("Patched", (new TableLoader().GetEntry<ResMailList>(1) as ResMail).title);
        }
        finally
        {
            // The patched file is deleted even when the assertion fails, so later loaders read the
            // shipped table again.
            File.Delete(file);
        }
    }

    [Fact]
    public void LoadingATableWithNoDataGivesNoTableAndAnError()
    {
        IExtensible table = new ResMailList();
        string error = null;

        new TableLoader().LoadTable<ResWhiteObjectsList>((t, e) => { table = t; error = e; });

        Assert.Null(table);
        Assert.Contains("ResWhiteObjectsList", error);
    }
}
