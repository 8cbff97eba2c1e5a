using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// The missions the player is on.
    /// </summary>
    public class Missions
    {
        public List<Mission> Active = new List<Mission>();
    }
}
