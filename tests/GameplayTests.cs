/*
 * Tests that drive gameplay levels through the shared base: each test picks a level, advances
 * simulated time or frames, issues commands such as "shoot", "headshot" or button clicks, and then
 * checks scene objects, static counters, saved preferences and printed lines. Levels are started
 * with Level, which sets the saved level index and gives the level prefab its second frame to
 * start. The expected numbers, such as 10 score per kill or 205 gold after a win, are traced from
 * the base's reset values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void LevelStartsFromItsPrefab()
    {
        PlayerPrefs.SetInt(PP.soundPreference, 1);
        // Sound preference 1 is expected to leave the audio listener silent once the level starts.
        Level(2);
        LevelController lc = LC();
        GameObject player = GameObject.Find("FPS Player");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("level2(Clone)", lc.name);
        // The mission text is compared exactly, double spaces included.
        Assert.Equal("Get  7  2 Zombie Headshots Zombie Kills", GC().missionContent.text);
        Assert.Equal(lc.playerPosition.transform.position, player.transform.position);
        Assert.Equal(120, player.GetComponent<FPSPlayer>().maximumHitPoints);
        Assert.Equal(60, Object.FindObjectOfType<SmoothMouseLook>().maximumX);
        // Bonus cash is a static field, so it is read from the class rather than from the found
        // controller.
        Assert.Equal(150, gamecontroller.bonusCash);
        Assert.True(GC().hurdleposition[0].activeSelf);
        Assert.False(GC().hurdleposition[1].activeSelf);
    }

    [Fact]
    public void LevelIndexEightGetsItsHealthReapplied()
    {
        Level(8);
        FPSPlayer player = Object.FindObjectOfType<FPSPlayer>();
        // Health is dropped after the level has started; within 0.1 seconds it should be set back
        // to 150, the value for level index eight.
        player.hitPoints = 1;
        Wait(0.1f);
        Assert.Equal(150, player.hitPoints);
    }

    [Fact]
    public void WavesSpawnThenBannerAndBosses()
    {
        Level(2);
        Wait(2);
        // After two seconds three zombies exist, the first placed at (0, 0, 20).
        Assert.Equal(3, Zombies().Length);
        Assert.Equal(new Vector3(0, 0, 20), Zombies()[0].transform.position);
        Wait(5.6f);
        Assert.Equal(8, Zombies().Length);
        // By 7.6 seconds the waves total eight zombies, two of them bosses, and three more seconds
        // add none.
        Assert.Equal(2, Zombies().Count(z => z.name == "boss zombie(Clone)"));
        Assert.True(Shown("Waves Completed"));
        Wait(3);
        Assert.Equal(8, Zombies().Length);
    }

    [Fact]
    public void TimedSurvivalCountsDownSpawnsAndLosesAtZero()
    {
        Level(3);
        Wait(10);
        // Ten seconds in, the timer reads 20; just over twenty more seconds end the level with the
        // lose panel.
        Assert.Equal("20", LC().timerText.text);
        Assert.Equal(3, Zombies().Length);
        Wait(20.1f);
        Assert.True(GC().losePanel.activeSelf);
    }

    [Fact]
    public void TimedMissionMetAtZeroIsAWin()
    {
        Level(3);
        Wait(16);
        // The test kills every zombie and then lets the timer run out on the next frame, so the
        // mission counts as met at zero. It expects the tick, not the lose panel, and then the win
        // panel after about two seconds.
        foreach (GameObject z in Zombies()) z.GetComponent<CharacterDamage>().Die();
        LC().timeToSurvive = 0.01f;
        Frame();
        Assert.False(GC().losePanel.activeSelf);
        Assert.True(GC().missionTick.activeSelf);
        Wait(2.1f);
        Assert.True(GC().winPanel.activeSelf);
    }

    [Fact]
    public void TimerSpawningStopsAtThirtySeven()
    {
        PlayerPrefs.SetInt(PP.selectedLevel, 3);
        // Load is used instead of Level so the spawn delay and survival time can be changed before
        // the level prefab starts on the second frame. At a 0.1 second delay ten seconds could
        // spawn far more than 37, so the assertion shows where spawning stops.
        Load("gameplay day light");
        LC().zombieInsDelayTimerMission = 0.1f;
        LC().timeToSurvive = 100;
        Wait(10);
        Assert.Equal(37, Zombies().Length);
    }

    [Fact]
    public void KillsAndHeadshotsCountScoreAndShowTexts()
    {
        Level(0);
        Wait(2);
        Do("shoot");
        Assert.Equal(1, LC().killedZombies);
        // Score starts at 50 from the base reset, so one kill adding 10 gives 60.
        Assert.Equal(60, gamecontroller.ScoreCounter);
        Assert.Equal("1", GC().killedZombiesText.text);
        Assert.True(Shown("10+"));
        Do("headshot");
        Assert.Equal(1, gamecontroller.headShotCounter);
        Assert.Equal("1", GC().HeadshotText.text);
        Assert.True(Shown("Headshot+"));
        Assert.Empty(Zombies());
    }

    [Fact]
    public void ASecondHitOnTheSameHeadDoesNothing()
    {
        Level(0);
        // Waiting 0.6 seconds gives the first zombie time to spawn before its head is hit.
        Wait(0.6f);
        headshotScript head = Zombies()[0].GetComponentsInChildren<headshotScript>()[0];
        head.headShotDetected();
        head.headShotDetected();
        Assert.Equal(1, gamecontroller.headShotCounter);
        Assert.Equal(1, LC().killedZombies);
    }

    [Fact]
    public void HealthBarFollowsHitPoints()
    {
        Level(0);
        Object.FindObjectOfType<FPSPlayer>().hitPoints = 25;
        Frame();
        // With 25 hit points the bar fill is 0.25, which fits a 100 point maximum on level 0.
        Assert.Equal(0.25f, GameObject.FindGameObjectWithTag("PHB").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void WinUnlocksStopsPaysAndSpinsTheTotals()
    {
        Level(0);
        Wait(5);
        Do("headshot");
        // One headshot and four kills are needed to win level 0; the last kill comes one second
        // after the first three.
        for (int i = 0; i < 3; i++) Do("shoot");
        Wait(1);
        Do("shoot");
        gamecontroller gc = GC();
        Assert.True(gc.victorySoundGameObject.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt(PP.unlockedLevels));
        Assert.True(Shown("Mission Complete"));
        Assert.Empty(Zombies());
        Wait(2.1f);
        Assert.True(gc.winPanel.activeSelf);
        Assert.False(Object.FindObjectOfType<Pointer>().isAutoFire);
        // The 205 gold is bonus 100 plus cash 100 plus headshots 5, as the total texts show three
        // seconds later.
        Assert.Equal(205, PlayerPrefs.GetInt(PP.goldCoins));
        Wait(3);
        Assert.Equal(new[] { "100", "100", "5", "205" }, new[] { gc.bonusText.text, gc.cashEarnedText.text, gc.headShotsText.text, gc.totalCashText.text });
        Assert.Equal(1, Printed("AdMob interstitial"));
        // Calling the win panel a second time must not pay again, so the gold stays at 205.
        gc.ShowGameWinPanel();
        Wait(5);
        Assert.Equal(205, PlayerPrefs.GetInt(PP.goldCoins));
    }

    [Fact]
    public void NextLevelUnlocksOnlyFromTheHighestAndNotPastFourteen()
    {
        PlayerPrefs.SetInt(PP.unlockedLevels, 2);
        Level(0);
        // Winning level 0 while two levels are unlocked leaves the count at 2, and winning level
        // 14 leaves it at 14.
        GC().ShowGameWinPanel();
        Assert.Equal(2, PlayerPrefs.GetInt(PP.unlockedLevels));
        PlayerPrefs.SetInt(PP.unlockedLevels, 14);
        Level(14);
        GC().ShowGameWinPanel();
        Assert.Equal(14, PlayerPrefs.GetInt(PP.unlockedLevels));
    }

    [Fact]
    public void KillingEveryZombieShortOfTheMissionLoses()
    {
        Level(0);
        Wait(7.6f);
        // By 7.6 seconds all six zombies of level 0 exist, so six kills end the level short of the
        // mission.
        for (int i = 0; i < 6; i++) Do("shoot");
        Assert.True(GC().losePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Printed("AdMob interstitial"));
    }

    [Fact]
    public void ReviveAfterAVideoHidesTheLosePanelAndRefillsHealth()
    {
        Level(0);
        // Health is set to zero before the lose panel is shown, so the revive must restore it to
        // 100.
        Object.FindObjectOfType<FPSPlayer>().hitPoints = 0;
        GC().ShowLoseWinPanel();
        Do("click revive");
        Assert.Equal(1, Printed("Unity Ads video: rewardedVideo"));
        Assert.False(GC().losePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Object.FindObjectOfType<FPSPlayer>().hitPoints);
    }

    [Fact]
    public void GameplayButtonsPauseResumeRestartNextAndMenu()
    {
        Level(0);
        gamecontroller first = GC();
        Do("click pause");
        Assert.True(first.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Do("click resume");
        Assert.False(first.pausePanel.activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Do("click pause");
        Do("click restart");
        // Restart reloads the scene, so a new gamecontroller is found.
        Assert.NotEqual(first, GC());
        GC().winPanel.SetActive(true);
        // The win panel is made active before cnext is clicked. The next level's prefab only
        // appears after one more frame.
        Do("click cnext");
        Assert.Equal(1, mainmenucontroller.selectedLevel);
        Frame();
        Assert.Equal("level1(Clone)", LC().name);
        Do("click pause");
        Do("click mainmenu");
        Assert.Equal("mainmenu", Scene());
        // Six interstitials are counted across all the pause, restart, next and menu clicks.
        Assert.Equal(6, Printed("AdMob interstitial"));
    }

    [Fact]
    public void PublicCallsWinScreenHurryUpAndMovePlayer()
    {
        Level(0);
        gamecontroller gc = GC();
        gc.Level10WinScreen();
        // Level10WinScreen shows nothing until reachedToBus is set. Once it is set, the cnext
        // button is not interactable.
        Assert.False(gc.winPanel.activeSelf);
        gamecontroller.reachedToBus = true;
        gc.Level10WinScreen();
        Assert.False(GameObject.Find("cnext").GetComponent<Button>().interactable);
        gc.StartCoroutine(gc.blinkHurrUpText());
        Assert.True(gc.HurryUpText.gameObject.activeSelf);
        // The hurry-up text is shown at once, hidden by 0.26 seconds and shown again two seconds
        // later.
        Wait(0.26f);
        Assert.False(gc.HurryUpText.gameObject.activeSelf);
        Wait(2);
        Assert.True(gc.HurryUpText.gameObject.activeSelf);
        LevelController.moveplayer = true;
        Frame();
        // Setting the static moveplayer flag moves the player to the second hurdle position within
        // one frame.
        Assert.Equal(gc.hurdleposition[1].transform.position, GameObject.Find("FPS Player").transform.position);
    }
}
