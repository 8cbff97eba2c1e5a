using System.Collections.Generic;

/// <summary>
/// Draws each added item once per round, weighted by rarity, then refills for the next round.
/// </summary>
public class ShuffleBag
{
    private readonly List<IShuffable> items = new List<IShuffable>();
    private readonly List<int> left = new List<int>();

    public void Add(IShuffable item)
    {
        items.Add(item);
        left.Add(items.Count - 1);
    }

    /// <summary>
    /// Index (in the order of Add) of an item not yet drawn this round; rareScale multiplies
    /// the weight of the rarer items (1 = as listed).
    /// </summary>
    public int Get(float rareScale)
    {
        if (left.Count == 0)
        {
            for (int i = 0; i < items.Count; i++)
                left.Add(i);
        }

        int pick = Utility.ChooseByRarity(left.ConvertAll(i => items[i].GetRarity()), rareScale);
        int index = left[pick];
        left.RemoveAt(pick);
        return index;
    }
}
