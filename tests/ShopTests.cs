/*
 * Drives the shop through the game host. It covers a product's details and a purchase that answers
 * unpaid, and social links that pay 200 gears each, once. It covers three free stars a day from
 * watched videos, with a counter and a notification. It also checks that two notifications queue
 * and show one after the other. NextRewardDate in the saved adverts data decides when the free
 * stars return.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The shop, the free star and the notifications and the 24 h window.</summary>
public class ShopTests : HostFixture
{
    const string StarNote = "You got a free star!";

    [Fact]
    public void ProductIsShownAndBuyingAnswersUnpaidAndCanBeRetried()
    {
        Launch();
        string shown = Run("click Shop", "click gears_pack_1");
        Assert.Equal("Bag of Gears", Label(shown, "Shop Title"));
        Assert.Equal("1000 gears", Label(shown, "Shop Description"));
        Assert.Equal("$0.99", Label(shown, "Shop Cost"));
        string tries = Run("click Buy Product", "click Buy Product");
        // Each press tries the purchase again, and each answers failed (unpaid) with no gears
        // credited.
        Assert.Equal(2, Regex.Matches(tries, @"initiatePurchase\(gears_pack_1\) -> failed \(unpaid\)").Count);
        Assert.Equal(0, Balance("gears"));
    }

    [Fact]
    public void FacebookAndTwitterEachPay200GearsOnce()
    {
        Launch();
        Run("click Shop");
        UnityEngine.Object.FindObjectsOfType<ShopWindow>()[0].gameObject.SendMessage("OnApplicationPause", true); // an earlier pause
        foreach (string site in new[] { "Facebook", "Twitter" })
        {
            int before = Balance("gears");
            // Clicking a site opens a link, and confirming pays 200 gears within 1.5 s. Clicking
            // the site again shows no buy button, so it pays only once.
            Assert.Contains("[Application] OpenURL(http", Run("click " + site, "click Buy Product", "wait 1.5"));
            Assert.Equal(before + 200, Balance("gears"));
            Run("click " + site);
            Assert.DoesNotContain("Buy Product", Host.Buttons());
        }
        Launch();
        Run("click Shop", "click Facebook");
        Assert.DoesNotContain("Buy Product", Host.Buttons());
        // After a relaunch both rewards stay claimed: 200 + 200 = 400 gears and no buy button.
        Assert.Equal(400, Balance("gears"));
    }

    [Fact]
    public void FreeStarGivesThreeStarsWithCounterAndNotification()
    {
        Launch();
        for (int left = 3; left > 0; left--)
        {
            Assert.Equal("(" + left + "/3)", Label(Run("click Free Star"), "Stars Left"));
            Run("click Watch Video", "wait 1.5");
            Assert.Equal(StarNote, Text("Notification Text"));
            // Each watched video adds one star: after the first of three the balance is 4 − 3 = 1,
            // after the last it is 3.
            Assert.Equal(4 - left, Balance("stars"));
            Run("wait 1.5");
        }
        // With no free stars left the window does not open, the error sound plays and the balance
        // stays 3.
        Assert.DoesNotContain("GUI: Gratis", Run("click Free Star"));
        Assert.Equal("Error", Sound);
        Assert.Equal(3, Balance("stars"));
    }

    [Fact]
    public void FreeStarsComeBackOnlyWhenTheDayIsOver()
    {
        Launch();
        DateTime first = DateTime.UtcNow;
        for (int i = 0; i < 3; i++)
            Run("click Free Star", "click Watch Video");
        DateTime next = SaveSystem.SavedData.Adverts.NextRewardDate;
        // The next reward date is 24 h after the third claim, so it lies between 24 h after the
        // test began and 24 h after now.
        Assert.InRange(next, first.AddHours(24), DateTime.UtcNow.AddHours(24));

        Launch();
        Assert.DoesNotContain("GUI: Gratis", Run("click Free Star"));
        // With the date a second in the past, opening and closing the options is followed by the
        // counter showing 3/3 again.
        SaveSystem.SavedData.Adverts.NextRewardDate = DateTime.UtcNow.AddSeconds(-1);
        Run("click Options", "click Close Options");
        Assert.Equal("(3/3)", Label(Run("click Free Star"), "Stars Left"));
    }

    [Fact]
    public void NotificationsAreShownOneAtATime()
    {
        Launch();
        Run("click Free Star", "click Watch Video", "click Shop", "click gears_pack_1");
        Unibiller.StandInCompletePurchase("gears_pack_1");
        Assert.Equal(1000, Balance("gears"));
        double star = -1, thanks = -1;
        // Samples the notification text every 0.5 s for 8 s, keeping the time each message first
        // appears.
        for (int i = 1; i <= 16; i++)
        {
            string text = Label(Run("wait 0.5"), "Notification Text");
            if (text == StarNote && star < 0)
                star = i * 0.5;
            if (text == "Thanks for your purchase!" && thanks < 0)
                thanks = i * 0.5;
        }
        // The purchase thanks shows at least 2 s after the star note, so it waited for the first
        // to end. After 8 s no notification is left.
        Assert.True(star > 0 && thanks - star >= 2, "star at " + star + " s, thanks at " + thanks + " s");
        Assert.Null(UnityEngine.GameObject.Find("Notification"));
    }
}
