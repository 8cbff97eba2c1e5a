/*
 * Tracks the current run's score, gears, stars and teleport multiplier and reports them at game
 * over. Game state events drive it: a start resets the values and polls CalculateScore every 0.2
 * s; teleporting pauses polling and raises Multi, teleported resumes it, and death stops it.
 * OnGameOver credits the wallet, updates the best score, writes match stats, sends analytics and
 * submits leaderboard scores.
 */
using Melmetra.GearJackBH;

using System;
using UnityEngine;
using UnityEngine.Analytics;

using Prime31;

using System.Collections.Generic;

public class ScoreManager : MonoBehaviour
{
    private int score;
    private int gears;
    private int stars;

    public static event Action<int> ScoreChanged;
    public static event Action<int> GearsChanged;
    public static event Action NewRecord;

	public int Score
	{
		get { return score; }
		set
		{
			score = value;
			if (ScoreChanged != null)
				ScoreChanged(value);
		}
	}

	/// <summary>
	/// Gears count toward the final score one for one: a score of 500 with 40 gears gives 540.
	/// </summary>
	public int FinalScore { get { return Score + Gears; }}
	public int Gears { get { return gears; }
        set
        {
            gears = value;
            if (GearsChanged != null)
                GearsChanged(value);
        }
    }

    public int Stars
    {
        get { return stars; }
        set
        {
            if (value >= 0)
                stars = value;
        }
    }

    private int multi = 1;
    public int Multi
    {
        get { return multi; }
        set
        {
            if (value >= 0)
                multi = value;
        }
    }

    /// <summary>
    /// Uses &gt;=, so tying the stored best also counts as a record; with a stored best of 0, every
    /// run counts.
    /// </summary>
    public bool IsNewRecord { get { return FinalScore >= SaveSystem.Score.Best; } }

    void Start()
    {
        Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
    }

    private bool CheckTalent()
    {
        if (!SaveSystem.Talents.OwnTalent("t_lucky_gear"))
            return false;

        // Random.Range with ints excludes 100, giving 0 to 99, so a talent value of 25 doubles
        // gears on 25 of 100 rolls.
        int rnd = UnityEngine.Random.Range(0, 100);

        return (rnd < GameManager.DB.Talents["t_lucky_gear"].Value);
    }

    void CalculateScore()
    {
        // Points accrue only while moving right faster than 0.1 and not sneaking.
        if (GameManager.Player.CachedController.velocity.x > 0.1f)
        {
            // Only add to score when running
            if (GameManager.Player.Sneaking)
                return;

            // Multipliers
            int points = GameManager.Player.MeterDoubler.IsEnabled ? 1 + Multi * 2 : 1 + Multi;
            // Points per tick are 1 + Multi, or 1 + 2 * Multi with the meter doubler; after two
            // teleports Multi is 3, giving 4 or 7 points every 0.2 s.
            Score += points;
            SaveSystem.Stats.Set("score", FinalScore, StatsType.Game);
            // The flag limits the record notice to once per run. A stored best_score of 0
            // suppresses NewRecord while still setting the flag.
            if (IsNewRecord && !notificatedNewRecord)
            {
                if (SaveSystem.Stats.Get("best_score", StatsType.None) != 0)
                {
                    SaveSystem.Stats.Set("new_record", 1, StatsType.Game);
                    if (NewRecord != null)
                        NewRecord();
                }
                notificatedNewRecord = true;
            }
        }
    }

    /// <summary>
    /// Writes the gears field directly, so a possibly doubled amount is also added to run stats
    /// before GearsChanged fires; zero or negative amounts are ignored.
    /// </summary>
    public void AddGears(int n)
    {
        if (n > 0)
        {
            if (CheckTalent())
                n *= 2;

            gears += n;
            SaveSystem.Stats.Add("gears", n, StatsType.Run);

            if (GearsChanged != null)
                GearsChanged(gears);
        }
    }

    private bool notificatedNewRecord = false;

    void ResetScore()
    {
        Multi = 1;
        Score = 0;
        Gears = 0;
        Stars = 0;
    }

    void OnGameStateChanged(GameStateChanged game)
    {
        switch (game.State)
        {
            case GameState.Started:
                OnGameStart();
                break;
            case GameState.Teleported:
                OnTeleported();
                break;
            case GameState.Teleporting:
                OnTeleporting();
                break;
            case GameState.Death:
                OnPlayerDeath();
                break;
        }
    }

    void OnGameStart()
    {
        ResetScore();

        if (SaveSystem.Inventory.GetItem("keys") > 0)
        {
            SaveSystem.Inventory.SetItem("keys", 0);
        }

        InvokeRepeating("CalculateScore", 1f, 0.2f);
    }

    void OnTeleported()
    {
        // Polling resumes after 0.5 s instead of 1 s, and owners of t_score_boost get the talent
        // value added once per teleport.
        InvokeRepeating("CalculateScore", 0.5f, 0.2f);

        if (SaveSystem.Talents.OwnTalent("t_score_boost"))
           Score += (int)GameManager.DB.Talents["t_score_boost"].Value;
    }

    void OnTeleporting()
    {
        CancelInvoke("CalculateScore");
        // Multi starts at 1 and grows by one a teleport; the game-over event reports Multi - 1 as teleports.
        Multi++;
    }

    void OnPlayerDeath()
    {
        CancelInvoke("CalculateScore");
    }

    private void ManageBestScore()
    {
        if (IsNewRecord)
        {
            // PreviousBest keeps the old best before Best takes FinalScore; the same value goes to
            // the best_score stat and, on Google Play, the distance leaderboard.
            SaveSystem.Score.PreviousBest = SaveSystem.Score.Best;
            SaveSystem.Score.Best = FinalScore;
            SaveSystem.Stats.Set("best_score", SaveSystem.Score.Best, StatsType.None);

            if (GameManager.Instance.AndroidStore == AndroidStore.GooglePlay)
            {
                PlayGameServices.submitScore("LEADERBOARD_DISTANCE_ID_PLACEHOLDER", FinalScore, string.Empty);
            }
            else if (GameManager.Instance.AndroidStore == AndroidStore.Amazon)
            {
            }
        }
    }

    public void OnGameOver()
    
    
    {
        // Cleared here so the next run can raise NewRecord again.
        notificatedNewRecord = false;

        // Credit wallet balance
        Unibiller.CreditBalance("gears", Gears);
        Unibiller.CreditBalance("stars", Stars);

        ManageBestScore();

        SetStats();

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("score", FinalScore);
        parameters.Add("gears", Gears);
        parameters.Add("stars", Stars);
        parameters.Add("teleports", Multi - 1);
        // ManageBestScore has already run, but on a record Best now equals FinalScore, so the >=
        // test still reports true.
        parameters.Add("record", IsNewRecord);

        Analytics.CustomEvent("gameOver", parameters);

        if (GameManager.Instance.AndroidStore == AndroidStore.GooglePlay)
        {
            PlayGameServices.submitScore("LEADERBOARD_GEARS_ID_PLACEHOLDER", Gears, string.Empty);
            PlayGameServices.submitScore("LEADERBOARD_TELEPORTS_ID_PLACEHOLDER", Multi - 1, string.Empty);
        }
        else if (GameManager.Instance.AndroidStore == AndroidStore.Amazon)
        {
        }

        SaveSystem.SaveGame();
    }

    public void SetStats()
    {
        SaveSystem.Stats.Add("score", FinalScore, StatsType.LastMatch);
        SaveSystem.Stats.Add("gears", Gears, StatsType.LastMatch);
        SaveSystem.Stats.Add("teleports", Multi - 1, StatsType.LastMatch);
    }
}
