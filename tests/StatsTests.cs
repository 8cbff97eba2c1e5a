/*
 * Checks how GameStats routes counters by StatsType. The asserts show Game and Teleport adds
 * landing in the Run table and Gems adds showing under Game, while the default Get reads a
 * separate table. General, Amount and Global reach one shared table, and Mission stays apart. Each
 * reset clears only its own table, and a Game Over handled by MissionManager folds the run into
 * the totals once.
 */
using System.Runtime.CompilerServices;
using Melmetra.GearJackBH;
using Xunit;

public class StatsTests
{
    [Fact]
    public void TypePicksTheTableForAddSetAndGet()
    {
        var stats = new GameStats();
        stats.Add("jumps", 2, StatsType.Run);
        stats.Add("jumps", 1, StatsType.Game);
        stats.Add("mine_cart", 1, StatsType.Mission);
        stats.Set("adsCount", 3, StatsType.Amount);
        stats.Add("magnets", 2, StatsType.Gems);
        stats.Add("teleports", 1, StatsType.Teleport);

        // The run reads 3 here: Run's 2 plus Game's 1.
        Assert.Equal(3, stats.Get("jumps", StatsType.Run));
        // Gems adds show under Game but not under the default read on the next line.
        Assert.Equal(2, stats.Get("magnets", StatsType.Game));
        Assert.Equal(0, stats.Get("magnets"));
        // The Teleport add shows in the Run table but not in LastMatch.
        Assert.Equal(1, stats.Get("teleports", StatsType.Run));
        Assert.Equal(0, stats.Get("teleports", StatsType.LastMatch));
        Assert.Equal(0, stats.Get("jumps", StatsType.Global));
        Assert.Equal(1, stats.Get("mine_cart", StatsType.Mission));
        Assert.Equal(0, stats.Get("mine_cart", StatsType.Run));
        // The value Set under Amount reads back under Global.
        Assert.Equal(3, stats.Get("adsCount", StatsType.Global));
        // A key never written reads 0 rather than failing.
        Assert.Equal(0, stats.Get("never"));
    }

    [Fact]
    public void ResetsClearOnlyTheirOwnTable()
    {
        var stats = new GameStats();
        stats.Add("jumps", 2, StatsType.Run);
        stats.Add("mine_cart", 1, StatsType.Mission);
        stats.Add("games", 4, StatsType.General);

        stats.ResetRunStats();
        Assert.Equal(0, stats.Get("jumps", StatsType.Run));
        Assert.Equal(1, stats.Get("mine_cart", StatsType.Mission));

        stats.ResetMissionStats();
        Assert.Equal(0, stats.Get("mine_cart", StatsType.Mission));
        // The General add is read back under Global and survives both resets.
        Assert.Equal(4, stats.Get("games", StatsType.Global));
    }

    [Fact]
    public void GameOverFoldsTheRunIntoTheTotalsOnce()
    {
        SaveSystemTests.FreshSave();
        // The Game Over handler is expected to act on SaveSystem's stats, so the test writes to
        // that same instance.
        GameStats stats = SaveSystem.Stats;
        stats.Add("jumps", 10);
        stats.Add("jumps", 4, StatsType.Run);
        stats.Add("rolls", 2, StatsType.Game);
        stats.Add("stars", 3, StatsType.Gems);
        // GetUninitializedObject creates the manager without running its constructor or field
        // initializers, leaving every field at its default; only the state handler is exercised.
        var missions = (MissionManager)RuntimeHelpers.GetUninitializedObject(typeof(MissionManager));

        missions.OnGameStateChanged(new GameStateChanged(GameState.Over));
        // The second Over must not add again: jumps stays 14 (10 plus the run's 4), not 18.
        missions.OnGameStateChanged(new GameStateChanged(GameState.Over));

        Assert.Equal(14, stats.Get("jumps"));
        Assert.Equal(2, stats.Get("rolls"));
        Assert.Equal(3, stats.Get("stars"));
        Assert.Equal(0, stats.Get("jumps", StatsType.Run));
    }
}
