/*
 * Tests that run the splash and main menu scenes through clicks and direct calls: each test loads
 * the menu, sometimes after seeding saved gold or unlock counts. It then checks panels, button
 * states, saved preferences and the lines printed in place of ads, store pages and purchases. Some
 * tests carry menu choices, such as sound settings or an equipped gun, into the gameplay scene.
 * This shows that the saved values and statics reach that scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashOpensTheMainMenuAfterTwoSeconds()
    {
        Load("splash");
        Wait(1.9f);
        // At 1.9 seconds the splash is still active, and by 2.1 seconds the main menu has replaced
        // it.
        Assert.Equal("splash", Scene());
        Wait(0.2f);
        Assert.Equal("mainmenu", Scene());
    }

    [Fact]
    public void MenuOpensWithBannerSeededKeysLevelsCoinsSoundAndModes()
    {
        PlayerPrefs.SetInt(PP.goldCoins, 70);
        // A mode selection flag of 1 makes the menu open on mode selection and resets the flag to
        // 0.
        gamecontroller.modeSelectionPanelActive = 1;
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        Assert.Equal(1, Printed("AdMob banner"));
        // On fresh data the menu stores an unlocked-levels key, so only the first level button is
        // shown.
        Assert.True(PlayerPrefs.HasKey(PP.unlockedLevels));
        Assert.True(mm.allLevelButtons[0].activeSelf);
        Assert.False(mm.allLevelButtons[1].activeSelf);
        Assert.True(mm.allLevelBtnDisabled[1].activeSelf);
        Assert.Equal("70", mm.goldCoins.text);
        Assert.True(mm.soundButtons[0].activeSelf);
        Assert.False(mm.musicBg.GetComponent<AudioSource>().mute);
        Assert.True(mm.modeButtons[0].transform.Find("arrow").gameObject.activeSelf);
        Assert.False(mm.modeButtons[1].activeSelf);
        Assert.True(mm.modeSelection.activeSelf);
        Assert.Equal(0, gamecontroller.modeSelectionPanelActive);
    }

    [Fact]
    public void ModesShownUpToTheLastHoldingAnUnlockedLevel()
    {
        PlayerPrefs.SetInt(PP.unlockedLevelsPreference, 8);
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        // With eight levels unlocked the arrow marks the second mode and the third mode stays
        // hidden. Nine levels reveal the third mode and move the arrow to it.
        Assert.True(mm.modeButtons[1].transform.Find("arrow").gameObject.activeSelf);
        Assert.False(mm.modeButtons[2].activeSelf);
        PlayerPrefs.SetInt(PP.unlockedLevelsPreference, 9);
        // modeUnlockingSystem is called directly to re-evaluate the modes without reloading the
        // scene.
        mm.modeUnlockingSystem();
        Assert.True(mm.modeButtons[2].transform.Find("arrow").gameObject.activeSelf);
        Assert.False(mm.modeButtons[1].transform.Find("arrow").gameObject.activeSelf);
    }

    [Fact]
    public void SettingsSwapButtonsSaveAndMuteAndGameplayFollows()
    {
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        Do("click settings");
        Assert.True(mm.settingspanel.activeSelf);
        Assert.Equal(1, Printed("AdMob interstitial"));
        // Clicking musicon mutes the music and swaps to the second music button, and musicoff
        // saves 0. The same pattern holds for sound: soundon saves 1 and mutes the click sound.
        Do("click musicon");
        Assert.True(mm.musicButtons[1].activeSelf);
        Assert.True(mm.musicBg.GetComponent<AudioSource>().mute);
        Do("click musicoff");
        Assert.Equal(0, PlayerPrefs.GetInt(PP.musicPreference));
        Do("click musicon");
        Do("click soundon");
        Assert.Equal(1, PlayerPrefs.GetInt(PP.soundPreference));
        Assert.True(mm.buttonClickSound.GetComponent<AudioSource>().mute);
        Do("click soundoff");
        Assert.False(mm.buttonClickSound.GetComponent<AudioSource>().mute);
        Do("click soundon");
        Do("click settingsclose");
        Assert.False(mm.settingspanel.activeSelf);
        // The sequence ends with music muted and sound preference 1. Reloading the menu and then
        // starting a level shows both saved settings are read again there.
        Load("mainmenu");
        Assert.True(Menu().soundButtons[1].activeSelf);
        Level(0);
        Assert.True(GC().bgMusic.GetComponent<AudioSource>().mute);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void ModeAndLevelChoiceAndBack()
    {
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        Do("click play");
        Assert.Equal(1, Printed("AdMob interstitial"));
        Assert.True(mm.modeSelection.activeSelf);
        // "click 1" picks mode 1 here and level 1 in the level panel that follows. Level 1 maps to
        // selectedLevel 1 and to the first button, at index 0.
        Do("click 1");
        Assert.Equal("1", mm.selectedtextText.text);
        Do("click modeplay");
        Assert.True(mm.levelSelection.activeSelf);
        Assert.True(mm.levelsButton[0].GetComponent<Button>().interactable);
        // On fresh data only the first level button is interactable.
        Assert.False(mm.levelsButton[1].GetComponent<Button>().interactable);
        Do("click 1");
        Assert.Equal(1, mainmenucontroller.selectedLevel);
        Assert.True(mm.levelsButton[0].transform.Find("arrow").gameObject.activeSelf);
        Do("click levelsback");
        Assert.True(mm.modeSelection.activeSelf);
        Do("click modeback");
        Assert.True(mm.mainmenuPanel.activeSelf);
        Assert.False(mm.modeplusLevelSelectionPanel.activeSelf);
    }

    [Fact]
    public void LevelButtonsOpenBelowAtAndPastTheModesUnlockedCount()
    {
        PlayerPrefs.SetInt(PP.unlockedLevelsPreference, 6);
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        int[] open = new int[3];
        for (int mode = 1; mode <= 3; mode++)
        {
            // The mode is set through the static field and the level buttons are rebuilt directly,
            // with no clicks.
            mainmenucontroller.selectedMode = mode;
            mm.unlockingLevelsSystem();
            foreach (GameObject b in mm.levelsButton) if (b.GetComponent<Button>().interactable) open[mode - 1]++;
        }
        // With six levels unlocked, modes 1, 2 and 3 open 4, 2 and 4 buttons.
        Assert.Equal(new[] { 4, 2, 4 }, open);
    }

    [Fact]
    public void LevelButtonSavesTheLevelShowsLoadingAndLoadsGameplay()
    {
        PlayerPrefs.SetInt(PP.unlockedLevels, 3);
        Load("mainmenu");
        // The button's click handler is invoked directly. It saves level 3, shows the loading
        // panel and prints one interstitial, and the gameplay scene is active after one frame.
        Menu().allLevelButtons[3].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(3, PlayerPrefs.GetInt(PP.selectedLevel));
        Assert.True(Menu().loadingPanel.activeSelf);
        Assert.Equal(1, Printed("AdMob interstitial"));
        Frame();
        Assert.Equal("gameplay day light", Scene());
    }

    [Fact]
    public void StoreShowsBuysAndEquipsAndTheGunIsCarriedIntoGameplay()
    {
        PlayerPrefs.SetInt(PP.goldCoins, 500);
        Load("mainmenu");
        mainmenucontroller mm = Menu();
        Do("click store");
        // Opening the store prints one unrewarded video.
        Assert.Equal(1, Printed("Unity Ads video: video"));
        Assert.True(mm.gunObject3d.activeSelf);
        Do("click 3");
        Assert.True(mm.gunsGameObjects[2].activeSelf);
        Assert.True(mm.gunProperties[2].activeSelf);
        Assert.Equal("300", mm.gunsPriceText.text);
        Do("click buy");
        // Gun 3 costs 300, so 500 gold leaves 200. The purchase is saved under the weapon key
        // built with 3, and the gun is equipped.
        Assert.Equal(200, PlayerPrefs.GetInt(PP.goldCoins));
        Assert.Equal(1, PlayerPrefs.GetInt(PP.weaponslockingunlocking + 3));
        Assert.True(mm.equppedButton.activeSelf);
        Assert.Equal(3, mainmenucontroller.finalSelectedGun);
        // Gun 2 needs no buy button; choosing it equips it, and the choice reaches gameplay as the
        // current weapon.
        Do("click 2");
        Assert.False(mm.buyButton.activeSelf);
        Assert.Equal(2, mainmenucontroller.finalSelectedGun);
        Do("click storeNext");
        Assert.True(mm.modeplusLevelSelectionPanel.activeSelf);
        Assert.False(mm.storePanel.activeSelf);
        Do("click storeback");
        Level(0);
        Assert.Equal(2, PlayerWeapons.currentSelectedWeapon);
    }

    [Fact]
    public void BuyingWithTooLittleGoldKeepsItAndGunNineStaysOwned()
    {
        PlayerPrefs.SetInt(PP.goldCoins, 850);
        Load("mainmenu");
        Do("click store");
        Do("click 9");
        Do("click buy");
        Assert.True(Menu().notenoughcash.activeSelf);
        // Gun 9 at 850 gold shows the not-enough-cash notice and keeps the gold. At 900 gold the
        // purchase takes all of it, and choosing it again shows it as equipped rather than for
        // sale.
        Assert.Equal(850, PlayerPrefs.GetInt(PP.goldCoins));
        PlayerPrefs.SetInt(PP.goldCoins, 900);
        Do("click buy");
        Assert.Equal(0, PlayerPrefs.GetInt(PP.goldCoins));
        Do("click 9");
        Assert.False(Menu().buyButton.activeSelf);
        Assert.True(Menu().equppedButton.activeSelf);
    }

    [Fact]
    public void FreeCashPaysThreeHundredForAWatchedVideo()
    {
        Load("mainmenu");
        Do("click freecash");
        Assert.Equal(1, Printed("Unity Ads video: rewardedVideo"));
        // Starting from no saved gold, one rewarded video pays 300 and updates the shown count.
        Assert.Equal(300, PlayerPrefs.GetInt(PP.goldCoins));
        Assert.Equal("300", Menu().goldCoins.text);
    }

    [Fact]
    public void WithNoVideoReadyTheNoticeShowsInMenuAndGameplay()
    {
        Load("mainmenu");
        // Loading the menu makes videos available, as the free cash test shows. Clearing the flag
        // afterwards leaves none, so both the menu and the gameplay revive show their no-video
        // notices and the lose panel stays open.
        Advertisement.isInitialized = false;
        Do("click freecash");
        Assert.True(Menu().novideoavailable.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(PP.goldCoins));
        Level(0);
        GC().ShowLoseWinPanel();
        Do("click revive");
        Assert.True(GC().novideoText.activeSelf);
        Assert.True(GC().losePanel.activeSelf);
    }

    [Fact]
    public void ExitPanelClosesOrQuits()
    {
        Load("mainmenu");
        Do("click exit");
        Assert.True(Menu().exitPanel.activeSelf);
        Do("click exitno");
        Assert.False(Menu().exitPanel.activeSelf);
        Do("click exit");
        Do("click exityes");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenStorePages()
    {
        Load("mainmenu");
        Do("click rateus");
        Do("click moregames");
        // Printed matches line starts, so only the store address up to "id=" is checked.
        Assert.Equal(1, Printed("Open URL: https://play.google.com/store/apps/details?id="));
        Assert.Equal(1, Printed("Open URL: https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void InAppPanelButtonsRunThePurchases()
    {
        Load("mainmenu");
        Do("click inapp");
        Assert.True(Menu().inAppPanel.activeSelf);
        foreach (string b in new[] { "removeads", "goldcoins", "cash", "unlockalllevels" }) Do("click buy" + b);
        // Each of the four purchase buttons prints its purchase line exactly once.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Printed("buyRemoveAds"), Printed("buyGoldCoins"), Printed("buyCash"), Printed("buyUnlockAllLevels") });
        Do("click inappback");
        Assert.False(Menu().inAppPanel.activeSelf);
    }
}
