/*
 * Drives each job in turn, setting PlayerPrefs or the platform first, opening a scene, feeding Run
 * with button, key, trigger and wait commands, then checking active objects, saved prefs, the
 * current scene and the ad or URL lines in Output. Waits are placed just either side of each timed
 * change, so the asserts pin down when a delay fires and not only that it fires. Values a test
 * relies on are set at its top, before Open, so the scene sees them when it starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in JOBS.md, in its order.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void SplashShowsTheAdOnAndroidThenLoadsTheMainMenu()
    {
        // The platform is set before Open so the splash sees Android from its first frame.
        Application.platform = RuntimePlatform.Android;
        Open("Loading");
        // The ad must be absent at 2.4 s and present at 2.6 s, so it fires between the two.
        Run("wait 2.4");
        Assert.DoesNotContain("ad: SplashAd", Output);
        Run("wait 0.2");
        Assert.Contains("ad: SplashAd", Output);
        // At 4.8 s the scene is still Loading and by 5.1 s it is MainMenu, bracketing the switch.
        Run("wait 2.2");
        Assert.Equal("Loading", Scene);
        Run("wait 0.3");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuOpensTheMainPanelOrTheLevelsInItsMode()
    {
        Open("MainMenu");
        Assert.True(Active("MainPanel"));
        Assert.False(Active("LevelsPanel"));
        // Opened directly, the menu shows the main panel and leaves islevelBack false.
        Assert.False(menuController.islevelBack);
        Open("GamePlay");
        // Choosing Levels from GamePlay sets the mode that makes the menu open on the level list
        // instead.
        Run("UIController SelectionBtn Levels", "wait 0.02");
        Assert.True(Active("LevelsPanel"));
        Assert.False(Active("MainPanel"));
        Assert.True(menuController.islevelBack);
    }

    [Fact]
    public void LevelSelectLoadsGamePlayShowingOnlyThatLevel()
    {
        // Bus level 2 is unlocked on its own, so BusLevels2 opens while BusLevels1 stays locked,
        // showing each level unlocks by its own key and not by order; GamePanelAds at 1 lets the
        // GameStart ad show.
        PlayerPrefs.SetInt("BusLevel_2", 1);
        PlayerPrefs.SetInt("GamePanelAds", 1);
        Open("MainMenu");
        Run("LevelsPanel SetActive true");
        Assert.All(new[] { "AutoLevels0", "JeepLevels0", "BusLevels0" }, level => Assert.True(Get<Button>(level).interactable));
        Assert.True(Get<Button>("BusLevels2").interactable);
        Assert.False(Get<Button>("BusLevels1").interactable);
        // Selecting saves the level number and shows Loading with the ad before the scene changes.
        Run("LevelsPanel SelectLevels 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level Number"));
        Assert.True(Active("Loading"));
        Assert.Contains("ad: GameStart", Output);
        Run("wait 0.02");
        Assert.Equal("GamePlay", Scene);
        // In GamePlay only the chosen level's root is active.
        Assert.Equal(new[] { false, false, true }, new[] { Active("Levels0"), Active("Levels1"), Active("Levels2") });
    }

    [Fact]
    public void JeepStoreBuysSelectsAndEasesTowardTheItem()
    {
        // With 600 cash, item 1's 500 price leaves 100, checked both in prefs and on the cash
        // label.
        PlayerPrefs.SetInt("Cash", 600);
        Open("MainMenu");
        Run("JeepStore SetActive true", "JeepStore Next");
        Assert.Equal("500", Get<Text>("JeepStore.PriceText").text);
        Assert.True(Active("JeepStore.buyButton"));
        Assert.True(Active("JeepStore.previousButton"));
        Run("JeepStore Buy");
        Assert.True(Active("JeepStore.ConfirmBuy"));
        // Yes completes the purchase and closes the prompt, and Select equips index 1, which
        // brings up Play.
        Run("JeepStore Yes", "JeepStore Select");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyItem_Jeep1"));
        Assert.Equal(1, PlayerPrefs.GetInt("EquipedItemJeep"));
        Assert.False(Active("JeepStore.ConfirmBuy"));
        Assert.True(Active("JeepStore.selectedButton"));
        Assert.True(Active("JeepStore.Play"));
        Run("wait 1");
        // Item 1 has EngineRPM 60 and sits at x = 10; both ease toward it without reaching it.
        Assert.InRange(Get<Image>("JeepStore.specsSlider0").fillAmount, 0.7f, 0.8f);
        Assert.InRange(Get<Camera>("JeepStore.StoreCamera").transform.position.x, 9.5f, 9.99f);
        Assert.Equal("100", Get<Text>("JeepStore.totalCashText").text);
        // Watching a video here only logs the rewarded ad request.
        Run("JeepStore WatchVideo");
        Assert.Contains("ad: rewardedVideo", Output);
    }

    [Fact]
    public void BusStoreKeepsItsPurchasesApartFromTheJeeps()
    {
        PlayerPrefs.SetInt("Cash", 2500);
        Open("MainMenu");
        // Two Next presses reach item 2; cash falls from 2500 to 500, and the purchase lands under
        // the Bus keys while BuyItem_Jeep2 stays 0.
        Run("BusStore SetActive true", "BusStore Next", "BusStore Next", "BusStore Buy", "BusStore Yes", "BusStore Select");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyItem_Bus2"));
        Assert.Equal(2, PlayerPrefs.GetInt("EquipedItemBus"));
        Assert.Equal(0, PlayerPrefs.GetInt("BuyItem_Jeep2"));
        Assert.True(Active("BusStore.Play"));
    }

    [Fact]
    public void RikshawStoreGivesEditorCashAndRewardsAWatchedVideo()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        Open("MainMenu");
        // Opening the store in the editor is expected to leave 10000 cash.
        Run("RikshawStore SetActive true");
        Assert.Equal(10000, PlayerPrefs.GetInt("Cash"));
        Run("RikshawStore Next", "RikshawStore Buy", "RikshawStore Yes", "RikshawStore Select");
        Assert.Equal(1, PlayerPrefs.GetInt("EquipedItemRikshaw"));
        Assert.Equal(0, PlayerPrefs.GetInt("BuyItem_Jeep1"));
        // In the editor the rewarded video pays out, cash ends at 10500 in both prefs and label,
        // and the video button hides.
        Run("RikshawStore WatchVideo", "wait 0.02");
        Assert.Equal(10500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("10500", Get<Text>("RikshawStore.totalCashText").text);
        Assert.False(Active("RikshawStore.videoButton"));
    }

    [Fact]
    public void ParkingFourSecondsCompletesTheLevel()
    {
        Open("GamePlay");
        // Leaving the spot after 3 s discards that time: 1.5 s into the fresh stay the controls
        // and slider are still up and the countdown reads 1.
        Run("stay ParkingSpot Player 3", "leave ParkingSpot Player", "stay ParkingSpot Player 1.5");
        Assert.True(Active("CarControls"));
        Assert.True(Active("Slider"));
        Assert.Equal("1", Get<Text>("CountDownText").text);
        // Another 2.6 s, 4.1 s of unbroken stay, completes the park: the controls go and the
        // parking text is hidden.
        Run("stay ParkingSpot Player 2.6");
        Assert.False(Active("CarControls"));
        Assert.False(Get<Text>("ParkingText").enabled);
        // About a second later the text returns, the game pauses, 100 cash is paid and
        // LevelComplete shows.
        Run("wait 1.1");
        Assert.True(Get<Text>("ParkingText").enabled);
        Assert.True(UIController.isPause);
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Active("LevelComplete"));
        Assert.True(gameManager.gameOver);
    }

    [Fact]
    public void CrashAtFullDamageFailsTheMission()
    {
        Open("GamePlay");
        // 60 damage only flashes DamagePanel, which hides within 1.6 s; the next 40 bring the
        // total to 100 and open the crash panel instead.
        Run("UIController Crashed 60");
        Assert.True(Active("DamagePanel"));
        Assert.False(Active("CrashPanel"));
        Run("wait 1.6");
        Assert.False(Active("DamagePanel"));
        Run("UIController Crashed 40");
        Assert.True(Active("CrashPanel"));
        Assert.False(Active("GamePlayUI"));
        // Confirming the crash moves on to LevelFailed and ends the game.
        Run("UIController Crashed_ok");
        Assert.False(Active("CrashPanel"));
        Assert.True(Active("LevelFailed"));
        Assert.True(gameManager.gameOver);
    }

    [Fact]
    public void PauseFreezesTimeTwoSecondsLaterAndResumeLetsItRun()
    {
        Open("GamePlay");
        // Pause shows its panel and logs the Pause ad at once, but time keeps running.
        Run("UIController Pause");
        Assert.True(Active("PausePanel"));
        Assert.False(Active("GamePlayUI"));
        Assert.Contains("ad: Pause", Output);
        // timeScale is still 1 at 1.9 s and 0 at 2.1 s, so the freeze lands at about 2 s.
        Run("wait 1.9");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Run("UIController Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PausePanel"));
        Assert.True(Active("GamePlayUI"));
    }

    [Fact]
    public void EscapeOpensTheExitPromptNoClosesItYesQuits()
    {
        // Application.quitting is hooked so the quit can be observed without the process ending.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Open("GamePlay");
        // Escape is read on a frame, hence the wait; it stops time and swaps the gameplay UI for
        // ExitPanel.
        Run("key Escape", "wait 0.02");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("ExitPanel"));
        Assert.False(Active("GamePlayUI"));
        Run("UIController No");
        Assert.False(Active("ExitPanel"));
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape", "wait 0.02", "UIController Yes");
        // The handler is removed before the assert so a failure cannot leave it attached for later
        // tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void RetryNextAndMainMenuLoadTheirScenes()
    {
        Open("GamePlay");
        // The UIController object is kept so NotSame can show Retry loaded a new scene rather than
        // resetting the old one.
        GameObject before = Program.Named("UIController");
        Run("UIController Retry");
        Assert.True(Active("Loading"));
        Assert.Contains("ad: Restart", Output);
        Run("wait 0.02");
        Assert.Equal("GamePlay", Scene);
        Assert.NotSame(before, Program.Named("UIController"));
        // Next saves Level Number 1 and shows the level list with the NextLevel ad.
        Run("UIController Next", "wait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("Level Number"));
        Assert.True(Active("LevelsPanel"));
        Assert.Contains("ad: NextLevel", Output);
        Open("GamePlay");
        // MainMenu from GamePlay opens the main panel with islevelBack false, unlike the Levels
        // choice.
        Run("UIController MainMenu", "wait 0.02");
        Assert.Equal("MainMenu", Scene);
        Assert.True(Active("MainPanel"));
        Assert.False(menuController.islevelBack);
    }

    [Fact]
    public void SettingsBlockEscapeAndOkLetsTimeRun()
    {
        Open("GamePlay");
        // With SettingPanel open, Escape does not bring up ExitPanel.
        Run("UIController Settings", "key Escape", "wait 0.02");
        Assert.True(Active("SettingPanel"));
        Assert.False(Active("ExitPanel"));
        // Pause still freezes time after 2 s while settings are open, and OK both closes settings
        // and clears the pause so time runs again.
        Run("UIController Pause", "wait 2.1");
        Assert.Equal(0f, Time.timeScale);
        Run("UIController OK");
        Assert.False(Active("SettingPanel"));
        Assert.False(UIController.isPause);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SteeringFollowsTheSavedChoiceAndTheToggles()
    {
        // A saved Tilt of 1 starts the car on the accelerometer with button steering off.
        PlayerPrefs.SetInt("Tilt", 1);
        Open("GamePlay");
        RCCCarControllerV2 car = Get<RCCCarControllerV2>("Car");
        Toggle tilt = Get<Toggle>("btnTilt");
        Toggle buttons = Get<Toggle>("btncntrl");
        Assert.True(car.useAccelerometerForSteer);
        Assert.False(car.autoFindButtons);
        Assert.False(buttons.isOn);
        // Turning on button control saves Tilt 0 and Btn_controls 1, turns tilt off, and leaves
        // the chosen toggle non-interactable so only the other can be pressed.
        Run("btncntrl isOn true", "CarControls ButtonCarCtrl");
        Assert.False(car.useAccelerometerForSteer);
        Assert.True(car.autoFindButtons);
        Assert.False(tilt.isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Tilt"));
        Assert.Equal(1, PlayerPrefs.GetInt("Btn_controls"));
        Assert.False(buttons.interactable);
        Assert.True(tilt.interactable);
        // Switching back mirrors every flag and both prefs.
        Run("btnTilt isOn true", "CarControls tilt");
        Assert.True(car.useAccelerometerForSteer);
        Assert.False(buttons.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Tilt"));
        Assert.Equal(0, PlayerPrefs.GetInt("Btn_controls"));
        Assert.False(tilt.interactable);
        Assert.True(buttons.interactable);
    }

    [Fact]
    public void MoreGamesOpensTheDevelopersStorePage()
    {
        Open("GamePlay");
        Run("UIController MoreGames");
        // Only the developer page prefix is checked, so any id after it passes.
        Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=", Output);
    }

    [Fact]
    public void ClickSoundPlaysWhenSoundIsOne()
    {
        // Sound must be 1 for these clicks to play; each clicked object has its own AudioSource.
        PlayerPrefs.SetInt("Sound", 1);
        Open("GamePlay");
        Run("UIController ButtonClick", "CarControls ButtonClick");
        Assert.True(Get<AudioSource>("UIController").isPlaying);
        Assert.True(Get<AudioSource>("CarControls").isPlaying);
        Open("MainMenu");
        Run("LevelsPanel SetActive true", "wait 0.02", "LevelsPanel ButtonClick");
        Assert.True(Get<AudioSource>("LevelsPanel").isPlaying);
    }

    [Fact]
    public void FlasherPulsesTheLightAndTheSprite()
    {
        Open("GamePlay");
        Light light = Get<Light>("FlashLight");
        SpriteRenderer sprite = Get<SpriteRenderer>("FlashSprite");
        // Speed 1: half way at 0.5 s, at the second colour at 1 s, half way back at 1.5 s.
        Run("wait 0.48");
        // The ranges bracket halfway at 0.48 s, near the second colour at 0.98 s and halfway back
        // at 1.48 s, with light and sprite moving together.
        Assert.InRange(light.color.g, 0.42f, 0.5f);
        Assert.InRange(sprite.material.color.b, 0.22f, 0.3f);
        Run("wait 0.5");
        Assert.InRange(light.color.g, 0.88f, 0.92f);
        Assert.InRange(sprite.material.color.b, 0.016f, 0.05f);
        Run("wait 0.5");
        Assert.InRange(light.color.g, 0.42f, 0.5f);
    }
}
