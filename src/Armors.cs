using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// Owned costumes or taunts by id, and the one equipped (empty when none).
    /// </summary>
    public class Armors
    {
        public string CurrentEquipped = string.Empty;
        public Dictionary<string, int> Owned = new Dictionary<string, int>();
    }
}
