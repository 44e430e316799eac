/*
 * Shared helpers for the game: paint colours, the fixed environment and character choices, the
 * stored level, JSON parsing, scene changes and platform checks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Var
{
    public enum CHARACTER_TYPE
    {
        ROLLER
    }

    public enum WALL_PAINT
    {
        SKY_BLUE,
        YEALLOW,
        RED,
        GREEN,
        VIOLET
    }

    /// <summary>
    /// These counters are plain static fields, so they start at zero in each run and are not saved
    /// in PlayerPrefs.
    /// </summary>
    public static int interstitial_show_count = 0;
    public static int gameover_count_before_interstial = 0;

    public static Color getWallColor(WALL_PAINT type){
        switch (type){
            case WALL_PAINT.SKY_BLUE: return new Color(0.53f, 0.81f, 0.92f);
            case WALL_PAINT.YEALLOW: return new Color(1.0f, 0.85f, 0.2f);
            case WALL_PAINT.RED: return new Color(0.9f, 0.25f, 0.2f);
            case WALL_PAINT.GREEN: return new Color(0.3f, 0.8f, 0.35f);
            // VIOLET, and any value outside the enum, falls through to this colour.
            default: return new Color(0.55f, 0.35f, 0.8f);
        }
    }

    // Blocked tiles and the house body wear this colour; the roller paints in another.
    public static WALL_PAINT getEnviromentColor(){
        // The environment colour is always SKY_BLUE, while PainterController always paints
        // YEALLOW, so painted tiles stand out from blocked ones.
        return WALL_PAINT.SKY_BLUE;
    }

    public static CHARACTER_TYPE getCurrentCharacterType(){
        return CHARACTER_TYPE.ROLLER;
    }

    public static int getLevel(){
        // A new player, with nothing stored yet, starts at level 1.
        return PlayerPrefs.GetInt("level", 1);
    }

    public static void setLevel(int level){
        PlayerPrefs.SetInt("level", level);
    }

    // Empty or bad JSON gives null.
    public static T ParseJson<T>(string json) where T : class {
        if (string.IsNullOrEmpty(json)) return null;
        try {
            return JsonUtility.FromJson<T>(json);
        } catch (System.Exception) {
            return null;
        }
    }

    public static void ChangeScene(string name, Color color, float speed){
        SceneManager.LoadScene(name);
    }

    public static bool IsIos(){
        // In the host, Application.platform is whatever Program set from --platform, so these
        // checks follow that option.
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static bool IsAndroid(){
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool IsMobile(){
        return IsIos() || IsAndroid();
    }
}
