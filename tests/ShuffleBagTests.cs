/*
 * Checks the reward shuffle bag and the rarity rule behind it. Bag fills a bag with one Reward per
 * given rarity, in argument order, so draw indices match argument positions. The first test
 * expects every round of draws to hand out each index once and then start over. The second expects
 * rarer items to come up less often, and Get's scale argument to lift a rare item's share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShuffleBagTests
{
    private static ShuffleBag Bag(params ItemRarity[] rarities)
    {
        var bag = new ShuffleBag();
        foreach (ItemRarity rarity in rarities)
            bag.Add(new Reward { Rarity = rarity });
        return bag;
    }

    [Fact]
    public void EachItemComesOnceARoundThenTheBagRefills()
    {
        EngineHost.Seed(1);
        ShuffleBag bag = Bag(ItemRarity.Common, ItemRarity.Uncommon, ItemRarity.Rare, ItemRarity.Epic);
        for (int round = 0; round < 5; round++)
        {
            // Sorting a round's four draws lets one assertion accept any order as long as the
            // round is a permutation of 0 to 3; five rounds in a row show the bag refilling once
            // it is empty.
            var drawn = Enumerable.Range(0, 4).Select(i => bag.Get(1f)).OrderBy(i => i);
            Assert.Equal(new[] { 0, 1, 2, 3 }, drawn);
        }
    }

    [Fact]
    public void RarerItemsAreDrawnLessAndTheScaleRaisesThem()
    {
        EngineHost.Seed(2);
        var elements = new List<LevelElement>
        {
            new LevelElement { Rarity = ItemRarity.Common },
            new LevelElement { Rarity = ItemRarity.Epic }
        };
        int epics = Enumerable.Range(0, 9000).Count(i => Utility.ChooseElementByRarity(elements) == 1);
        // The range brackets about 1000 epics in 9000 draws, roughly one in nine.
        Assert.InRange(epics, 700, 1300);

        // A fresh two-item bag per draw means only its first pick counts; scale 8 lifts the epic
        // to about half, near 2000 of 4000.
        int scaled = Enumerable.Range(0, 4000).Count(i => Bag(ItemRarity.Common, ItemRarity.Epic).Get(8f) == 1);
        Assert.InRange(scaled, 1700, 2300);
    }
}
