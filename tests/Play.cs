using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays scenes through the engine stand-in's host, as the console player does.</summary>
static class Play
{
    /// <summary>No test reaches the code's server address: SERVER_BASE points at a closed port here.</summary>
    public static readonly string NoServer = "http://127.0.0.1:" + FreePort();

    static Play() => Host.Seed(7);

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The server stand-in on a free loopback port, with SERVER_BASE pointed at it.</summary>
    public static StandInServer Serve(string scoresFile = null)
    {
        int port = FreePort();
        Environment.SetEnvironmentVariable("SERVER_BASE", "http://127.0.0.1:" + port);
        return new StandInServer(port, scoresFile);
    }

    /// <summary>The shared state a new user starts with, then the scene and its first frame.</summary>
    public static void Load(string scene)
    {
        if (Environment.GetEnvironmentVariable("SERVER_BASE") == null) Environment.SetEnvironmentVariable("SERVER_BASE", NoServer);
        pubvar.RanktoggleTxt = new[] { true, true, true, true, true, true };
        pubvar.PKAuth = null;
        pubvar.xmode = 0;
        pubvar.mypicknum = 101;
        pubvar.MyYNdiag = pubvar.MyYesBtn = false;
        Host.Load(scene);
        Frame();
    }

    public static void Frame(float seconds = 0.02f) => Host.Step(seconds);

    public static void Click(string caption)
    {
        int i = Host.Find(caption);
        Assert.True(i >= 0, "no control '" + caption + "' in " + Host.Scene);
        Host.Click(i);
        Frame();
    }

    public static void Key(KeyCode code)
    {
        Host.Key(code);
        Frame();
    }

    /// <summary>Types into the n-th text or password field of the last frame.</summary>
    public static void Type(int n, string text) =>
        Host.Type(Host.Controls.Select((c, i) => (c, i)).Where(x => x.c.Kind == "field" || x.c.Kind == "password").ElementAt(n).i, text);

    public static bool Shows(string text) => Host.Labels.Any(l => l.Contains(text));

    /// <summary>The test menu with only these tests ticked.</summary>
    public static void Tick(params int[] tests)
    {
        Load("selecttestScene");
        for (int t = 1; t <= 6; t++)
        {
            if (!tests.Contains(t)) Click(pubvar.testTitles[t]);
        }
    }

    /// <summary>The test menu with only these tests ticked, then OK.</summary>
    public static void StartTests(params int[] tests)
    {
        Tick(tests);
        Click(pubvar.StrTable[32]);
    }

    /// <summary>Test 1: the answer typed and sent with Return.</summary>
    public static void Answer1(string text)
    {
        Type(0, text);
        Key(KeyCode.Return);
    }

    /// <summary>Tests 2 to 6: option n chosen with its number key.</summary>
    public static void Choose(int n) => Key(KeyCode.Alpha1 + n - 1);

    public static int WrongOption => pubvar.myoptions[5] % 4 + 1;
}
