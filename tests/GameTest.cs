using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's statics and the engine's are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh and plays it through the host, as a player would.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();
    protected Game game;

    /// <summary>
    /// The stubs write what they do to the console, and the tests read it back from here.
    /// </summary>
    protected GameTest()
    {
        Console.SetOut(output);
        // Saved prefs would otherwise carry a high score, sign-in or sound setting into the next
        // test.
        PlayerPrefs.DeleteAll();
        // A fresh platform drops the last test's sign-in, achievements and posted scores.
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        // The ad stub is one static instance, so a loaded ad would outlive the test.
        AdmobAd.Instance().loaded = false;
    }

    protected void Open(int seed = 1)
    {
        game = new Game(seed);
        game.Wait(0.1f);
    }

    protected void Play(int seed = 1)
    {
        Open(seed);
        Run("click Start_GamePlay_Fnc", "wait 0.1");
    }

    // Past the countdown and the intro until the controls unlock, then steered into the gap
    // between the lanes at x 2.2, where the traffic passes on both sides.
    protected void Ride(int seed = 1)
    {
        Play(seed);
        Steer();
    }

    /// <summary>
    /// The tilt of 0.6 for 0.3 s at 10 a second moves the bike 1.8 across.
    /// </summary>
    protected void Steer() => Run("wait 7", "tilt 0.6", "wait 0.3", "tilt 0", "wait 1.5");

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) game.Run(command);
    }

    protected void Frame() => game.Wait(Game.FrameTime);

    protected static GameObject Find(string name) => Game.Find(name);
    protected static bool Shown(string name) => Find(name).activeInHierarchy;
    protected static string Text(string panel, string name) => Find(panel).transform.FindChild(name).GetComponent<Text>().text;
    /// <summary>
    /// First throws when no object carries a T.
    /// </summary>
    protected static T Script<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    protected static Vector3 Bike => Find("Bike").transform.position;
    protected static string Clip => Find("Bike").GetComponent<Animation>().playing;
}
