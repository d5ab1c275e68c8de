using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh profile, logged out of Facebook, with the web server stand-in
/// reachable through the proxy setting, and plays the real scenes of start/ through the player loop.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Threads enough that a request completes while the test runner and a test block theirs, and
    /// one request first, so that no test waits on the server's own start.
    /// </summary>
    static GameTest()
    {
        ThreadPool.SetMinThreads(8, 8);
        Server.Start("http://127.0.0.1:5081");
        Online(true);
        new HttpClient().GetAsync("http://127.0.0.1:5081/leaderboards/get_records.php").Wait();
    }

    protected GameTest()
    {
        Scenes.Register();
        File.Delete("playerprefs.json");
        typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
        typeof(Loader).GetField("m_loadingDone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        FacebookUserData.AvatarsCache = null;
        GlobalSettings.RoundDuration = 1000f;
        Online(true);
        Player.Command("screen 480 800");
        Console.SetOut(TextWriter.Synchronized(output));
    }

    protected static void Online(bool online)
    {
        HttpClient.DefaultProxy = new WebProxy(online ? "http://127.0.0.1:5081" : "http://127.0.0.1:9");
    }

    protected static void Load(string scene, float seconds = 0.6f)
    {
        Application.LoadLevel(scene);
        Player.Frame();
        Do("wait " + seconds);
    }

    protected static void Do(params string[] commands) { Array.ForEach(commands, Player.Command); }

    protected static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }

    public void Dispose() { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
}
