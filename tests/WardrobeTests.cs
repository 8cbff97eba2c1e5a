/*
 * Drives the costumes and taunts windows through the host. The first test buys one costume in each
 * currency, then equips and takes one off while watching its grid check mark. The second walks
 * every costume in the data, comparing its price label and checking that only its own currency
 * pays. The third buys and equips taunts with gears and expects an Error sound once the gears run
 * out. Checked reads a button's check mark.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The costumes and taunts windows and the rules they rest on.</summary>
public class WardrobeTests : HostFixture
{
    /// <summary>Whether the grid button's check mark shows (what: Costume or Taunt).</summary>
    static bool Checked(string what, string button)
    {
        // The check mark is found under the window's table object by button name; GameObject.Find
        // finds only active objects, so the table must be showing.
        return GameObject.Find(what + " Table").transform.Find(button).Find(what + " Check").GetComponent<UISprite>().enabled;
    }

    [Fact]
    public void CostumesAreBoughtInEachCurrencyEquippedAndTakenOff()
    {
        Launch();
        // The three credited amounts are expected to equal the first three costumes' prices, since
        // each purchase must empty its own currency.
        Unibiller.CreditBalance("gears", 1500);
        Unibiller.CreditBalance("stars", 15);
        Unibiller.CreditBalance("tokens", 10);
        Run("click Talents", "click Costumes Tab");
        string[] currencies = { "gears", "stars", "tokens" };
        for (int i = 0; i < 3; i++)
        {
            // Button 000i pays in currencies[i]: gears, then stars, then tokens.
            Run("click 000" + i, "click Buy Costume");
            Assert.Equal(0, Balance(currencies[i]));
            Assert.Contains("Equip Costume", Host.Buttons());
        }
        Assert.Equal(3, SaveSystem.Armors.Owned.Count);

        Run("click 0001", "click Equip Costume");
        Assert.Equal("c_eskimo", SaveSystem.Armors.CurrentEquipped);
        Assert.True(Checked("Costume", "0001"));
        Assert.Contains("Take Off", Host.Buttons());

        Run("click Take Off");
        // Taking the costume off leaves an empty id equipped and clears its check mark.
        Assert.Equal(string.Empty, SaveSystem.Armors.CurrentEquipped);
        Assert.False(Checked("Costume", "0001"));
        Assert.Contains("Equip Costume", Host.Buttons());
    }

    [Fact]
    public void EachCostumeShowsItsDataPriceAndOnlyItsCurrencyPays()
    {
        Launch();
        Unibiller.CreditBalance("gears", 100000);
        Unibiller.CreditBalance("stars", 1000);
        List<Costume> costumes = GameManager.DB.CostumeData.Costumes;
        Run("click Talents", "click Costumes Tab");
        for (int i = 0; i < costumes.Count; i++)
        {
            // The 000# format pads to four digits, so index 5 clicks 0005 and index 12 clicks
            // 0012.
            Run("click " + i.ToString("000#"));
            Assert.Equal(costumes[i].Cost.ToString(), Text("Costume Cost"));
            Run("click Buy Costume");
            // No tokens are credited in this test, so each token costume must be refused with the
            // Error sound and stay unowned.
            bool tokens = costumes[i].Currency == CurrencyType.Tokens;
            Assert.Equal(!tokens, SaveSystem.Armors.Owned.ContainsKey(costumes[i].Id));
            if (tokens)
                Assert.Equal("Error", Sound);
        }
        // Costumes priced in Credits are paid from the gears balance, so gears fall by exactly
        // their summed costs.
        Assert.Equal(100000 - costumes.Where(c => c.Currency == CurrencyType.Credits).Sum(c => c.Cost), Balance("gears"));
        Assert.Equal(1000 - costumes.Where(c => c.Currency == CurrencyType.Stars).Sum(c => c.Cost), Balance("stars"));
    }

    [Fact]
    public void TauntsAreBoughtWithGearsAndEquipped()
    {
        Launch();
        Unibiller.CreditBalance("gears", 1500);
        Run("click Talents", "click Taunts Tab", "click 0000");
        Assert.Equal("500", Text("Taunt Cost"));
        // Once bought and equipped, the taunt shows neither its buy nor its equip button.
        Run("click Buy Taunt", "click Equip Taunt");
        Assert.Equal("Wave", SaveSystem.Taunts.CurrentEquipped);
        Assert.DoesNotContain("Buy Taunt", Host.Buttons());
        Assert.DoesNotContain("Equip Taunt", Host.Buttons());

        Run("click 0001", "click Buy Taunt", "click Equip Taunt");
        Assert.Equal("Dance", SaveSystem.Taunts.CurrentEquipped);
        Assert.True(Checked("Taunt", "0001"));
        Assert.False(Checked("Taunt", "0000"));
        // The second taunt takes the remaining 1000 gears, and its check mark replaces the first
        // one's.
        Assert.Equal(0, Balance("gears"));

        Run("click 0002", "click Buy Taunt");
        // With no gears left the third taunt is refused with the Error sound and stays unowned.
        Assert.Equal("Error", Sound);
        Assert.False(SaveSystem.Taunts.Owned.ContainsKey("Flex"));
    }
}
