/*
 * Plays runs through the game host as a user would. Play only builds the level, and Start spawns
 * the player and plays a 3 s cutscene with input off. After that, controls, the glide and the
 * grind are read from the player's state machine. Pause freezes the player and the recording, and
 * Resume waits out a countdown. Restart ends the run and begins another, Home returns to the menu,
 * and the last test opens the level scene alone.
 */
using UnityEngine;
using Xunit;

/// <summary>A run from Play and Start, the controls, movement, pause and recording, a development start.</summary>
public class RunTests : RunFixture
{
    [Fact]
    public void PlayThenStartRunsFromTheRespawnThroughTheCutscene()
    {
        Launch(9);
        Assert.Contains("Level Generated", Run("click Play"));
        Assert.Equal(GameState.Idle, Game);
        // Play builds the level only; no player exists until Start.
        Assert.Null(Player);

        string start = Run("click Start");
        Assert.Contains("Changing Game State To: Started", start);
        Assert.Contains("[GUI] Main Camera: Cutscene", start);
        Assert.Equal("000 - Player", Player.name);
        // The player spawns within 1 unit ahead of the Respawn marker, with input off while the
        // cutscene plays.
        Assert.InRange(X - GameObject.Find("Respawn").transform.position.x, 0, 1);
        Assert.False(GameManager.Input.Enabled);

        string cutscene = Run("wait 3");
        foreach (string prop in new[] { "Verme", "Pianta", "Explosion" })
            Assert.NotNull(GameObject.Find(prop));
        Assert.True(GameManager.Input.Enabled);
        // After the 3 s cutscene the camera follows the player and its animator is off.
        Assert.Same(Player.transform, PlatformCamera.Instance.Target);
        Assert.False(PlatformCamera.Instance.GetComponent<Animator>().enabled);

        int score = int.Parse(Label(cutscene, "Run Score"));
        string run = RunTo(55);
        Assert.True(int.Parse(Label(run, "Run Score")) > score + 50);
        Assert.True(int.Parse(Label(run, "Run Gears")) >= 5);
    }

    [Fact]
    public void JumpDoubleJumpAirflipRollAndSneakChangeStateAndCount()
    {
        Launch(5);
        Start();
        RunTo(0);
        Run("press jump");
        Assert.Equal("JKJumpState", State);
        Run("wait 0.1", "release jump", "wait 0.1", "press jump", "release jump");
        // A second press while still airborne counts as one double jump. The airflip flag is set
        // only by the later press held for 0.3 s.
        Assert.Equal(1, RunStat("d_jumps"));
        Assert.False(Player.Animator.GetBool("Airflip"));
        Run("wait 1.2", "press jump", "wait 0.3");
        Assert.True(Player.Animator.GetBool("Airflip"));
        Run("release jump", "wait 1.2", "press roll");
        Assert.Equal("JKRollState", State);
        Run("wait 0.3", "release roll", "wait 0.1");
        Assert.Equal("JKRunState", State);
        float speed = Player.Speed;
        Run("press sneak");
        Assert.Equal("JKSneakState", State);
        // Sneaking cuts the speed to 0.166 of the running speed, compared to two decimal places.
        Assert.Equal(speed * 0.166f, Player.Speed, 2);
        Run("wait 0.3", "release sneak");
        Assert.Equal("JKRunState", State);
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { RunStat("jumps"), RunStat("d_jumps"), RunStat("rolls"), RunStat("sneaks") });
    }

    /// <summary>Seed 5: a cliff (its top x 56.5-60, 3.5 up), then a hill going down from x 91.</summary>
    [Fact]
    public void GlideOffTheCliffThenFallLandAndGrindDownTheHill()
    {
        Launch(5);
        Start();
        RunTo(58.5f);
        Run("press sneak");
        // Holding sneak from x 58.5, near the cliff's edge, goes from sneaking into a sneaking
        // fall. The copter shows and gravity drops from 20 to 20 / 16 = 1.25.
        Assert.Equal(new[] { "JKSneakState", "JKFallSneakState" }, States(1.6f));
        Assert.True(Player.SuitController.Copter.activeSelf);
        Assert.Equal(20f / 16, Player.Gravity);

        Run("release sneak");
        // Letting go ends the glide: the player falls, lands and runs again, with the copter
        // hidden and gravity back at 20.
        Assert.Equal(new[] { "JKFallingState", "JKLandingState", "JKRunState" }, States(1.5f));
        Assert.False(Player.SuitController.Copter.activeSelf);
        Assert.Equal(20f, Player.Gravity);

        RunTo(91);
        Assert.Contains("JKGrindState", States(1.2f));
    }

    [Fact]
    public void PauseResumesAfterTheCountdownRestartsAndGoesHomeWhileRecording()
    {
        Launch(5);
        Start();
        string pause = Run("click Pause");
        Assert.Contains("[Everyplay] PauseRecording()", pause);
        Assert.Contains("[GUI] GUI: Pause", pause);
        float x = X;
        Run("wait 1");
        // While paused, the player's x does not change over a second of waiting.
        Assert.Equal(x, X);

        Assert.Contains("[Everyplay] ResumeRecording()", Run("click Resume"));
        Run("wait 2.5");
        // After Resume the player stays put through 2.5 s of countdown and moves within the next
        // second, by which time the countdown object is gone.
        Assert.Equal(x, X);
        Run("wait 1");
        Assert.True(X > x);
        Assert.Null(GameObject.Find("CountDown"));

        string restart = Run("click Pause", "click Pause Restart", "wait 1.5");
        Assert.Contains("[Everyplay] SetMetadata(score, ", restart);
        // Restart sends the score metadata and goes to Over, then Idle. Only after Idle does
        // recording stop and start again, and the run ends up Started.
        int idle = restart.IndexOf("Changing Game State To: Idle");
        Assert.True(idle > restart.IndexOf("Changing Game State To: Over"));
        Assert.Contains("[Everyplay] StopRecording()", restart.Substring(idle));
        Assert.Contains("[Everyplay] StartRecording()", restart.Substring(idle));
        Assert.Equal(GameState.Started, Game);

        string home = Run("click Pause", "click Pause Home", "wait 3");
        Assert.Contains("[Everyplay] StopRecording()", home);
        Assert.Contains("[GUI] GUI: Show Main Menu", home);
        Assert.Equal(GameState.Idle, Game);
        Assert.Contains("Start", Host.Buttons());
    }

    [Fact]
    public void LevelSceneAloneMakesTheManagerAndANormalLaunchDropsTheInitializer()
    {
        // Opening the Start scene alone creates the manager and an Initializer. Start then begins
        // a run that takes the player past x -35 within a second.
        Host = new GameHost(Dir, 0, "Start");
        Assert.NotNull(GameObject.Find("000 - Manager"));
        Assert.NotNull(GameObject.Find("Initializer"));
        Assert.Contains("Changing Game State To: Started", Run("click Start", "wait 1"));
        Assert.True(X > -35);

        Launch(0);
        Run("click Play");
        Assert.Null(GameObject.Find("Initializer"));
        // A normal launch afterwards removes the Initializer and leaves exactly one GameManager.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }
}
