/*
 * Tests the save system against a new temporary folder each time. A fresh load gives the defaults,
 * and a saved game reads back the same: settings, score, owned items, talents, stats of each type,
 * a mission and the next reward date. Test parallelization is off for the whole assembly, so tests
 * that set this static path and the shared save never run at once.
 */
using System;
using System.IO;
using Melmetra.GearJackBH;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveSystemTests
{
    /// <summary>
    /// Points the save at a new empty folder and loads from it (a fresh game).
    /// </summary>
    public static string FreshSave()
    {
        // A GUID-named folder under the temp path keeps each call apart from every other. The path
        // must be set before InitializeOrLoad reads from it.
        string dir = Path.Combine(Path.GetTempPath(), "gj-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineHost.PersistentDataPath = dir;
        SaveSystem.InitializeOrLoad();
        return dir;
    }

    [Fact]
    public void NewGameHasSoundOnLevelOneAndNothingOwned()
    {
        FreshSave();
        Assert.True(SaveSystem.Settings.AudioEnabled && SaveSystem.Settings.MusicEnabled);
        Assert.Equal(1, SaveSystem.Player.Level);
        Assert.Equal(string.Empty, SaveSystem.Armors.CurrentEquipped);
        Assert.Empty(SaveSystem.Armors.Owned);
        Assert.Empty(SaveSystem.Missions.Active);
    }

    [Fact]
    public void SavedGameIsReadBack()
    {
        string dir = FreshSave();
        SaveSystem.Settings.MusicEnabled = false;
        SaveSystem.Score.Best = 1234;
        SaveSystem.Armors.Owned.Add("c_ninja", 1);
        SaveSystem.Armors.CurrentEquipped = "c_ninja";
        SaveSystem.Taunts.Owned.Add("t_dance", 1);
        SaveSystem.Talents.AddTalent("t_lucky_gear", 2);
        SaveSystem.Inventory.AddItem("keys", 3);
        SaveSystem.Inventory.Tokens.Add("token_a", 2);
        SaveSystem.Stats.Add("jumps", 5, StatsType.Run);
        SaveSystem.Stats.Add("mine_cart", 2, StatsType.Mission);
        SaveSystem.Stats.Add("games", 7, StatsType.General);
        var mission = new Mission { Id = "m_jump", Name = "Jumper", IsCompleted = true };
        mission.Conditions.Add(new MissionCondition { StatsName = "jumps", StatsType = StatsType.Run, Value = 30 });
        SaveSystem.Missions.Active.Add(mission);
        DateTime next = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        SaveSystem.SavedData.Adverts.NextRewardDate = next;
        SaveSystem.SaveGame();

        Assert.True(File.Exists(Path.Combine(dir, "save.json")));
        // Loading again from the same folder replaces the in-memory data with what save.json
        // holds.
        SaveSystem.InitializeOrLoad();

        Assert.False(SaveSystem.Settings.MusicEnabled);
        Assert.Equal(1234, SaveSystem.Score.Best);
        Assert.Equal("c_ninja", SaveSystem.Player.Armors.CurrentEquipped);
        Assert.True(SaveSystem.Taunts.Owned.ContainsKey("t_dance"));
        Assert.Equal(2, SaveSystem.Talents.GetTalentLevel("t_lucky_gear"));
        Assert.Equal(3, SaveSystem.Inventory.GetItem("keys"));
        Assert.Equal(2, SaveSystem.Inventory.Tokens.Counts["token_a"]);
        // The 5 jumps added as a Run stat read back under the Game type, while the mission and
        // general stats read back under their own types.
        Assert.Equal(5, SaveSystem.Stats.Get("jumps", StatsType.Game));
        Assert.Equal(2, SaveSystem.Stats.Get("mine_cart", StatsType.Mission));
        Assert.Equal(7, SaveSystem.Stats.Get("games"));
        Mission loaded = Assert.Single(SaveSystem.Missions.Active);
        Assert.True(loaded.IsCompleted);
        Assert.Equal(30, loaded.Conditions[0].Value);
        Assert.Equal(StatsType.Run, loaded.Conditions[0].StatsType);
        // The loaded date is converted to UTC before comparing, so the check holds whatever kind
        // the loaded value carries.
        Assert.Equal(next, SaveSystem.SavedData.Adverts.NextRewardDate.ToUniversalTime());
    }
}
