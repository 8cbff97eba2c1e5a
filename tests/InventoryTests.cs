/*
 * Checks, without the game host, that item counts add up and never drop below zero, that token
 * counts of one name sum, that talent levels start at zero and grow by the amounts given, and that
 * a player's level is capped.
 */
using Melmetra.GearJackBH;
using Xunit;

public class InventoryTests
{
    [Fact]
    public void ItemsNeverGoBelowZero()
    {
        var inventory = new GameInventory();
        inventory.AddItem("keys", 2);
        inventory.AddItem("keys", 1);
        Assert.Equal(3, inventory.GetItem("keys"));

        // Removing 5 from 3 must leave 0 rather than -2.
        inventory.RemoveItem("keys", 5);
        Assert.Equal(0, inventory.GetItem("keys"));

        inventory.SetItem("g_keys", 4);
        inventory.RemoveItem("g_keys", 1);
        Assert.Equal(3, inventory.GetItem("g_keys"));
    }

    [Fact]
    public void TokensOfOneNameAddUp()
    {
        var inventory = new GameInventory();
        inventory.Tokens.Add("token_a", 1);
        inventory.Tokens.Add("token_a", 2);
        Assert.Equal(3, inventory.Tokens.Counts["token_a"]);
    }

    [Fact]
    public void TalentsAreOwnedLevelledAndImproved()
    {
        var talents = new Talents();
        Assert.False(talents.OwnTalent("t_score_boost"));
        Assert.Equal(0, talents.GetTalentLevel("t_score_boost"));

        talents.AddTalent("t_score_boost", 1);
        talents.ImproveTalent("t_score_boost", 2);
        Assert.True(talents.OwnTalent("t_score_boost"));
        Assert.Equal(3, talents.GetTalentLevel("t_score_boost"));
    }

    [Fact]
    public void LevelUpStopsAtTheMaximum()
    {
        var player = new Player();
        player.LevelUp(1, 99);
        Assert.Equal(2, player.Level);
        // From level 2, adding 5 would reach 7, so the expected 4 is the second argument acting as
        // a cap.
        player.LevelUp(5, 4);
        Assert.Equal(4, player.Level);
    }
}
