// Console player: stands in for the engine's player window. It plays a scene through the engine
// stand-in's host and prints, after each command, the scene, its labels, its numbered controls
// and what happened. Usage: Player [SCENE]; commands come on standard input.
using System;
using System.Diagnostics;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Player
{
    const string Help = "commands: click N | type N TEXT | key NAME | wait SECONDS | load SCENE | quit";
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static int played, opened, reached;

    static void Main(string[] args)
    {
        Run(() => Host.Load(args.Length > 0 ? args[0] : "selecttestScene"));
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(' ', 3);
            switch (word[0])
            {
                case "click":
                    Run(() => Host.Click(int.Parse(word[1])));
                    break;
                case "type":
                    Run(() => Host.Type(int.Parse(word[1]), word.Length > 2 ? word[2] : string.Empty));
                    break;
                case "key":
                    Run(() => Host.Key(Enum.Parse<KeyCode>(word[1], true)));
                    break;
                case "wait":
                    Run(() =>
                    {
                        for (float left = float.Parse(word[1], CultureInfo.InvariantCulture); left > 0; left -= 1)
                        {
                            Host.Frame(Math.Min(left, 1));
                        }
                    });
                    break;
                case "load":
                    Run(() => Host.Load(word[1]));
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
    }

    /// <summary>Does the command, runs a frame with the real time since the last one and prints.</summary>
    static void Run(Action command)
    {
        try
        {
            command();
            Host.Step((float)clock.Elapsed.TotalSeconds);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        clock.Restart();
        Console.WriteLine("== scene: " + Host.Scene);
        foreach (string label in Host.Labels)
        {
            Console.WriteLine("   " + label.Replace("\n", " / "));
        }
        for (int i = 0; i < Host.Controls.Count; i++)
        {
            Console.WriteLine("[" + i + "] " + Host.Controls[i]);
        }
        for (; played < Host.Played.Count; played++) Console.WriteLine("played: " + Host.Played[played]);
        for (; opened < Host.Opened.Count; opened++) Console.WriteLine("opened: " + Host.Opened[opened]);
        for (; reached < Host.Reached.Count; reached++) Console.WriteLine("scene change: " + Host.Reached[reached]);
    }
}
