using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state (PlayerPrefs, LevelStatus flags, the ads): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a player does, at scene 0 of the example, with what a new run has: empty
/// PlayerPrefs and the scripts' static flags cleared. It goes on by the example's commands and reads the
/// player log, where no exception may show.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly TextWriter error = Console.Error;
    private readonly StringWriter log = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        PlayerLoop.quit = false;
        Input.keys.Clear();
        Input.axes.Clear();
        LevelStatus.isLevelCompleted = LevelStatus.isLevelCrashed = false;
        LevelStatus.isFrontColliderTriggered = LevelStatus.isRearColliderTriggered = false;
        LevelStatus.isDropPoint = LevelStatus.isPickPoint = false;
        GoogleMobileAds.Api.Ad.failingLoads = 0;
        Console.SetError(log);
        Program.Start();
    }

    public void Dispose()
    {
        Console.SetError(error);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    protected static string Do(params string[] commands)
    {
        StringWriter screen = new StringWriter();
        foreach (string command in commands)
            Program.Execute(command, screen);
        return screen.ToString();
    }

    protected static string Look()
    {
        return Do("look");
    }

    /// <summary>How many lines of the player log are this line.</summary>
    protected int Logged(string line)
    {
        return log.ToString().Split(Environment.NewLine).Count(l => l == line);
    }

    protected string PlayerLog()
    {
        return log.ToString();
    }

    protected static void StartLevel(int level)
    {
        Do("wait 2", "click MainMenu OnPlay", "click LevelSelection OnLevelClick " + level);
    }

    /// <summary>Ready, then the pick-up at the level's stop and the drop-off at its drop point.</summary>
    protected static void Finish()
    {
        Do("click GameplayUI OnReady", "enter Car PickPoint", "enter Car StopFront", "enter Car StopRear", "wait 4.2",
            "exit Car StopFront", "exit Car StopRear",
            "enter Car DropPoint", "enter Car StopFront", "enter Car StopRear", "wait 4.2",
            "exit Car StopFront", "exit Car StopRear");
    }
}
