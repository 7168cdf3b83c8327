using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep state in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh app run through the host, with a PlayerPrefs file of its own; it fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string m_prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected GameTest()
    {
        Game.Start(m_prefs);
    }

    /// <summary>A second run of the app on the same saved preferences.</summary>
    protected void Restart()
    {
        Game.Start(m_prefs);
    }

    /// <summary>Runs host commands, one a line, and returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        return string.Concat(Array.ConvertAll(lines, Game.Run));
    }

    protected static T Get<T>(string path)
    {
        return Game.Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<SpriteText>(path).Text;
    }

    protected static bool Visible(string path)
    {
        return Game.Find(path).activeInHierarchy;
    }

    protected static GameController Controller
    {
        get { return Get<GameController>("UI"); }
    }

    protected static int Coins
    {
        get { return PlayerPrefs.GetInt("CoinBalance", 100); }
    }

    /// <summary>The splash, then the main menu with the cross promotion closed.</summary>
    protected static void ToMenu()
    {
        Run("wait 7", "tap CrossPromotion/Canvas/close");
    }

    /// <summary>From the menu's play tap to the first frame of a run.</summary>
    protected static void Play()
    {
        ToMenu();
        Run("tap UI/Menu/TC/bg");
    }

    /// <summary>Holds long enough for a jump of the given steps (each charge starts at half a step), then lands.</summary>
    protected static void Jump(int steps)
    {
        Run(FormattableString.Invariant($"hold {(steps - 0.5f) / 7f}"), "wait 1.5");
    }

    public void Dispose()
    {
        File.Delete(m_prefs);
        Assert.Empty(Engine.Errors);
    }
}
