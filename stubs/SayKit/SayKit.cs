// Stand-in of the SayKit SDK (ads, analytics, remote config): it prints one line for what it would do and answers
// as an available ad service would. The remote config is read from Resources/SayKitConfig.json, or from the file
// that SAYKIT_CONFIG names.
using System;
using System.IO;
using UnityEngine;

public class SayKitRemoteConfig
{
    public string levels_from_launchcer = "";
    public string banned_walls = "";
    public float skip_wall_button_appear_delay;
    public int sound_enabled;
    public int rate_us_after_level;
    public int interstitial_show_min_level;
    public int max_level_height;
    public int max_level_height_for_beginners;
    public int beginner_level_threshold;
    public int chance_for_third_wall;
    public int chance_for_fourth_wall;

    public static SayKitRemoteConfig Load() => JsonUtility.FromJson<SayKitRemoteConfig>(File.ReadAllText(
        Environment.GetEnvironmentVariable("SAYKIT_CONFIG") ?? Path.Combine(AppContext.BaseDirectory, "Resources", "SayKitConfig.json")));
}

public static class SayKit
{
    public static SayKitRemoteConfig gameConfig = SayKitRemoteConfig.Load();

    // Set once remove-ads is owned: no interstitial shows after that.
    public static bool interstitialsStopped;

    public static bool showInterstitial(string place, Action callback)
    {
        if (interstitialsStopped) return false;
        Console.WriteLine("ad: interstitial " + place);
        callback?.Invoke();
        return true;
    }

    public static bool isRewardedAvailable(string place) => true;

    public static void showRewarded(string place, Action<bool> callback)
    {
        Console.WriteLine("ad: rewarded " + place);
        callback(true);
    }

    public static void showRateAppPopup() => Console.WriteLine("rate popup");
    public static void showCustomRateAppPopup() => Console.WriteLine("custom rate popup");
    public static void trackLevelStarted(int level) => Console.WriteLine("track: level started " + level);
    public static void trackLevelCompleted(int level, int score) => Console.WriteLine("track: level completed " + level);
}
