/*
 * Plays seeded levels through the host to check what kills the player and what saves a run. Trap
 * sets, solid walls and abysses kill, and each trap piece needs its own move held for its own
 * time. A shield, the breaker talent and second chance each keep a run alive, and the Save Me
 * window appears two seconds after death. Save Me is paid in stars at a rising price, with one
 * star off from cheap parts, or once per run by video. Game over credits the wallet, records the
 * best score, submits leaderboards and reloads the level on restart or home.
 */
using Melmetra.GearJackBH;
using UnityEngine;
using Xunit;

/// <summary>Traps and death, Save Me, game over.</summary>
public class TrapTests : RunFixture
{
    /// <summary>
    /// The start level's trap set hangs over x -7 (a jump meets it); seed 4's breakable wall at x 10
    /// is solid; seed 5 (medium) has an abyss from x 52.
    /// </summary>
    [Fact]
    public void TrapsAndFallsKillThenSaveMeComesAfterTwoSeconds()
    {
        Launch(0);
        Start();
        // Starting from x -9, a 0.3 second jump carries the player into the trap set that hangs
        // over x -7.
        RunTo(-9);
        Run("press jump", "wait 0.3", "release jump");
        Assert.Equal(GameState.Death, Game);
        Assert.NotNull(GameObject.Find("Death Acid(Clone)"));
        // The death moves the camera rig off its zero local position.
        Assert.NotEqual(Vector3.zero, GameObject.Find("Camera Rig").transform.localPosition);
        // Save Me must not show 1.5 seconds after death but must show by 2 seconds.
        Assert.DoesNotContain("GUI: Save Me", Run("wait 1.5"));
        Assert.Contains("[GUI] GUI: Save Me", Run("wait 0.5"));

        Launch(4);
        Start(GameDifficulty.Impossible);
        RunTo(20);
        Assert.False(Player.Alive);
        // Death at the solid wall leaves the player between x 8 and 10, short of the wall at 10.
        Assert.InRange(X, 8, 10);

        Launch(5);
        Start(GameDifficulty.Medium);
        RunTo(80);
        Assert.False(Player.Alive);
        // A fall into the abyss is shown by the player ending below y -30.
        Assert.True(Player.transform.position.y < -30);
    }

    /// <summary>Roll through the tunnel, jump the worm, sneak past the monster; or die there.</summary>
    [Theory]
    [InlineData(3, GameDifficulty.Medium, "Tunnel", 10, "roll", 1.6, "tunnels")]
    [InlineData(3, GameDifficulty.Medium, "Tunnel", 10, null, 0, "tunnel_deaths")]
    [InlineData(10, GameDifficulty.Hard, "Worm", 12, "jump", 0.15, null)]
    [InlineData(10, GameDifficulty.Hard, "Worm", 12, null, 0, null)]
    [InlineData(3, GameDifficulty.Hard, "Sneak", 13, "sneak", 4.5, null)]
    [InlineData(3, GameDifficulty.Hard, "Sneak", 13, null, 0, "w_monsters")]
    public void TrapsNeedTheirMove(int seed, GameDifficulty difficulty, string piece, float at, string move, double hold, string stat)
    {
        Launch(seed);
        Start(difficulty);
        // Each tested piece sits at x 0 in its seeded level, so the at positions are measured from
        // it.
        Assert.Equal(0, Piece(piece).position.x);
        RunTo(at);
        if (move != null)
            Run("press " + move, "wait " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture), "release " + move);
        Run("wait 2");
        // The player survives exactly when the move is made.
        Assert.Equal(move != null, Player.Alive);
        if (stat != null)
            Assert.Equal(1, SaveSystem.Stats.Get(stat, StatsType.Pickup));
    }

    /// <summary>A shield (seed 8: x 58) saves from the pit (x 94); the breaker talent breaks the wall; second chance.</summary>
    [Fact]
    public void ShieldBreakerAndSecondChanceSaveTheRun()
    {
        Launch(8);
        Start();
        RunTo(60);
        Assert.True(Player.Shield.IsEnabled);
        // Crossing the pit at x 94 with the shield up reaches the Teleporting state; the shield is
        // spent on the way.
        Assert.Contains("Changing Game State To: Teleporting", RunTo(100));
        Assert.True(Player.Alive);
        Assert.False(Player.Shield.IsEnabled);

        Launch(2);
        // Button 8 is the breaker talent's slot in the talents grid; it is bought to level 5 here.
        BuyTalent(8, 5);
        Start(GameDifficulty.Impossible);
        float wall = Piece("Breakable").position.x + 10;
        // The player is placed 8 units before the wall so the run meets it at once.
        Player.PlaceTo(new Vector3(wall - 8, -20, 0));
        RunTo(wall + 2);
        Assert.True(Player.Alive);
        Assert.NotNull(GameObject.Find("Debris(Clone)"));
        // With the wall broken, the player still dies further on, by x wall + 12.
        RunTo(wall + 12);
        Assert.False(Player.Alive);

        Launch(5);
        // Slot 0 is bought to level 5 for second chance.
        BuyTalent(0, 5);
        Start();
        RunTo(-9);
        int deaths = Total("deaths");
        Assert.Contains("Changing Game State To: Teleporting", Run("press jump", "wait 0.3", "release jump"));
        Assert.True(Player.Alive);
        // The death count staying the same shows the rescue was not recorded as a death.
        Assert.Equal(deaths, Total("deaths"));
    }

    /// <summary>Seed 7: a pit at x 12, then (after a save) the desert, whose trap set hangs over x -7.</summary>
    [Fact]
    public void SaveMeByStarsDoublesThePriceAndCheapPartsTakesOneOff()
    {
        Launch(7);
        // Slot 3 is bought once for cheap parts; with 2 stars credited, the two saves in this run
        // leave 0.
        BuyTalent(3, 1);
        Unibiller.CreditBalance("stars", 2);
        Start();
        string first = RunTo(20) + Run("wait 2.5");
        Assert.Equal("x1", Label(first, "Save Me Cost"));
        string saved = Run("click Save Me");
        Assert.Contains("[Unibill] DebitBalance(stars, 1) -> 1", saved);
        Assert.Contains("Changing Game State To: Saved", saved);
        // Each paid save doubles the multiplier: 2 after the first save, 4 after the second.
        Assert.Equal(2, WindowSaveMe.CostMultiplier);

        Run("wait 1.5");
        Assert.Equal("Desert", GameManager.CurrentLevel.Name);
        RunTo(-9);
        Run("press jump", "wait 0.3", "release jump");
        Assert.False(Player.Alive);
        Run("wait 2.5");
        Assert.Equal("x1", Text("Save Me Cost")); // the price is 2 now; cheap parts takes one star off
        Assert.Contains("[Unibill] DebitBalance(stars, 1) -> 0", Run("click Save Me"));
        Assert.Equal(4, WindowSaveMe.CostMultiplier);
        // The second save also leads into Teleporting.
        Assert.Equal(GameState.Teleporting, Game);
    }

    /// <summary>Seed 10: the pit at x 12, then the ice level, whose trap set hangs over x -7.</summary>
    [Fact]
    public void SaveMeByVideoOnceThenTheCountdownEndsTheRun()
    {
        Launch(10);
        SaveSystem.Stats.Set("teleports", 9); // lifetime; the game over adds the run's one teleport
        Start();
        RunTo(20);
        Run("wait 2.5");
        string video = Run("click Save Me Video");
        Assert.Contains("[Ads] Show", video);
        Assert.Contains("Changing Game State To: Saved", video);

        Run("wait 1.5");
        RunTo(-9);
        Run("press jump", "wait 0.3", "release jump", "wait 2.5");
        Assert.Contains("Save Me", Host.Buttons());
        // After one video save, only the paid button is offered.
        Assert.DoesNotContain("Save Me Video", Host.Buttons());
        // With no choice made, 4 more seconds of countdown end the run in the Over state and open
        // Game Over.
        string over = Run("wait 4");
        Assert.Contains("Changing Game State To: Over", over);
        Assert.Contains("[GUI] GUI: Game Over", over);
        string score = Run("wait 1");
        Assert.Contains("[GUI] GUI: Score", score);
        // Nine lifetime teleports plus this run's one give 10.
        Assert.Equal(10, Total("teleports"));
        Assert.Contains("[PlayGames] unlockAchievement(ach_teleporter)", score);
    }

    /// <summary>Seed 0: two runs end in the pit near x 15, the second with fewer points.</summary>
    [Fact]
    public void GameOverCreditsTheWalletKeepsTheBestAndReloadsOnRestartOrHome()
    {
        Launch(0);
        Start();
        RunTo(-4);
        Run("press jump", "release jump");
        // Waiting 8 seconds lets the Game Over and Score screens finish and the wallet get
        // credited.
        string over = RunTo(20) + Run("wait 8");
        ScoreManager score = GameManager.Score;
        Assert.Contains("[Unibill] CreditBalance(gears, " + score.Gears + ")", over);
        Assert.Equal(score.Gears, Balance("gears"));
        Assert.Equal(score.FinalScore.ToString(), Label(over, "Final Score"));
        Assert.Equal("New-Record", Find<UISprite>("Result").spriteName);
        // The best score is read from the None table and matches the final score of this first
        // run.
        Assert.Equal(score.FinalScore, SaveSystem.Stats.Get("best_score", StatsType.None));
        foreach (string board in new[] { "DISTANCE", "GEARS", "TELEPORTS" })
            Assert.Contains("[PlayGames] submitScore(LEADERBOARD_" + board + "_ID_PLACEHOLDER, ", over);
        Assert.Contains("[PlayGames] unlockAchievement(ach_first_game)", over);
        Assert.Equal(1, Total("jumps"));
        // After game over the run's jumps have moved into the totals and the run counter is back
        // to 0.
        Assert.Equal(0, RunStat("jumps"));
        int best = score.FinalScore;

        string restart = Run("click Restart", "wait 1");
        Assert.Contains("Changing Game State To: Idle", restart);
        Assert.Contains("Level Generated", restart);
        Assert.Equal(GameState.Started, Game);
        over = RunTo(20) + Run("wait 8");
        Assert.True(score.FinalScore < best);
        Assert.Equal("Your-Result", Find<UISprite>("Result").spriteName);
        // Without a new best, no DISTANCE leaderboard submission appears in this run's log, and
        // the stored best stays the first run's score.
        Assert.DoesNotContain("DISTANCE", over);
        Assert.Equal(best, SaveSystem.Score.Best);

        string home = Run("click Home", "wait 2");
        // Going home regenerates the level and shows the main menu while the state stays Idle.
        Assert.Contains("Level Generated", home);
        Assert.Contains("[GUI] GUI: Show Main Menu", home);
        Assert.Equal(GameState.Idle, Game);
    }
}
