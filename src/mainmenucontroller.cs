/*
 * Runs the main menu: mode and level selection, the gun store, the settings and exit panels, and a
 * rewarded video that grants gold. Progress and currency live in PlayerPrefs under the PP keys,
 * while the chosen mode, level and equipped gun sit in static fields that outlast the load into
 * gameplay. Start restores audio settings, unlocks level and mode buttons from saved progress, and
 * may jump straight to mode selection. Buttons identify themselves by GameObject name, either a
 * command word or a number parsed as a mode, level or gun.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;

public class mainmenucontroller : MonoBehaviour
{
    public GameObject novideoavailable;
	public GameObject loadingPanel;
    public GameObject musicBg;
    public GameObject buttonClickSound;

    public GameObject[] soundButtons;
    public GameObject[] musicButtons;
    public GameObject[] levelsButton;
    public GameObject[] modeButtons;
    public GameObject[] allLevelButtons;
    public GameObject[] allLevelBtnDisabled;

    public GameObject mainmenuPanel;
    public GameObject modeplusLevelSelectionPanel;
    public GameObject modeSelection;
    public GameObject levelSelection;

    public GameObject storePanel;
	public GameObject inAppPanel;
    public GameObject settingspanel;
    public GameObject exitPanel;

    //game datadeclaration
    public static int selectedMode;
    /// <summary>
    /// Static, so the level picked here survives the load of the gameplay scene.
    /// </summary>
    public static int selectedLevel;
    public int selectedGun;
    /// <summary>
    /// The equipped gun is 1-based like the store buttons; Start resets it to 0 each time the menu
    /// loads.
    /// </summary>
    public static int finalSelectedGun;

    public GameObject lockGameObject, gunObject3d, equppedButton, buyButton, priceImage;
    public GameObject[] gunProperties;
    public GameObject[] gunsButtons;
    public GameObject[] gunsGameObjects;
    /// <summary>
    /// Gold price for each gun, indexed by the gun number minus one.
    /// </summary>
    public int[] prices;

    public GameObject notenoughcash;
	public GameObject exitButton,levelsBackButton,modeBackButton,storeback;
    public Text gunsPriceText, selectedtextText, selectedLevelText, cashText, goldCoins;

    private static Dictionary<string, int> cz = null;

    // Use this for initialization
    void Start()
    {
        AdsManager.Instance.ShowBanner();
        // On first run, seeds the selected and unlocked level keys at 0 before
        // activateUnlockedLevels reads them.
        if (!PlayerPrefs.HasKey(PP.selectedLevel))
        {
            PlayerPrefs.SetInt(PP.selectedLevel, 0);
            PlayerPrefs.SetInt(PP.unlockedLevels, 0);
        }

        activateUnlockedLevels();
        Time.timeScale = 1;
        AudioListener.volume = 1;

        //game data initialization
        selectedMode = 1;
        // Stores the static selectedLevel, which is 0 on a fresh launch and otherwise holds the
        // last level picked while the app has been running.
        PlayerPrefs.SetInt(PP.selectedLevel, selectedLevel);
        selectedGun = 0;
        finalSelectedGun = selectedGun;


        cashText.text = PlayerPrefs.GetInt(PP.cash).ToString();
        goldCoins.text = PlayerPrefs.GetInt(PP.goldCoins).ToString();
      

        //start game functions

        soundSystem();
        // Progress is raised to at least 1 before modeUnlockingSystem runs, because a count of 0
        // would make it index modeButtons at -1.
        if (PlayerPrefs.GetInt(PP.unlockedLevelsPreference).Equals(0) == true)
        { PlayerPrefs.SetInt(PP.unlockedLevelsPreference, 1); }
        modeUnlockingSystem();

        // A one-shot flag from gamecontroller: it is cleared here, and the menu opens directly on
        // mode selection.
        if (gamecontroller.modeSelectionPanelActive == 1)
        {
            gamecontroller.modeSelectionPanelActive = 0;
            settingmodepanelactive();
        }
    }
    void settingmodepanelactive()
    {
        AdsManager.Instance.OnSettingsScreen();
        mainmenuPanel.SetActive(false);
        modeplusLevelSelectionPanel.SetActive(true);
        modeSelection.SetActive(true);
        modeBackButton.SetActive(true);
    }
    /// <summary>
    /// Applies the saved sound and music settings, where a stored 1 means muted and 0 or a missing
    /// key means playing; index 0 of each button pair shows while audio plays.
    /// </summary>
    void soundSystem()
    {
        if (PlayerPrefs.GetInt(PP.soundPreference).Equals(0) == true)
        {
            soundButtons[0].SetActive(true); soundButtons[1].SetActive(false);
            buttonClickSound.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            soundButtons[0].SetActive(false); soundButtons[1].SetActive(true);
            buttonClickSound.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt(PP.musicPreference).Equals(0) == true)
        {
            musicButtons[0].SetActive(true); musicButtons[1].SetActive(false);
            musicBg.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            musicButtons[0].SetActive(false); musicButtons[1].SetActive(true);
            musicBg.GetComponent<AudioSource>().mute = true;
        }

    }
    void playButtonClickSound()
    {

        buttonClickSound.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Refreshes both currency labels from PlayerPrefs after a purchase or a reward.
    /// </summary>
    void updateText()
    {
        goldCoins.text = PlayerPrefs.GetInt(PP.goldCoins).ToString();

        cashText.text = PlayerPrefs.GetInt(PP.cash).ToString();

    }
    /// <summary>
    /// Shows level buttons 0 to 14: indexes up to the saved count get the enabled button and the
    /// rest get the disabled one, so a count of 2 enables 0 to 2. Both arrays need 15 entries, and
    /// nothing is deactivated, so a repeat call can only add buttons.
    /// </summary>
    public void activateUnlockedLevels()
    {
        // This reads PP.unlockedLevels, a different key from the PP.unlockedLevelsPreference count
        // that drives modes and level locks.
        int unlockedlevels = PlayerPrefs.GetInt(PP.unlockedLevels);
        for (int i = 0; i <= 14; i++)
        {
            if (i <= unlockedlevels)
            { allLevelButtons[i].SetActive(true); }
            else { allLevelBtnDisabled[i].SetActive(true); }
        }
    }
    /// <summary>
    /// Each mode holds four levels, so the unlocked count sets how many mode buttons appear and
    /// which one gets the arrow. A count of 5 gives 5/4 = 1 remainder 1, which shows modes 0 and 1
    /// with the arrow on 1. A count of 8 gives 2 remainder 0, which also shows modes 0 and 1 with
    /// the arrow on 1.
    /// </summary>
    public void modeUnlockingSystem()
    {
        hidingmodesArrows();
        int unlockingSystemtemp;
        int unlockedlevels = PlayerPrefs.GetInt(PP.unlockedLevelsPreference);
        unlockingSystemtemp = unlockedlevels / 4;

        if (unlockedlevels % 4 == 0)
        {
            for (int i = 0; i < unlockingSystemtemp; i++) { modeButtons[i].gameObject.SetActive(true); }
            modeButtons[unlockingSystemtemp - 1].transform.Find("arrow").gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < unlockingSystemtemp + 1; i++) { modeButtons[i].gameObject.SetActive(true); }
            modeButtons[unlockingSystemtemp].transform.Find("arrow").gameObject.SetActive(true);
        }

    }
    void hidingmodesArrows()
    {
        foreach (GameObject modeButton in modeButtons) { modeButton.gameObject.transform.Find("arrow").gameObject.SetActive(false); }
    }
    void hidinglevelsArrows()
    {
        foreach (GameObject levelButton in levelsButton) { levelButton.gameObject.transform.Find("arrow").gameObject.SetActive(false); }
    }
    /// <summary>
    /// Mode buttons carry their mode number as their name, and their arrow is a sibling under the
    /// parent object; a non-numeric name makes Convert.ToInt32 throw.
    /// </summary>
    public void modesButtonClick(Button B)
    {
        hidingmodesArrows();
        B.gameObject.transform.parent.Find("arrow").gameObject.SetActive(true);
        playButtonClickSound();

        selectedMode = System.Convert.ToInt32(B.name);
        selectedtextText.text = selectedMode.ToString();
        unlockingLevelsSystem();
    }
    /// <summary>
    /// Locks every level button, then unlocks as many as the selected mode has reached: the count
    /// minus (mode - 1) * 4, capped at 4. With 6 unlocked, mode 1 opens all four and mode 2 opens
    /// two; with 4 unlocked, mode 2 opens none. A mode beyond the saved count goes to the else
    /// branch, which opens all four.
    /// </summary>
    public void unlockingLevelsSystem()
    {
        foreach (GameObject levelButton in levelsButton)
        {
            levelButton.gameObject.GetComponent<Button>().interactable = false;
            levelButton.gameObject.transform.Find("Lock").gameObject.SetActive(true);
            levelButton.gameObject.transform.Find("Text").gameObject.SetActive(false);
        }
        int up = (selectedMode - 1) * 4;
        int unlockedlevels = PlayerPrefs.GetInt(PP.unlockedLevelsPreference);
        if (unlockedlevels >= up)
        {
            int mod = unlockedlevels - up;
            if (mod >= 4)
            {
                mod = 4;
            }
            for (int maxm = 0; maxm < mod; maxm++)
            {
                levelsButton[maxm].gameObject.GetComponent<Button>().interactable = true;
                levelsButton[maxm].gameObject.transform.Find("Lock").gameObject.SetActive(false);
                levelsButton[maxm].gameObject.transform.Find("Text").gameObject.SetActive(true);
            }
        }
        else
        {
            for (int maxm = 0; maxm < 4; maxm++)
            {
                levelsButton[maxm].gameObject.GetComponent<Button>().interactable = true;
                levelsButton[maxm].gameObject.transform.Find("Lock").gameObject.SetActive(false);
                levelsButton[maxm].gameObject.transform.Find("Text").gameObject.SetActive(true);
            }
        }
        // The label and arrow reset to the first level, but the static selectedLevel keeps its
        // previous value until a level button is clicked.
        selectedLevelText.text = "1";
        hidinglevelsArrows();
        levelsButton[0].transform.Find("arrow").gameObject.SetActive(true);

    }
    /// <summary>
    /// Level buttons are named with a level number and hold their arrow as a child, unlike mode
    /// buttons.
    /// </summary>
    public void levelSelectedButtonClick(Button B)
    {
        hidinglevelsArrows();
        B.gameObject.transform.Find("arrow").gameObject.SetActive(true);
        playButtonClickSound();
        selectedLevelText.text = B.name;
        selectedLevel = System.Convert.ToInt32(B.name);


    }
    /// <summary>
    /// Takes the level to play; unlike levelSelectedButtonClick, it writes PlayerPrefs directly and
    /// leaves the static selectedLevel unchanged.
    /// </summary>
    public void SetActiveLevelNumberInPrefs(int LevelNumber)
    {
        PlayerPrefs.SetInt(PP.selectedLevel, LevelNumber);
        loadingPanel.SetActive(true);

        AdsManager.Instance.OnLoading();
        SceneManager.LoadScene("gameplay day light");
    }
    public void playlevelButtonClick(Button B)
    {
    }
    /// <summary>
    /// Gun buttons are named with a 1-based gun number that indexes gunsGameObjects, gunProperties
    /// and prices at number - 1, so button 3 uses index 2. All highlights, properties and models
    /// are switched off before the chosen ones are switched on. The gun is equipped when its unlock
    /// key holds 1; otherwise its price and the buy button are shown.
    /// </summary>
    public void gunsStoreButtonClick(Button B)
    {
        playButtonClickSound();

        // Guns 2 and 7 are marked owned on every store click, before the ownership check below
        // runs.
        PlayerPrefs.SetInt("UnlockWeaponNo2", 1);
        PlayerPrefs.SetInt("UnlockWeaponNo7", 1);
        selectedGun = System.Convert.ToInt32(B.name);
        foreach (GameObject gunsButton in gunsButtons)
        {
            gunsButton.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            gunsButton.transform.parent.gameObject.GetComponent<Animator>().enabled = false;
        }
        foreach (GameObject prop in gunProperties)
        {
            prop.SetActive(false);
        }
        foreach (GameObject gunn in gunsGameObjects)
        {
            gunn.SetActive(false);
        }
        gunsGameObjects[selectedGun - 1].SetActive(true);
        gunProperties[selectedGun - 1].SetActive(true);
        B.gameObject.transform.parent.GetComponent<Image>().enabled = true;
        B.gameObject.transform.parent.gameObject.GetComponent<Animator>().enabled = true;
        if (PlayerPrefs.GetInt(PP.weaponslockingunlocking + selectedGun.ToString()) == 1)
        {
            buyButton.SetActive(false);
            lockGameObject.SetActive(false);
            equppedButton.SetActive(true);
            finalSelectedGun = selectedGun;
        }
        else
        {
            gunsPriceText.text = prices[selectedGun - 1].ToString();
            buyButton.SetActive(true);
            lockGameObject.SetActive(true);
            equppedButton.SetActive(false);
        }

    }
    /// <summary>
    /// Buys the gun last shown in the store with gold coins, not cash, so gunsStoreButtonClick must
    /// run first, because selectedGun starts at 0 and would index prices at -1. With 500 gold and a
    /// price of 300, 200 is saved, and the gun is marked owned and equipped.
    /// </summary>
    public void butButtonClick()
    {
        playButtonClickSound();

        int gold = PlayerPrefs.GetInt(PP.goldCoins);
        if (prices[selectedGun - 1] <= gold)
        {

            gold = gold - prices[selectedGun - 1];
            PlayerPrefs.SetInt(PP.goldCoins, gold);

            if (selectedGun == 9)
            {
                // Concatenating the string and the int gives the same UnlockWeaponNo9 key that the
                // general branch writes.
                PlayerPrefs.SetInt(PP.weaponslockingunlocking + 9, 1);
            }
            else
            {
                PlayerPrefs.SetInt(PP.weaponslockingunlocking + selectedGun.ToString(), 1);
            }
            lockGameObject.SetActive(false);
            buyButton.SetActive(false);
            equppedButton.SetActive(true);
            finalSelectedGun = selectedGun;
            updateText();
        }
        else
        {
            notenoughcash.SetActive(true);
        }
    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name after playing the click sound; a name
    /// with no case, or levelplay, does nothing more.
    /// </summary>
    public void mainmenuButtonClick(Button B)
    {
        playButtonClickSound();
        switch (B.name)
        {

            case "freecash":

              
                playUnityRewardedVideo();
                break;

            case "rateus":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.zombie");
                break;
            case "moregames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;
            case "settings":
                AdsManager.Instance.OnSettingsScreen();
                settingspanel.SetActive(true);
                break;
            case "exit":
                exitPanel.SetActive(true);
                break;
			case "inapp":
				inAppPanel.SetActive (true);
				break;
            case "exityes":
                Application.Quit();
                break;
            case "exitno":
                exitPanel.SetActive(false);
                break;

            case "play":
                AdsManager.Instance.ShowAdmobInterstetials();
                mainmenuPanel.SetActive(false);
                modeplusLevelSelectionPanel.SetActive(true);
                modeSelection.SetActive(true);
                modeBackButton.SetActive(true);
                modeUnlockingSystem();
                break;
            case "modeplay":
				modeSelection.SetActive (false);
				levelSelection.SetActive (true);
				// Reapplies the level locks for the current selectedMode, which stays at 1 from
				// Start until a mode button is clicked.
				unlockingLevelsSystem ();
				levelsBackButton.SetActive (true);
                break;
            case "store":
                AdsManager.Instance.ShowUnitySkippable();
                gunObject3d.SetActive(true);
                mainmenuPanel.SetActive(false);
                storePanel.SetActive(true);
                storeback.SetActive(true);
                break;
            case "levelplay":

                break;


            case "modeback":

                modeplusLevelSelectionPanel.SetActive(false);
                modeSelection.SetActive(false);
                levelSelection.SetActive(false);
                mainmenuPanel.SetActive(true);
                modeBackButton.SetActive(false);

                break;
            case "levelsback":
                levelSelection.SetActive(false);
                modeSelection.SetActive(true);
                levelsBackButton.SetActive(false);
                AdsManager.Instance.OnSettingsScreen();
                break;
				case "storeback":
                gunObject3d.SetActive(false);
                storePanel.SetActive(false);
                storeback.SetActive(false);
                mainmenuPanel.SetActive(true);
				break;
            case "inappback":
                inAppPanel.SetActive(false);
                break;
            // The on and off names describe the button pressed, not the new state: pressing
            // musicon mutes and stores 1, the value that musicbg and soundSystem read as muted.
            case "musicon":
                musicButtons[0].SetActive(false);
                musicButtons[1].SetActive(true);
                PlayerPrefs.SetInt(PP.musicPreference, 1);
                musicBg.GetComponent<AudioSource>().mute = true;
                break;
            case "musicoff":
                musicButtons[0].SetActive(true);
                musicButtons[1].SetActive(false);
                PlayerPrefs.SetInt(PP.musicPreference, 0);
                musicBg.GetComponent<AudioSource>().mute = false;
                break;

            // Sound settings follow the same convention but mute only the click-sound source.
            case "soundon":
                soundButtons[0].SetActive(false);
                soundButtons[1].SetActive(true);
                PlayerPrefs.SetInt(PP.soundPreference, 1);
                buttonClickSound.GetComponent<AudioSource>().mute = true;
                break;
            case "soundoff":
                soundButtons[0].SetActive(true);
                soundButtons[1].SetActive(false);
                PlayerPrefs.SetInt(PP.soundPreference, 0);
                buttonClickSound.GetComponent<AudioSource>().mute = false;
                break;
            case "settingsclose":
                settingspanel.SetActive(false);
                break;
            case "storeNext":
                storePanel.SetActive(false);
                
                modeplusLevelSelectionPanel.SetActive(true);

                modeBackButton.SetActive(true);
                storeback.SetActive(false);
                gunObject3d.SetActive(false);
                break;
        }
    }


	//adss

	public void playUnityRewardedVideo()
	{
		// If no rewarded video is ready, only the no-video panel appears and no result callback is
		// registered.
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		} else {
			novideoavailable.SetActive (true);
		}
	}

	/// <summary>
	/// Only a finished video pays: 300 gold is added to the saved total and the labels are
	/// refreshed, while a skipped or failed view grants nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			PlayerPrefs.SetInt(PP.goldCoins,PlayerPrefs.GetInt(PP.goldCoins)+300);
			updateText();
            break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	
	}

}
