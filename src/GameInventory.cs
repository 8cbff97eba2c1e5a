using System;
using System.Collections.Generic;
using Melmetra.GearJackBH;

/// <summary>
/// Counts of the items the player holds (keys, golden keys) and the tokens collected.
/// </summary>
public class GameInventory
{
    public Dictionary<string, int> Items = new Dictionary<string, int>();
    public Tokens Tokens = new Tokens();

    /// <summary>
    /// 0 for an item never held.
    /// </summary>
    public int GetItem(string name)
    {
        int count;
        Items.TryGetValue(name, out count);
        return count;
    }

    public void AddItem(string name, int count)
    {
        Items[name] = GetItem(name) + count;
    }

    /// <summary>
    /// Removes up to count; the count never goes below 0.
    /// </summary>
    public void RemoveItem(string name, int count)
    {
        Items[name] = Math.Max(0, GetItem(name) - count);
    }

    public void SetItem(string name, int count)
    {
        Items[name] = count;
    }
}
