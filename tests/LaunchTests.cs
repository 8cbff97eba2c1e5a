/*
 * Runs the game through the test host with the commands a user would type, then checks what it
 * printed, showed and saved. The checks cover the startup output, the talents, costumes and taunts
 * grids, the first three missions, the sign-in gates on leaderboards, achievements and Game
 * Center, and the statistics and wallet labels. Each test gets its own save folder from
 * HostFixture. The two launches in the last test therefore share saved state, while every other
 * test starts fresh.
 */
using System.Collections.Generic;
using System.Linq;
using Melmetra.GearJackBH;
using UnityEngine;
using Xunit;

/// <summary>Launch, the main menu's plain windows, quitting and a second launch.</summary>
public class LaunchTests : HostFixture
{
    /// <summary>
    /// Grid cells are the buttons whose names start with "00", such as 0000 and 0004 below, so
    /// window buttons like Close Talents are not counted.
    /// </summary>
    int GridButtons()
    {
        return Host.Buttons().Count(b => b.StartsWith("00"));
    }

    [Fact]
    public void LaunchShowsLogoFillsGridsAndSavesThreeMissions()
    {
        Host = new GameHost(Dir);
        Assert.Contains("[Unibill] Initialise -> SUCCESS", Host.Startup);
        Assert.Contains("[GUI] GUI: Logo", Host.Startup);
        // The two sign-in lines must appear next to each other, in this order.
        Assert.Contains("[PlayGames] isSignedIn() -> False\n[PlayGames] authenticate() -> not signed in", Host.Startup);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("[GUI] GUI: Show Main Menu", Run("wait 3"));

        Run("click Talents");
        Assert.Equal(GameManager.DB.TalentData.Talents.Count, GridButtons());
        Run("click Costumes Tab");
        Assert.Equal(GameManager.DB.CostumeData.Costumes.Count, GridButtons());
        Run("click Taunts Tab");
        Assert.Equal(GameManager.DB.TauntData.Taunts.Count, GridButtons());
        // Coming back to this tab must rebuild the grid to the talent count rather than keep the
        // taunt cells.
        Run("click Talents Tab");
        Assert.Equal(GameManager.DB.TalentData.Talents.Count, GridButtons());

        // These are taken from the data before the missions window opens, to compare with what a
        // later load returns.
        List<string> firstThree = GameManager.DB.MissionData.Elements.Take(3).Select(m => m.Id).ToList();
        string shown = Run("click Close Talents", "click Missions");
        for (int i = 0; i < 3; i++)
        {
            MissionCondition c = SaveSystem.Missions.Active[i].Conditions[0];
            Assert.Equal(c.BaseValue, c.Value);
            // The label must end with zero progress over the goal, for example "0[-]/5)" for a
            // value of 5.
            Assert.EndsWith("0[-]/" + c.Value + ")", Label(shown, "Mission " + (i + 1) + " Text"));
        }
        // Loading again must bring back the saved missions rather than pick new ones.
        SaveSystem.InitializeOrLoad();
        Assert.Equal(firstThree, SaveSystem.Missions.Active.Select(m => m.Id).ToList());
    }

    [Fact]
    public void LeaderboardsAndAchievementsAskForSignInFirst()
    {
        string start = Launch();
        Assert.Equal("G. PLAY", Label(start, "Leaderboards Label"));
        Assert.Equal("Icon-google-play", Find<UISprite>("Leaderboards").spriteName);
        foreach (string button in new[] { "Leaderboards", "Achievements" })
        {
            // Each click must start authentication and must not open the board.
            string said = Run("click " + button);
            Assert.Contains("[PlayGames] authenticate", said);
            Assert.DoesNotContain("[PlayGames] show", said);
        }
        Run("click Shop");
        Assert.Equal("Icon-GooglePlay", Find<UISprite>("Store Badge").spriteName);
    }

    [Fact]
    public void GameCenterAsksForSignInAndReportsNothingWithoutIt()
    {
        Launch();
        GameCenterManager.Instance.Initialize();
        GameCenterManager.Instance.ReportScore("board", 10);
        GameCenterManager.Instance.ShowLeaderboardUI();
        string said = Run("wait 0");
        Assert.Contains("[Social] Authenticate() -> False", said);
        Assert.Contains("Failed to authenticate", said);
        Assert.Contains("ERROR: GameCenter user not authenticated", said);
        // The Social stub prints a ReportScore( or ShowLeaderboardUI line on every call, so their
        // absence shows that neither call reached it.
        Assert.DoesNotContain("ReportScore(", said);
        Assert.DoesNotContain("ShowLeaderboardUI", said);
    }

    [Fact]
    public void StatisticsAndWalletLabelsShowTheSavedValues()
    {
        string start = Launch();
        // The label may get its text at startup or during the wait, so both outputs are searched.
        Assert.False(string.IsNullOrEmpty(Label(start + Host.Startup, "Init Tips")));
        Assert.DoesNotContain("init_tips", Host.Startup);
        SaveSystem.Stats.Add("jumps", 42);
        SaveSystem.Stats.Set("best_score", 1234, StatsType.None);
        Unibiller.CreditBalance("gears", 75);
        string stats = Run("click Statistics");
        // Values are padded to six digits: 42 shows as 000042 and 1234 as 001234.
        Assert.Equal("Jumps: 000042", Label(stats, "Stat jumps"));
        Assert.Equal("Best score: 001234", Label(stats, "Stat best_score"));
        Assert.Equal("75", Label(Run("click Close Statistics"), "Wallet Gears"));
    }

    [Fact]
    public void QuitWindowCancelsOrQuits()
    {
        Launch();
        Assert.Contains("GUI: Quit Game", Run("click Exit"));
        Assert.Contains("GUI: Show Main Menu", Run("click Cancel Quit"));
        Assert.False(Host.Quit);
        Run("click Exit", "click Quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void SecondLaunchSeesWhatTheFirstLeft()
    {
        Launch();
        Unibiller.CreditBalance("gears", 2500);
        Unibiller.CreditBalance("stars", 20);
        Run("click Talents", "click 0004", "click Buy Talent", "click Costumes Tab", "click 0000", "click Buy Costume",
            "click Equip Costume", "click Taunts Tab", "click 0000", "click Buy Taunt", "click Equip Taunt",
            "click Close Talents", "click Options", "click Toggle Music", "click Close Options", "click Exit", "click Quit");
        List<string> missions = SaveSystem.Missions.Active.Select(m => m.Id).ToList();
        Assert.True(Host.Quit);

        // Launch builds a new GameHost over the same folder, so it reads what the first run saved.
        string start = Launch();
        // The 2500 gears and 20 stars were credited before the purchases, and 200 gears and all 20
        // stars must remain.
        Assert.Equal("200", Label(start, "Wallet Gears"));
        Assert.Equal("20", Label(start, "Wallet Stars"));
        Assert.Equal(1, SaveSystem.Talents.GetTalentLevel("t_magnet"));
        Assert.Equal("600", Label(Run("click Talents", "click 0004"), "Talent Cost"));
        Run("click Costumes Tab", "click 0000");
        Assert.Contains("Take Off", Host.Buttons());
        Assert.Equal("c_ninja", SaveSystem.Armors.CurrentEquipped);
        Assert.Equal("Wave", SaveSystem.Taunts.CurrentEquipped);
        Assert.Equal(missions, SaveSystem.Missions.Active.Select(m => m.Id).ToList());
        Assert.False(SaveSystem.Settings.MusicEnabled);
        Assert.True(GameManager.Audio.BGM.mute);
    }
}
