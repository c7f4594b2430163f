// The Unity player's part: builds the scenes from code, loads the first one, then runs the commands
// read from standard input (see README.md) until its end.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Scenes.Setup();
        Host.Start("Init");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Execute(line));
        Host.Quit();
        return 0;
    }

    /// <summary>Runs one command line and gives back what it prints.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        switch (words[0])
        {
            case "click":
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                return Host.Click(words[1], n) ? "" : "no active button " + words[1] + (n > 1 ? " " + n : "") + "\n";
            case "press":
                Host.Press();
                return "";
            case "drag":
                Host.Drag(Number(words[1]), Number(words[2]));
                return "";
            case "release":
                Host.Release();
                return "";
            case "wait":
                Host.Run(Number(words[1]));
                return "";
            case "show":
                return Host.ScreenText();
            case "offline":
                Host.online = false;
                return "";
            case "online":
                Host.online = true;
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
