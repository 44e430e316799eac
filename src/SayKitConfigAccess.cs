/// <summary>
/// Remote config values, by name, from SayKit.
/// </summary>
public static class SayKitConfigAccess
{
    /// <summary>
    /// Each getter reads SayKit.gameConfig at the moment it is called rather than keeping a copy,
    /// so it always reflects the config object that is current then.
    /// </summary>
    public static float GetSkipWallButtonAppearDelay() { return SayKit.gameConfig.skip_wall_button_appear_delay; }
    public static int GetSoundEnabled() { return SayKit.gameConfig.sound_enabled; }
    /// <summary>
    /// The value is returned as stored in the config; nothing here checks its range or supplies a
    /// default.
    /// </summary>
    public static int GetRateUsAfterLevel() { return SayKit.gameConfig.rate_us_after_level; }
    public static int GetInterstitial_show_min_level() { return SayKit.gameConfig.interstitial_show_min_level; }
    public static int GetMaxLevelHeight() { return SayKit.gameConfig.max_level_height; }
    public static int GetMaxLevelHeightForBeginners() { return SayKit.gameConfig.max_level_height_for_beginners; }
    public static int GetBeginnerLevelThreshold() { return SayKit.gameConfig.beginner_level_threshold; }
    public static int GetChanceForThirdWall() { return SayKit.gameConfig.chance_for_third_wall; }
    public static int GetChanceForFourthWall() { return SayKit.gameConfig.chance_for_fourth_wall; }
}
