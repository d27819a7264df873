/*
 * Base for the game's xUnit tests, which run one at a time because the engine, console and
 * preferences are shared static state. Before each test the constructor sends console output into
 * a StringWriter that the tests read for sounds and ads. It also clears the in-memory preferences
 * and starts a fresh host. The helpers act and then run the host for fixed seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene afresh, with saved data in memory, and plays it through the host.</summary>
public abstract class GameTest
{
    protected readonly StringWriter console = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        Console.SetOut(console);
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        PlayerPrefs.path = null;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("dayOfYear", DateTime.Now.DayOfYear);
        Restart();
    }

    protected static LevelManager Levels => LevelManager.instance;
    protected static int Coin => GameData.instance.Coin;

    /// <summary>Starts the game again; saved data stays.</summary>
    protected void Restart()
    {
        host = new Host();
        host.Run(1);
    }

    protected void Play()
    {
        Assert.True(host.Click("Play"));
        host.Run(3);
    }

    protected void Swipe(string word)
    {
        host.Swipe(word);
        host.Run(0.5f);
    }

    protected void Click(string name)
    {
        Assert.True(host.Click(name));
        host.Run(3.5f);
    }

    protected void Key(string name)
    {
        host.Key(name);
        host.Run(0.5f);
    }

    protected string Line(string prefix) => host.Screen().Split('\n').First(l => l.StartsWith(prefix));

    protected void SolveLevel()
    {
        // The loop walks a copy, because found words leave listShowWords, as
        // CoinsBonusLevelAndFoundWordsComeBack checks.
        foreach (string word in Levels.listShowWords.ToList()) Swipe(word);
        host.Run(4);
    }
}
