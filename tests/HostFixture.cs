using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Base of the host tests: a fresh save folder per test, the game launched through GameHost, the
/// commands a user types, and reading back labels and sounds.
/// </summary>
public abstract class HostFixture : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gj-host-" + Guid.NewGuid().ToString("N"));
    protected GameHost Host;

    /// <summary>Launches over the test's save folder and waits past the logo; returns all printed.</summary>
    protected string Launch()
    {
        Host = new GameHost(Dir);
        return Host.Startup + Host.Run("wait 3");
    }

    protected string Run(params string[] commands)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string c in commands)
            sb.Append(Host.Run(c));
        return sb.ToString();
    }

    /// <summary>The last text a label got in the output, null if it got none.</summary>
    protected static string Label(string output, string name)
    {
        string tag = "[Label " + name + "] ";
        string text = null;
        foreach (string line in output.Split('\n'))
            if (line.StartsWith(tag))
                text = line.Substring(tag.Length);
        return text;
    }

    /// <summary>The clip last played on the menu effect channel (menu, money, clothes, error).</summary>
    protected static string Sound
    {
        get { return GameManager.Audio.SE4.clip.name; }
    }

    protected static int Balance(string currency)
    {
        return (int)Unibiller.GetCurrencyBalance(currency);
    }

    /// <summary>The text of the active label of that name now.</summary>
    protected static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Output = TextWriter.Null;
        try
        {
            Directory.Delete(Dir, true);
        }
        catch (IOException)
        {
        }
    }
}
