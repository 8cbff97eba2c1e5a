using System.Collections.Generic;
using System.Text;
using Melmetra.GearJackBH;
using UnityEngine;

/// <summary>
/// Base of the run tests: a launch with a seed (it fixes the level layout), the run started as a user
/// starts it, running on frame by frame to a place, and what the player is doing.
/// </summary>
public abstract class RunFixture : HostFixture
{
    protected static PlayerController Player
    {
        get { return GameManager.Player; }
    }

    protected static string State
    {
        get { return Player.Machine.currentState.GetType().Name; }
    }

    protected static float X
    {
        get { return Player.transform.position.x; }
    }

    protected static GameState Game
    {
        get { return GameManager.Instance.CurrentState; }
    }

    /// <summary>Launches with a seed; the difficulty (static, so it outlives a launch in this process) starts at Easy.</summary>
    protected void Launch(int seed)
    {
        Host = new GameHost(Dir, seed);
        GameManager.Instance.GameDifficulty = GameDifficulty.Easy;
        Run("wait 3");
    }

    /// <summary>
    /// Play, then Start, then the cutscene's 3 s (the player is then near x = -8). `difficulty` is
    /// what the run's teleports would have raised it to (the level is drawn at it).
    /// </summary>
    protected string Start(GameDifficulty difficulty = GameDifficulty.Easy)
    {
        GameManager.Instance.GameDifficulty = difficulty;
        return Run("click Play", "wait 1", "click Start", "wait 3");
    }

    /// <summary>Runs frame by frame until the player passes x, dies or teleports; returns what was printed.</summary>
    protected string RunTo(float x)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 1500 && X < x && Player.Alive && Game != GameState.Teleporting; i++)
            sb.Append(Host.Run("wait 0.034"));
        return sb.ToString();
    }

    /// <summary>The player states met, frame by frame, in that many seconds.</summary>
    protected List<string> States(float seconds)
    {
        List<string> seen = new List<string>();
        for (int i = 0; i < seconds * 30; i++)
        {
            Host.Run("wait 0.034");
            if (seen.Count == 0 || seen[seen.Count - 1] != State)
                seen.Add(State);
        }
        return seen;
    }

    /// <summary>The level's first piece of that name (its position is where it starts).</summary>
    protected static Transform Piece(string name)
    {
        foreach (Transform t in GameObject.Find("Level Generator").transform)
            if (t.name == name + "(Clone)")
                return t;
        throw new KeyNotFoundException(name);
    }

    /// <summary>Buys `levels` levels of the talent at grid index `index` in the talents window.</summary>
    protected void BuyTalent(int index, int levels)
    {
        Unibiller.CreditBalance("gears", 20000);
        Run("click Talents", "click " + index.ToString("0000"));
        for (int i = 0; i < levels; i++)
            Run("click Buy Talent");
        Run("click Close Talents");
    }

    /// <summary>A stat of the current run.</summary>
    protected static int RunStat(string name)
    {
        return SaveSystem.Stats.Get(name, StatsType.Game);
    }

    protected static int Total(string name)
    {
        return SaveSystem.Stats.Get(name);
    }
}
