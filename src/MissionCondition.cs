namespace Melmetra.GearJackBH
{
    /// <summary>
    /// One goal of a mission: the stat StatsName of kind StatsType must reach Value. Value is
    /// BaseValue plus ValuePerLevel for each player level above 1.
    /// </summary>
    [System.Serializable]
    public class MissionCondition
    {
        public string StatsName;
        public StatsType StatsType = StatsType.Global;
        public int Value;
        public int BaseValue;
        public int ValuePerLevel;
    }
}
