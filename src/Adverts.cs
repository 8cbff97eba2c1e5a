using System;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// When the daily rewarded videos are granted again (UTC).
    /// </summary>
    public class Adverts
    {
        public DateTime NextRewardDate = DateTime.MinValue;
    }
}
