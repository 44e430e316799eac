/*
 * Plays the gameplay scene through World's text commands and checks the current wall, the saved
 * wall paths, the UI layers and the printed output. Each test starts from World.Fresh. Later
 * Host.Start calls within the same test keep the prefs, which is how the tests check what persists
 * across starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    static readonly string[] ring = { "swipe right", "swipe up", "swipe left", "swipe down" };

    /// <summary>
    /// Range(1, 4) yields 1 to 4, so this reads keys wall_1 to wall_4; once a level is completed,
    /// all four are expected to be empty.
    /// </summary>
    static string[] Walls() => Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetString("wall_" + i)).ToArray();

    [Fact]
    public void LevelOneIsPlayedWallByWallAndNextStartsLevelTwo()
    {
        World.Fresh();
        Host.Start("GameplayScene");
        string output = World.Output("tap") + World.Output(ring);
        Assert.Equal("12", Host.CurrentWall().name);
        Assert.InRange(Host.gameplay.cameraAncer.transform.eulerAngles.y, 269.9f, 270.1f);
        // Split with a count of 3 keeps everything after the second newline in one piece, so the
        // first two printed lines are skipped and only the board rows are compared.
        Assert.Equal(".....\n.###.\n.###.\nP....", World.Output("show").Split('\n', 3)[2].Trim());

        output += World.Output(ring) + World.Output("swipe right", "swipe right");
        Assert.Equal(2, Var.getLevel());
        Assert.Equal(new[] { "", "", "", "" }, Walls());
        Assert.True(Host.gameplay.ui_LevelCompleted.activeSelf);
        Assert.Contains("track: level completed 1", output);
        // Level 1 is expected to complete without an interstitial, while the iOS test at level 6
        // expects one.
        Assert.DoesNotContain("ad: interstitial", output);

        World.Output("press next");
        Assert.Equal("9", Host.CurrentWall().name);
        Assert.True(Host.gameplay.ui_Menu.activeSelf);
    }

    [Fact]
    public void LauncherHouseWinsAndBadLauncherJsonFallsBackToTheFixedLevel()
    {
        World.Fresh();
        SayKit.gameConfig.levels_from_launchcer = "{\"houses\":[{\"level\":1,\"walls\":[\"Walls/7x5/3\",\"Walls/7x5/4\",\"Walls/7x5/filled/1\",\"Walls/7x5/filled/2\"]}]}";
        Host.Start("GameplayScene");
        Assert.Equal("3", Host.CurrentWall().name);

        World.Fresh();
        // Truncated JSON must not stop the start; the fixed level's first wall, named 1, is used
        // instead.
        SayKit.gameConfig.levels_from_launchcer = "{\"houses\":[";
        Host.Start("GameplayScene");
        Assert.Equal("1", Host.CurrentWall().name);
    }

    [Fact]
    public void RandomHouseKeepsItsRulesAndStaysUntilCompleted()
    {
        World.Fresh(12);
        SayKit.gameConfig.banned_walls = "{\"banned_walls\":[\"Walls/4x6/1\"]}";
        PlayerPrefs.SetString("previous_wall_1", "Walls/4x4/1");
        Host.Start("GameplayScene");
        string[] walls = Walls();
        // The four paths must be distinct, none may be banned, and the first must differ from
        // previous_wall_1.
        Assert.Equal(4, walls.Distinct().Count());
        Assert.DoesNotContain("Walls/4x6/1", walls);
        Assert.NotEqual("Walls/4x4/1", walls[0]);
        Assert.All(walls, path => Assert.NotNull(Resources.Load(path)));

        // A second start before the level is completed must reuse the saved walls.
        Host.Start("GameplayScene");
        Assert.Equal(walls, Walls());

        // Every wall of a folder can be drawn, the lone wall of a small folder too.
        string[] drawn = Enumerable.Range(0, 40).SelectMany(i => { World.Fresh(12); Host.Start("GameplayScene"); return Walls(); }).ToArray();
        Assert.All(drawn, path => Assert.NotNull(Resources.Load(path)));
        // Across 40 fresh draws, more than two different non-filled 4x5 walls must appear, so the
        // pick cannot be fixed.
        Assert.True(drawn.Where(path => path.StartsWith("Walls/4x5/") && !path.Contains("filled")).Distinct().Count() > 2);
    }

    [Fact]
    public void ConfiguredSoundSettingIsAppliedOnTheFirstStartOnly()
    {
        World.Fresh();
        SayKit.gameConfig.sound_enabled = 0;
        Host.Start("GameplayScene");
        Assert.DoesNotContain("sound:", World.Output("tap"));

        SoundSingleton.Instance.setSoundEnabled(true);
        // Once the player turns sound back on, the next start must not reapply the configured 0.
        Host.Start("GameplayScene");
        Assert.Contains("sound: zoom_in", World.Output("tap"));
    }

    [Fact]
    public void InterstitialsFromTheConfiguredLevelAndRatePopupOnIos()
    {
        World.Fresh(6, RuntimePlatform.IPhonePlayer);
        Host.Start("GameplayScene");
        string output = World.Output("tap") + World.Output(ring);
        Assert.Contains("ad: interstitial ad_interstitial_wall_completed", output);

        // Capture invokes the level-completed next handler directly rather than pressing a button.
        output = World.Capture(Host.gameplay.didSelectLevelCompletedNext);
        Assert.Contains("ad: interstitial ad_interstitial_level_completed", output);
        Assert.Contains("rate popup", output);
    }
}
