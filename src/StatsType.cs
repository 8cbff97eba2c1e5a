namespace Melmetra.GearJackBH
{
    /// <summary>
    /// Kind of a stat. Run and Game count the current run, Mission counts toward the active
    /// missions, every other kind is a lifetime total (see GameStats).
    /// </summary>
    public enum StatsType
    {
        Normal,
        Global,
        None,
        General,
        Zone,
        Teleport,
        Pickup,
        Mission,
        Game,
        Run,
        Special,
        Gems,
        Tokens,
        Amount,
        Boolean,
        LastMatch,
        Service
    }
}
