using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// How many of each token the player has collected, by token name.
    /// </summary>
    public class Tokens
    {
        public Dictionary<string, int> Counts = new Dictionary<string, int>();

        public void Add(string name, int count)
        {
            int current;
            Counts.TryGetValue(name, out current);
            Counts[name] = current + count;
        }
    }
}
