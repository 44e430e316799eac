/*
 * Presses UI buttons and keys through World's commands and checks which layers and buttons are
 * active and what gets printed. The tests cover the skip-wall button, the exit layer, the Android
 * rate layer and the remove-ads purchase flow.
 */
using Store;
using UnityEngine;
using Xunit;

public class UiTests
{
    [Fact]
    public void SkipWallPaintsTheRestOfTheWallOnceTheButtonAppears()
    {
        World.Fresh();
        Host.Start("GameplayScene");
        WallController first = Host.CurrentWall();
        // After 14 seconds the skip button is still hidden, and two more seconds make it appear.
        World.Output("tap", "wait 14");
        Assert.False(Host.buttons["skip wall"].activeSelf);
        World.Output("wait 2", "press skip wall");
        Assert.True(first.isFullyPainted && first.wallSuccessfullyCompleted);
        Assert.NotEqual(first, Host.CurrentWall());
    }

    [Fact]
    public void EscapeOpensTheExitLayerThatNoClosesAndYesQuits()
    {
        World.Fresh();
        Host.Start("GameplayScene");
        World.Output("key escape");
        Assert.True(Host.gameplay.ui_ExitLayer.activeSelf);
        World.Output("press exit no");
        Assert.False(Host.gameplay.ui_ExitLayer.activeSelf);
        World.Output("key escape", "press exit yes");
        // Yes is checked through Application.quitRequested, which World.Fresh resets to false.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AndroidRateLayerShowsOnceAndOpensTheStoreAboveThreeStars()
    {
        World.Fresh(6, RuntimePlatform.Android);
        Host.Start("GameplayScene");
        Assert.True(Host.gameplay.ui_AndroidRateLayer.activeSelf);
        // Three stars close the layer without opening the store.
        Assert.DoesNotContain("open url", World.Output("press star 3", "press rate"));
        Assert.False(Host.gameplay.ui_AndroidRateLayer.activeSelf);

        // The androidRateShowed pref keeps the layer hidden on the next start, and setting it back
        // to 0 shows the layer again.
        Host.Start("GameplayScene");
        Assert.False(Host.gameplay.ui_AndroidRateLayer.activeSelf);

        PlayerPrefs.SetInt("androidRateShowed", 0);
        Host.Start("GameplayScene");
        Assert.Contains("open url: market://details?id=", World.Output("press star 5", "press rate"));
        Assert.False(Host.gameplay.ui_AndroidRateLayer.activeSelf);
    }

    [Fact]
    public void RemoveAdsShowsLoadingWhileTheStoreAnswersAndOnlyAPaidOneRemovesAds()
    {
        World.Fresh(3);
        Host.Start("GameplayScene");
        World.Output("press settings", "press settings remove ads");
        Assert.True(Host.gameplay.ui_PurchasesLoading.activeSelf);
        World.Output("wait 1");
        Assert.False(Host.gameplay.ui_PurchasesLoading.activeSelf);
        // Without a paid purchase, the store's answer leaves the remove-ads button visible.
        Assert.True(Host.buttons["settings remove ads"].activeSelf);

        // Marking the product paid and then restoring hides the button; completing a wall
        // afterwards still prints haptics but no interstitial.
        AppStore.MarkPaid("remove_ads");
        World.Output("press restore purchases", "wait 1");
        Assert.False(Host.buttons["settings remove ads"].activeSelf);
        string output = World.Output("press settings back", "tap", "swipe right", "swipe up", "swipe left", "swipe down");
        Assert.Contains("haptic: medium", output);
        Assert.DoesNotContain("ad: interstitial", output);
    }
}
