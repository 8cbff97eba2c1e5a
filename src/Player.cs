using System;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// The player's level and costumes.
    /// </summary>
    public class Player
    {
        public int Level = 1;
        public Armors Armors = new Armors();

        /// <summary>
        /// Raises the level by levels, never past maxLevel.
        /// </summary>
        public void LevelUp(int levels, int maxLevel)
        {
            Level = Math.Min(Level + levels, maxLevel);
        }
    }
}
