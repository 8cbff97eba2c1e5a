/*
 * Drives the talents window through the host with commands such as clicking the four-digit grid
 * buttons. The first test buys two talents with gears and checks the cost label after each
 * purchase, the MAX label at the top level and an Error sound when gears fall short. It then
 * reloads the save to confirm the levels were kept. The second test recomputes each level's price
 * from the talent data and relaunches midway to show that price and levels survive a new launch.
 */
using Xunit;

/// <summary>The talents window and the cost rule it rests on.</summary>
public class TalentTests : HostFixture
{
    [Fact]
    public void TalentsAreBoughtWithGearsUpToMaxAndSaved()
    {
        Launch();
        Unibiller.CreditBalance("gears", 3000);
        Assert.Equal("300", Label(Run("click Talents", "click 0004"), "Talent Cost"));
        string bought = Run("click Buy Talent");
        // After one purchase the same talent's price moves from 300 to 600 and the wallet drops
        // from 3000 to 2700.
        Assert.Equal("600", Label(bought, "Talent Cost"));
        Assert.Equal("2700", Label(bought, "Wallet Gears"));

        // Buying this 2500 talent leaves 200 gears; the label then reads MAX and the buy button is
        // gone.
        Assert.Equal("2500", Label(Run("click 0003"), "Talent Cost"));
        Assert.Equal("MAX", Label(Run("click Buy Talent"), "Talent Cost"));
        Assert.DoesNotContain("Buy Talent", Host.Buttons());

        // With 200 gears left this purchase is refused: only the Error sound plays and the balance
        // stays 200.
        Run("click 0000", "click Buy Talent");
        Assert.Equal("Error", Sound);
        Assert.Equal(200, Balance("gears"));

        SaveSystem.InitializeOrLoad();
        Assert.Equal(1, SaveSystem.Talents.GetTalentLevel("t_magnet"));
        Assert.Equal(1, SaveSystem.Talents.GetTalentLevel("t_cheap_parts"));
        Assert.False(SaveSystem.Talents.OwnTalent("t_second_chance"));
    }

    [Fact]
    public void CostAtEachLevelFollowsTheDataAcrossALaunch()
    {
        Launch();
        Talent data = GameManager.DB.TalentData.Talents.Find(t => t.Id == "t_breaker");
        Unibiller.CreditBalance("gears", 100000);
        Run("click Talents", "click 0008");
        for (int level = 0; level < data.Levels; level++)
        {
            // Relaunching at level 2 checks that levels bought before the launch still set the
            // price; the talents window has to be opened again afterwards.
            if (level == 2)
            {
                Launch();
                Run("click Talents");
            }
            // The price grows linearly and is capped: with Cost 300, CostMulti 300 and MaxCost
            // 1000, levels 0 to 3 would cost 300, 600, 900 and 1000.
            int cost = System.Math.Min(data.Cost + data.CostMulti * level, data.MaxCost);
            Run("click 0008");
            Assert.Equal(cost.ToString(), Text("Talent Cost"));
            int before = Balance("gears");
            Run("click Buy Talent");
            Assert.Equal(before - cost, Balance("gears"));
        }
        Run("click 0008");
        Assert.Equal("MAX", Text("Talent Cost"));
        Assert.Equal(data.Levels, SaveSystem.Talents.GetTalentLevel("t_breaker"));
    }
}
