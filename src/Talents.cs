using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// The level of each talent the player owns, by id.
    /// </summary>
    public class Talents
    {
        public Dictionary<string, int> Levels = new Dictionary<string, int>();

        public bool OwnTalent(string id)
        {
            return Levels.ContainsKey(id);
        }

        /// <summary>
        /// 0 for a talent not owned.
        /// </summary>
        public int GetTalentLevel(string id)
        {
            int level;
            Levels.TryGetValue(id, out level);
            return level;
        }

        public void AddTalent(string id, int level)
        {
            Levels[id] = level;
        }

        public void ImproveTalent(string id, int levels)
        {
            Levels[id] = GetTalentLevel(id) + levels;
        }
    }
}
