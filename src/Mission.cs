using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
    /// <summary>
    /// A mission or achievement: completed once every condition is met.
    /// </summary>
    [System.Serializable]
    public class Mission
    {
        public string Id;
        public string Name;
        public bool IsCompleted;
        public List<MissionCondition> Conditions = new List<MissionCondition>();

        /// <summary>
        /// Takes a deep copy of source.
        /// </summary>
        public void Copy(Mission source)
        {
            Id = source.Id;
            Name = source.Name;
            IsCompleted = source.IsCompleted;
            Conditions = new List<MissionCondition>();
            foreach (MissionCondition c in source.Conditions)
            {
                Conditions.Add(new MissionCondition
                {
                    StatsName = c.StatsName,
                    StatsType = c.StatsType,
                    Value = c.Value,
                    BaseValue = c.BaseValue,
                    ValuePerLevel = c.ValuePerLevel
                });
            }
        }

        /// <summary>
        /// Sets the targets for the player level from the bases; reset clears IsCompleted.
        /// </summary>
        public void Initialize(int level, bool reset)
        {
            foreach (MissionCondition c in Conditions)
            {
                c.Value = c.BaseValue + c.ValuePerLevel * (level - 1);
            }

            if (reset)
            {
                IsCompleted = false;
            }
        }

        /// <summary>
        /// Marks the mission completed when every condition is met; returns IsCompleted.
        /// </summary>
        public bool Check(GameStats stats)
        {
            if (!IsCompleted)
            {
                IsCompleted = Conditions.TrueForAll(c => stats.Get(c.StatsName, c.StatsType) >= c.Value);
            }

            return IsCompleted;
        }
    }
}
