using System.Linq;
using Melmetra.GearJackBH;
using UnityEngine;
using Xunit;

/// <summary>Pickups, teleports, rides, missions, camera, level props, level generation.</summary>
public class LevelTests : RunFixture
{
    /// <summary>
    /// Seed 22: pickups at x 0 and 70 (star +5, key +9.5, magnet +14, shield +18.5, gear doubler +23,
    /// meter doubler +27.5, tokens +32, one drawn at random +37: a big gear, then a rift), gears at x 40
    /// (five, a big one, a coin block at 63).
    /// </summary>
    [Fact]
    public void PickupsPayOutAndPowerUpsRunOut()
    {
        Launch(22);
        BuyTalent(1, 5);
        BuyTalent(4, 1);
        Start();
        ScoreManager score = GameManager.Score;
        int s = score.Score;
        Run("wait 1");
        Assert.Equal(10, score.Score - s);

        Assert.Contains("[Unibill] CreditBalance(stars, 1) -> 1", RunTo(6));
        RunTo(10);
        Assert.Equal(1, SaveSystem.Inventory.GetItem("keys"));
        RunTo(30);
        Assert.True(Player.Magnet.IsEnabled && Player.Shield.IsEnabled && Player.GearDoubler.IsEnabled && Player.MeterDoubler.IsEnabled);
        s = score.Score;
        Run("wait 1");
        Assert.Equal(15, score.Score - s);
        RunTo(40);
        Assert.Equal(1, SaveSystem.Inventory.Tokens.Counts["tokens"]);
        Assert.Equal(2 * 5, score.Gears); // the big gear, doubled

        Transform block = Piece("Gears").Find("Coins Block");
        RunTo(70);
        Assert.True(score.Gears - 10 > 2 * (5 + 5)); // doubled, and the lucky gear talent doubles some again
        Assert.NotNull(Piece("Gears").Find("Item gear").GetComponent<Attract>());
        foreach (Transform coin in block)
            Assert.False(coin.GetComponent<Renderer>().enabled);

        RunTo(110);
        Assert.Equal(GameState.Teleporting, Game);
        Assert.Equal(1, RunStat("rifts"));
        // The magnet (talent: +2 s; picked again at x 84) outlasts the gear doubler picked after it.
        for (int i = 0; i < 600 && Player.GearDoubler.IsEnabled; i++)
            Run("wait 0.034");
        Assert.True(Player.Magnet.IsEnabled);
        Run("wait 2");
        Assert.False(Player.Magnet.IsEnabled);
    }

    [Fact]
    public void TalentLengthensTheFirstPowerUp()
    {
        Launch(5);
        BuyTalent(4, 1);
        Start();
        RunTo(20);
        for (int i = 0; i < 600 && Player.Shield.IsEnabled; i++)
            Run("wait 0.034");
        Assert.True(Player.Magnet.IsEnabled);
    }

    /// <summary>
    /// Seed 105: a run with no input reaches the last block. Seed 16: no pit nor rift in the start
    /// level; the next zone has a rift at x 66.
    /// </summary>
    [Fact]
    public void LevelEndAndRiftTeleportToFasterHarderZones()
    {
        Launch(105);
        Start();
        RunTo(1000);
        Assert.Equal(GameState.Teleporting, Game);
        Assert.True(X >= Piece("Last Block").position.x);

        Launch(16);
        BuyTalent(2, 1);
        Start();
        Assert.Contains("New Level will be: ", RunTo(1000));
        Assert.Equal(GameState.Teleporting, Game);
        Assert.True(X > 0.9f * LevelGenerator.LevelLength);
        Assert.Equal(2, GameManager.Score.Multi);
        int score = GameManager.Score.Score;
        float speed = Player.Speed;
        Assert.Contains("Changing Game State To: Teleported", Run("wait 1.5"));
        Assert.NotEqual(ZoneType.Japan, GameManager.CurrentLevel.Type);
        Assert.True(GameManager.Score.Score >= score + 100);
        Assert.True(Player.Speed > speed);
        Assert.InRange(X, -28, -10);

        // The difficulty follows the multiplier as it was before this teleport: 2 gives medium.
        string zone = GameManager.CurrentLevel.Name;
        RunTo(1000);
        Assert.Equal(1, RunStat("rifts"));
        Assert.Equal(GameDifficulty.Medium, GameManager.Instance.GameDifficulty);
        Assert.Equal(3, GameManager.Score.Multi);
        Run("wait 1.5");
        Assert.NotEqual(zone, GameManager.CurrentLevel.Name);
    }

    /// <summary>Seed 53 (hard): a cart at x 36, a cable at 86, a slide at 176; seed 4: a trick at 8.</summary>
    [Fact]
    public void CartCableSlideAndTrickCarryThePlayer()
    {
        Launch(53);
        Start(GameDifficulty.Hard);
        RunTo(37);
        Assert.Equal("JKCartSlidingState", State);
        Run("press roll");
        Assert.Equal(0.6f, Player.CachedController.height);
        Run("release roll");
        Assert.Equal(1.7f, Player.CachedController.height);
        Assert.Equal(new[] { "JKCartSlidingState", "JKRunState" }, States(3));
        Assert.True(X > 60);

        RunTo(87);
        Assert.Equal("JKSlidingState", State);
        Assert.False(Player.enabled);
        Assert.Contains("JKLandingState", States(3));
        Assert.True(X > 115);

        RunTo(177);
        Assert.Equal("JKSlidingState", State);
        Assert.False(Player.SuitController.Jack.enabled);
        Assert.Contains("JKLandingState", States(2.5f));
        Assert.True(Player.SuitController.Jack.enabled);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Total("m_cart"), Total("c_slide"), Total("slides") });

        Launch(4);
        Start();
        RunTo(9);
        Assert.True(Player.Trick);
        Run("wait 0.4");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Player.transform.position.y > -16);
        Run("wait 1.5");
        Assert.True(Fov > 63);
        Assert.False(Player.Trick);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Total("tricks"));
    }

    /// <summary>A player back with two of the three first missions done (jumps, gears) does the third: ten rolls.</summary>
    [Fact]
    public void ThirdMissionDoneIsNotifiedThenANewRoundAndALevel()
    {
        Launch(0);
        SaveSystem.Missions.Active[0].IsCompleted = SaveSystem.Missions.Active[2].IsCompleted = true;
        SaveSystem.SaveGame();
        Launch(0);
        Start();
        for (int i = 0; i < 10; i++)
            Run("press roll", "release roll");
        string done = Run("wait 1.5");
        Assert.Equal("Roll ([99ff00]10[-]) times in one run", Label(done, "Notification Text"));
        Assert.NotNull(GameObject.Find("Mission Icon"));
        Assert.True(SaveSystem.Missions.Active[1].IsCompleted);

        string over = RunTo(20) + Run("wait 8");
        Assert.Contains("[GUI] GUI: Mission Complete", over);
        Assert.Equal("XP 100%", Label(over, "XP"));
        Assert.Equal("1", Label(over, "Player Level"));
        string[] old = SaveSystem.Missions.Active.Select(m => m.Id).ToArray();
        Assert.Contains("[GUI] GUI: Treasure", Run("click Continue"));
        Assert.Equal(2, SaveSystem.Player.Level);
        Assert.Equal(1, SaveSystem.Inventory.GetItem("g_keys"));
        Assert.Empty(SaveSystem.Missions.Active.Select(m => m.Id).Intersect(old));
        Assert.DoesNotContain(SaveSystem.Missions.Active, m => m.IsCompleted);
    }

    static float Fov
    {
        get { return Camera.main.fieldOfView; }
    }

    /// <summary>
    /// Seed 5: sneaking on flat ground, the cliff's landing (shake and sound at x 61-62) with
    /// vibration off, the hill's zoom at x 72 and its reset at 104, the rift at 146.
    /// </summary>
    [Fact]
    public void CameraZoomsAndShakes()
    {
        Launch(5);
        Run("click Options", "click Toggle Vibrations", "click Close Options");
        Start();
        RunTo(5);
        Run("press sneak", "wait 1");
        Assert.InRange(Fov, 50, 55);
        Run("release sneak", "wait 1.5");
        Assert.True(Fov > 58);

        Assert.DoesNotContain("Vibrate", RunTo(63));
        Assert.Equal("Quake", GameManager.Audio.SE2.clip.name);
        Assert.NotEqual(Vector3.zero, GameObject.Find("Camera Rig").transform.localPosition);
        Run("wait 0.3");
        Assert.Equal("Impact", GameManager.Audio.SE3.clip.name);

        RunTo(73);
        Run("wait 1.5");
        Assert.InRange(Fov, 45, 50);
        RunTo(105);
        Run("wait 2.5");
        Assert.True(Fov > 58);

        RunTo(1000);
        Run("wait 0.9");
        Assert.InRange(Fov, 30, 40);
        for (int i = 0; i < 60 && Game != GameState.Teleported; i++)
            Run("wait 0.034");
        Run("wait 0.1");
        Assert.Equal(90, Fov);
    }

    /// <summary>
    /// Seed 5 (medium): the debug switch at x -5, an abyss piece at 40 (lights on at start, a sign off
    /// on leaving x 44, a bird flying off at 46); seed 4 (hard): a volcano at 0 (rolling stone
    /// started at 4, a sprout); seed 3 (medium): a press over x 9 closing from 3.
    /// </summary>
    [Fact]
    public void LevelPropsDoTheirPart()
    {
        Launch(5);
        Start(GameDifficulty.Medium);
        Assert.Equal("JKRunState", Label(RunTo(-4), "Debug State"));
        Assert.NotNull(GameObject.Find("Lights"));
        Assert.NotNull(GameObject.Find("Jump Sign"));
        Transform abyss = Piece("Abyss");
        Assert.DoesNotContain("Sign Trigger", Host.Buttons());
        RunTo(47);
        Assert.False(abyss.Find("Jump Sign").gameObject.activeSelf);
        Assert.True(abyss.Find("Bird").GetComponent<Animation>().IsPlaying("Fly"));
        Assert.Equal(1, SaveSystem.Stats.Get("birds", StatsType.Normal));

        Launch(4);
        Start(GameDifficulty.Hard);
        Assert.Null(GameObject.Find("Steam"));
        Transform volcano = Piece("Volcano");
        Transform stone = volcano.Find("Rolling Stone");
        RunTo(5);
        Assert.True(stone.gameObject.activeSelf);
        Run("wait 1");
        Assert.True(stone.position.x < 36);
        Collider sprout = volcano.Find("Sprout").GetComponent<Collider>();
        for (int i = 0; i < 120 && !sprout.enabled; i++)
            Run("wait 0.034");
        Assert.True(sprout.enabled);
        Assert.Equal("Lava", GameManager.Audio.SE4.clip.name);

        Launch(3);
        Start(GameDifficulty.Medium);
        string press = RunTo(8);
        Assert.Contains("[Handheld] Vibrate()", press);
        Assert.True(Piece("Tunnel").Find("Press").GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>Twenty start levels at each difficulty.</summary>
    [Fact]
    public void LevelsAreDrawnByDifficultyWithoutMostRepeatsAndEndInTheLastBlock()
    {
        string[] easy = { "Gears", "Pickups", "Hill", "Cliff", "Pit", "Slide", "Trick" };
        string[] upTo = { "Abyss Tunnel Sneak Cart", "Worm Cable Volcano", "Breakable" };
        int pairs = 0, repeats = 0;
        for (int d = 0; d < 4; d++)
        {
            for (int seed = 0; seed < 20; seed++)
            {
                Host = new GameHost(Dir, seed);
                GameManager.Instance.GameDifficulty = (GameDifficulty)d;
                string play = Run("click Play");
                LevelGenerator gen = Find<LevelGenerator>("Level Generator");
                Assert.Equal(10, gen.transform.childCount);
                Assert.Contains("the length of the level is " + LevelGenerator.LevelLength + " meters", play);
                float x = 0;
                for (int i = 0; i < 10; i++)
                {
                    Transform piece = gen.transform.GetChild(i);
                    string name = piece.name.Replace("(Clone)", "");
                    Assert.Equal(x, piece.position.x);
                    if (i == 9)
                    {
                        Assert.Equal("Last Block", name);
                        Assert.Contains(gen.Data.LevelElements, e => e.Size == LevelGenerator.LevelLength - x);
                        break;
                    }
                    Assert.True(System.Array.IndexOf(easy, name) >= 0 || upTo.Take(d).Any(names => names.Contains(name)), name);
                    x += gen.Data.LevelElements.Find(e => e.Prefab.name == name).Size;
                    pairs += i > 0 ? 1 : 0;
                    repeats += i > 0 && gen.transform.GetChild(i - 1).name == piece.name ? 1 : 0;
                }
            }
        }
        // A repeat is drawn again once: about 1 in 40 pairs stay repeats, against 1 in 8 with no redraw.
        Assert.InRange(repeats, 1, pairs / 15);
    }
}



