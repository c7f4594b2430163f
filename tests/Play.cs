using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program for each test: saved progress in a file of its own, the
/// example's prefabs and scenes, the Init scene loaded and run into the menu.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringBuilder log = new StringBuilder();

    protected Play()
    {
        Host.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Debug.output = line => log.AppendLine(line);
        Scenes.Setup();
        Host.Start("Init");
        Host.Run(0.1f);
    }

    /// <summary>Runs the example's commands, one a line, and gives back what they print.</summary>
    protected static string Run(params string[] lines)
    {
        var output = new StringBuilder();
        foreach (string line in lines)
            output.Append(Program.Execute(line));
        return output.ToString();
    }

    /// <summary>The running scene's texts, as `show` prints them.</summary>
    protected static string Screen()
    {
        return Host.ScreenText();
    }

    /// <summary>Starts the program again on the same saved progress.</summary>
    protected void Restart()
    {
        string path = PlayerPrefs.path;
        Host.Reset();
        PlayerPrefs.path = path;
        Scenes.Setup();
        Host.Start("Init");
        Host.Run(0.1f);
    }

    public void Dispose()
    {
        Debug.output = Console.WriteLine;
        File.Delete(PlayerPrefs.path);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
