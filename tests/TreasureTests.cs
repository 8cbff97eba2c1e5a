using Xunit;

/// <summary>
/// The treasure window. No level runs from the menu here, so the run's end is driven as the
/// game does it: the Death state (Save Me after 2 s), the Save Me countdown, then Game Over.
/// </summary>
public class TreasureTests : HostFixture
{
    int Keys(string kind)
    {
        return SaveSystem.Inventory.GetItem(kind);
    }

    /// <summary>Opens the chest, lets the reward show, closes it; gives the keys the reward added.</summary>
    int OpenAndClose()
    {
        Run("click Chest", "wait 1");
        int gained = Find<UISprite>("Treasure Icon").spriteName == "Key" ? int.Parse(Text("Treasure Quantity").Substring(1)) : 0;
        Run("click Chest", "wait 1");
        return gained;
    }

    [Fact]
    public void ChestOpensWithTheGoldenKeyFirstThenKeysAndCashesKeys()
    {
        Launch();
        SaveSystem.Inventory.AddItem("g_keys", 1);
        SaveSystem.Inventory.AddItem("keys", 3);
        GameManager.Instance.ChangeGameState(GameState.Death);
        Assert.Contains("GUI: Save Me", Run("wait 2.5"));
        Assert.Contains("GUI: Treasure", Run("wait 4.5"));
        Assert.Equal("Icon-Golden-Key", Find<UISprite>("Key Icon").spriteName);
        Assert.DoesNotContain("Cash Keys", Host.Buttons());

        int gained = OpenAndClose();
        Assert.Equal(0, Keys("g_keys"));
        Assert.Equal(3 + gained, Keys("keys"));
        Assert.Equal("Key", Find<UISprite>("Key Icon").spriteName);

        int keys = Keys("keys");
        keys += OpenAndClose() - 1;
        Assert.Equal(keys, Keys("keys"));

        int gears = GameManager.Score.Gears;
        string cashed = Run("click Cash Keys", "wait 1");
        Assert.Equal(0, Keys("keys"));
        Assert.Equal(gears + 25 * keys, GameManager.Score.Gears);
        Assert.Contains("GUI: Score", cashed);
        Assert.Equal((gears + 25 * keys).ToString(), Label(cashed, "Final Gears"));
    }
}
