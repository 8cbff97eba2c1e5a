/*
 * Checks Mission objects built by hand, with no game host: each condition's target comes from a
 * base value plus a per-level amount, and completion is kept or cleared on initializing and judged
 * against a GameStats.
 */
using Melmetra.GearJackBH;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Jumps target 10 plus 5 per level, rolls target 3 with no per-level amount, so the rolls
    /// target stays 3 at any level.
    /// </summary>
    private static Mission Source()
    {
        var m = new Mission { Id = "m_jump", Name = "Jumper" };
        m.Conditions.Add(new MissionCondition { StatsName = "jumps", StatsType = StatsType.Run, BaseValue = 10, ValuePerLevel = 5 });
        m.Conditions.Add(new MissionCondition { StatsName = "rolls", StatsType = StatsType.Run, BaseValue = 3 });
        return m;
    }

    [Fact]
    public void TargetsComeFromTheBaseAndLevelWithoutCompounding()
    {
        Mission source = Source();
        var mission = new Mission();
        mission.Copy(source);

        // Two calls at level 2 still give 10 + 5 × (2 − 1) = 15, not 20. The target is recomputed
        // from the base each time.
        mission.Initialize(2, true);
        mission.Initialize(2, true);

        Assert.Equal(15, mission.Conditions[0].Value);
        Assert.Equal(3, mission.Conditions[1].Value);
        Assert.Equal(0, source.Conditions[0].Value);
    }

    [Fact]
    public void OnlyResetClearsCompletion()
    {
        var mission = new Mission();
        mission.Copy(Source());
        mission.IsCompleted = true;

        mission.Initialize(2, false);
        Assert.True(mission.IsCompleted);
        mission.Initialize(2, true);
        Assert.False(mission.IsCompleted);
    }

    [Fact]
    public void CheckCompletesWhenEveryConditionIsMet()
    {
        var mission = new Mission();
        mission.Copy(Source());
        mission.Initialize(1, true);
        var stats = new GameStats();

        stats.Add("jumps", 10, StatsType.Run);
        Assert.False(mission.Check(stats));
        stats.Add("rolls", 3, StatsType.Run);
        Assert.True(mission.Check(stats));
        // Check still answers true after the run's stats are cleared.
        stats.ResetRunStats();
        Assert.True(mission.Check(stats));
    }
}
