/*
 * Resets the global state the tests share and captures what commands print to the console.
 * Parallel test runs are disabled because this state, PlayerPrefs and Console.Out are
 * process-wide.
 */
using System;
using System.IO;
using Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    /// <summary>
    /// The static constructor gives each test process its own temporary prefs file, chosen once
    /// before any member is used.
    /// </summary>
    static World() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));

    // No objects, nothing saved but the level, the shipped remote config, nothing paid.
    public static void Fresh(int level = 1, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Player.Reset();
        PlayerPrefs.DeleteAll();
        Var.setLevel(level);
        SayKit.gameConfig = SayKitRemoteConfig.Load();
        SayKit.interstitialsStopped = false;
        AppStore.Clear();
        Application.platform = platform;
        Application.isPlaying = true;
        Application.quitRequested = false;
    }

    // Plays Play's commands and gives back what they printed.
    public static string Output(params string[] commands) => Capture(() => { foreach (string command in commands) Host.Do(command); });

    public static string Capture(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // finally restores the previous writer even when act throws, so later output is not lost
        // into this capture.
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
