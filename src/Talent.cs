/*
 * Holds one upgradable stat: its value, per-level increase, cost growth and level cap, plus
 * helpers that format values as text with an optional percent sign. Update applies levels on top
 * of the current numbers, and Copy duplicates every field from another talent.
 */
using UnityEngine;

[System.Serializable]
public class Talent
{
    public string Id = "Talent";
    public string Name = "Talent Name";
    public string Icon;
    public float Value = 0;
    public float ValueIncrease = 1.0f;
    public bool IsPercent = false;
    public int Cost = 500;
    public int CostMulti = 2;
    public int MaxCost = 50000;
    public int Levels = 4;
    public int CurrentLevel = 0;

    public bool IsMax
    {
        get
        {
            // Levels is the cap, and reaching or passing it counts as maxed.
            return CurrentLevel >= Levels;
        }
    }

    /// <summary>
    /// Adds on top of existing values, so calling it twice applies the levels twice. Cost grows by
    /// CostMulti per level: Cost 500 with CostMulti 2 at level 3 gives 506, clamped to MaxCost.
    /// </summary>
    public void Update(int level)
    {
        Value = Value + (ValueIncrease * level);

        for (int i = 0; i < level; i++ )
        {
            Cost = Cost + CostMulti;
        }

        if (Cost > MaxCost)
        {
            Cost = MaxCost;
        }

        // Stores the given level rather than adding it to the current one.
        CurrentLevel = level;
    }

    public string GetValue()
    {
        return IsPercent ? (Value.ToString()+ "%") : Value.ToString();
    }

    public string GetValueIncrease()
    {
        return IsPercent ? (ValueIncrease.ToString() + "%") : ValueIncrease.ToString();
    }

    /// <summary>
    /// Computes the result as a level times ValueIncrease, ignoring Value. With an increase of 1 at
    /// level 2 it returns "3". Once maxed it returns the current level's value, "4" for Levels 4.
    /// </summary>
    public string GetNextValue()
    {
        if (IsMax)
        {
            float next_value = (CurrentLevel * ValueIncrease);

            return IsPercent ? (next_value.ToString() + "%") : next_value.ToString();
        } else
        {
            int next_lvl = CurrentLevel == 0 ? 1: CurrentLevel + 1;
            float next_value = (next_lvl * ValueIncrease);

            return IsPercent ? (next_value.ToString() + "%") : next_value.ToString();
        }
    }

    public void Copy(Talent t)
    {
        this.Id = t.Id;
        this.Name = t.Name;
        this.Icon = t.Icon;
        this.Value = t.Value;
        ValueIncrease = t.ValueIncrease;
        IsPercent = t.IsPercent;
        Cost = t.Cost;
        CostMulti = t.CostMulti;
        MaxCost = t.MaxCost;
        Levels = t.Levels;

        this.CurrentLevel = t.CurrentLevel;
    }

}
