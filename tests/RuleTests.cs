/*
 * Pins the edge cases behind the jobs: store price and index limits, selecting an unowned item,
 * crashes after game over, the two-second pause freeze, Escape while paused, default steering, the
 * GameStart and splash ad conditions, and when click sounds play. Each test sets what it needs,
 * opens one scene, drives it through Run and checks the branch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, grouped by the part that holds them.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BuyConfirmsAtTheExactPriceAndRefusesOneShort()
    {
        // 499 is one short of item 1's 500 price, so Buy shows the not-enough-cash message instead
        // of the confirmation.
        PlayerPrefs.SetInt("Cash", 499);
        Open("MainMenu");
        Run("JeepStore SetActive true", "JeepStore Next", "JeepStore Buy");
        Assert.True(Active("JeepStore.NECMessage"));
        Assert.False(Active("JeepStore.ConfirmBuy"));
        Run("JeepStore OKButton");
        Assert.False(Active("JeepStore.NECMessage"));
        // Exactly 500 is enough to confirm; No then closes the prompt without spending.
        PlayerPrefs.SetInt("Cash", 500);
        Run("JeepStore Buy");
        Assert.True(Active("JeepStore.ConfirmBuy"));
        Assert.False(Active("JeepStore.NECMessage"));
        Run("JeepStore No");
        Assert.False(Active("JeepStore.ConfirmBuy"));
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void NextAndPreviousStopAtBothEnds()
    {
        Open("MainMenu");
        // Previous at index 0 stays at 0 and hides the previous button.
        Run("JeepStore SetActive true", "JeepStore Previous");
        StoreManager store = Get<StoreManager>("JeepStore");
        Assert.Equal(0, store.arrayIndex);
        Assert.False(Active("JeepStore.previousButton"));
        // Three Next presses stop at index 2, priced 2000, where the next button hides.
        Run("JeepStore Next", "JeepStore Next", "JeepStore Next");
        Assert.Equal(2, store.arrayIndex);
        Assert.Equal("2000", Get<Text>("JeepStore.PriceText").text);
        Assert.False(Active("JeepStore.nextButton"));
        Assert.True(Active("JeepStore.previousButton"));
    }

    [Fact]
    public void BackFromALevelShowsSelectButDoesNotEquipAnUnownedItem()
    {
        UIController.SelectionMode = "levels";
        Open("MainMenu");
        // In levels mode a preset index 1 shows Select for an item never bought; Select marks it
        // selected but leaves EquipedItemJeep at 0 and Play hidden.
        Run("JeepStore arrayIndex 1", "JeepStore SetActive true");
        Assert.True(Active("JeepStore.selectButton"));
        Assert.False(Active("JeepStore.buyButton"));
        Run("JeepStore Select");
        Assert.True(Active("JeepStore.selectedButton"));
        Assert.False(Active("JeepStore.Play"));
        Assert.Equal(0, PlayerPrefs.GetInt("EquipedItemJeep"));
    }

    [Fact]
    public void NoCrashOnceTheGameIsOver()
    {
        Open("GamePlay");
        // With gameOver already set, even 100 damage shows neither panel.
        gameManager.gameOver = true;
        Run("UIController Crashed 100");
        Assert.False(Active("CrashPanel"));
        Assert.False(Active("DamagePanel"));
    }

    [Fact]
    public void ResumeWithinTwoSecondsCancelsTheFreeze()
    {
        Open("GamePlay");
        // Resuming 1 s after Pause, then waiting 1.5 s, passes the 2 s mark with time still
        // running.
        Run("UIController Pause", "wait 1", "UIController Resume", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeIsIgnoredWhilePaused()
    {
        Open("GamePlay");
        // Escape during a pause neither opens ExitPanel nor stops time.
        Run("UIController Pause", "key Escape", "wait 0.02");
        Assert.False(Active("ExitPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NoSavedTiltStartsWithButtonSteering()
    {
        // With no Tilt saved, button steering is the default.
        Open("GamePlay");
        RCCCarControllerV2 car = Get<RCCCarControllerV2>("Car");
        Assert.False(car.useAccelerometerForSteer);
        Assert.True(car.autoFindButtons);
        Assert.True(Get<Toggle>("btncntrl").isOn);
        Assert.False(Get<Toggle>("btnTilt").isOn);
    }

    [Fact]
    public void NoGameStartAdUnlessGamePanelAdsIsOne()
    {
        Open("MainMenu");
        // GamePanelAds is not set here, so selecting level 0 logs no GameStart ad.
        Run("LevelsPanel SetActive true", "LevelsPanel SelectLevels 0");
        Assert.DoesNotContain("ad: GameStart", Output);
    }

    [Fact]
    public void NoSplashAdOffAndroid()
    {
        // Off Android the splash still reaches MainMenu within 5.1 s but logs no ad.
        Application.platform = RuntimePlatform.WindowsEditor;
        Open("Loading");
        Run("wait 5.1");
        Assert.Equal("MainMenu", Scene);
        Assert.DoesNotContain("ad: SplashAd", Output);
    }

    [Fact]
    public void ClickIsSilentUnlessSoundIsOneButTheStoresAlwaysPlay()
    {
        Open("GamePlay");
        // Sound is not set, so the gameplay click stays silent, while the store's own click source
        // plays regardless.
        Run("UIController ButtonClick");
        Assert.False(Get<AudioSource>("UIController").isPlaying);
        Open("MainMenu");
        Run("JeepStore SetActive true", "JeepStore Next");
        Assert.True(Get<AudioSource>("JeepStore.BtnClickSound").isPlaying);
    }
}
