using System.Collections.Generic;
using Melmetra.GearJackBH;

/// <summary>
/// Named counters in three tables picked by the stat's type: the current run (Run, Game, Gems,
/// Teleport), the active missions (Mission) and the lifetime totals (every other type).
/// </summary>
public class GameStats
{
    public Dictionary<string, int> Run = new Dictionary<string, int>();
    public Dictionary<string, int> Missions = new Dictionary<string, int>();
    public Dictionary<string, int> Totals = new Dictionary<string, int>();

    private Dictionary<string, int> Table(StatsType type)
    {
        if (type == StatsType.Run || type == StatsType.Game || type == StatsType.Gems || type == StatsType.Teleport)
            return Run;
        return type == StatsType.Mission ? Missions : Totals;
    }

    public void Add(string name, int value, StatsType type = StatsType.Global)
    {
        Table(type)[name] = Get(name, type) + value;
    }

    public void Set(string name, int value, StatsType type = StatsType.Global)
    {
        Table(type)[name] = value;
    }

    /// <summary>
    /// 0 for a stat never counted.
    /// </summary>
    public int Get(string name, StatsType type = StatsType.Global)
    {
        int value;
        Table(type).TryGetValue(name, out value);
        return value;
    }

    public void ResetRunStats()
    {
        Run.Clear();
    }

    public void ResetMissionStats()
    {
        Missions.Clear();
    }
}
