/*
 * Runs the gameplay scene around the instantiated level. Start resets session counters, applies
 * the sound preference, spawns the level prefab chosen by the saved selected level and writes the
 * mission text from that level's goals. LevelController ends the level through ShowGameWinPanel or
 * ShowLoseWinPanel. winLose guards the win steps and the first showing of the lose panel, and only
 * a finished rewarded ad clears it. A win unlocks the next level, stops spawns and, 2 seconds
 * later, animates the score texts with spinningScore.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;
public class gamecontroller : MonoBehaviour
{
	public GameObject victorySoundGameObject, bgMusic, novideoText, buttonCLickSound ;
	public GameObject joyStick;
	bool winLose;
	public GameObject playerGameObject;
	public GameObject winPanel, losePanel, pausePanel, loadingPanel; 
	public Text headShotsText, cashEarnedText, bonusText, totalCashText, HurryUpText;
	public static int headShotCounter;
	int scoreSpinningCounter;
	/// <summary>
	/// Static, so values outlive scene reloads; Start resets only headShotCounter and
	/// totalZombiesKilled, and LevelController overwrites bonusCash for each level.
	/// </summary>
	public static  int totalZombiesKilled =50, ScoreCounter = 50, bonusCash = 100;
	public Text missionContent;
	public GameObject missionTick;
	public Text killedZombiesText, HeadshotText, baldZombieCountText, mechanicZombieCountText , policeZombieCountText , PatientZombieCountText;
	 public GameObject currentLevel;
	public GameObject[] levels;


	private bool isSniperMission = true;
	public Text levelCountDownTimer_UI_Text;
	public GameObject levelCountDownTimer;
	/// <summary>
	/// One flag per score text, with indices 0 bonus, 1 cash earned, 2 headshots and 3 total: the
	/// flag is 1 while that text is still counting up and 2 once it is finished.
	/// </summary>
	public int[] textcondition; 
	public static int modeSelectionPanelActive;
	public AudioSource countAudio ;
	public AudioClip countClip ;

	public int totalScoreCounter = 200;


	void Start ()
	{
		
		headShotCounter  = 0;
		totalZombiesKilled = 0;	
		Time.timeScale = 1;
		// A saved soundPreference of 1 means muted.
		if(PlayerPrefs.GetInt(PP.soundPreference) == 1)
		{
			AudioListener.volume = 0;
		}else{
			AudioListener.volume = 1;
		}
		
		// The saved selected level indexes levels directly, so levels needs an entry at every
		// level number that can be selected.
		currentLevel = Instantiate(levels[PlayerPrefs.GetInt(PP.selectedLevel)]);
		customStartingMethod();
		setMission();

		// On level 8 the player's health is set again from the level's playerHealthThisLevel after
		// 0.05 seconds.
		if(PlayerPrefs.GetInt(PP.selectedLevel) == 8)
		{
			Invoke("restorePlayerhealthforLevelNine" , 0.05f);
		}

		// Hides every hurdle marker and then shows only the first, so hurdleposition needs at
		// least one entry.
		for(int k = 0 ; k<hurdleposition.Length ; k++)
		{
			hurdleposition[k].SetActive(false);
		}
		hurdleposition[0].SetActive(true);
		
	}

	void restorePlayerhealthforLevelNine()
	{
			playerGameObject.GetComponent<FPSPlayer>().hitPoints = currentLevel.GetComponent<LevelController>().playerHealthThisLevel;
	}

	/// <summary>
	/// Appends only nonzero goals; simpleKills 10 and headshotKills 5 give "Get  10  5 Zombie
	/// Headshots Zombie Kills".
	/// </summary>
	void setMission()
	{
		missionContent.text = "Get ";
		if(currentLevel.GetComponent<LevelController>().simpleKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().simpleKills + " ");
		}
		if(currentLevel.GetComponent<LevelController>().headshotKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().headshotKills + " Zombie Headshots");
		}
		if(currentLevel.GetComponent<LevelController>().balledKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().balledKills + " Bald");
		}
		if(currentLevel.GetComponent<LevelController>().machanicKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().machanicKills + " Mechanic");
		}
		if(currentLevel.GetComponent<LevelController>().policeKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().policeKills + " Police");
		}
		if(currentLevel.GetComponent<LevelController>().patientKills > 0)
		{
			missionContent.text +=(" "+currentLevel.GetComponent<LevelController>().patientKills + " Patient");
		}
		missionContent.text+=" Zombie Kills";

		int chooseMision  = PlayerPrefs.GetInt(PP.selectedLevel);
		if( chooseMision == 1  ||  chooseMision == 3 )
		{
			
		}else if(chooseMision == 5 || chooseMision == 9)
		{

		}
		
	}

	/// <summary>
	/// Initializes the starting text conditions used for cash counting.
	/// </summary>
	void customStartingMethod ()
	{
		Time.timeScale = 1;
		// spinningScore stops only when all four entries reach 2, so each must start at 1.
		textcondition = new int[4] {
			1,
			1,
			1,
			1
		};

	}

	void playButtonClick ()
	{
		buttonCLickSound.GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Method used to show the win panel once the game has been won
	/// </summary>
	public  void  ShowGameWinPanel ()
	{
		// Runs the win steps at most once while winLose is set, even if LevelController reports
		// the win on many frames.
		if (!winLose) {
			
			bgMusic.GetComponent<AudioSource> ().mute = true;
			victorySoundGameObject.GetComponent<AudioSource> ().Play ();
			winLose = true;
			Invoke ("winPanelDelay", 2);

			// Unlocks one more level only when the player is on the highest unlocked level and
			// fewer than 14 are unlocked.
			if(PlayerPrefs.GetInt(PP.selectedLevel) == PlayerPrefs.GetInt(PP.unlockedLevels)  && PlayerPrefs.GetInt(PP.unlockedLevels) < 14 )
			{
				PlayerPrefs.SetInt(PP.unlockedLevels , PlayerPrefs.GetInt(PP.unlockedLevels) + 1) ;
			}
			// Needs an object tagged "LC" that carries LevelController; its timed spawning stops
			// before all "Flesh" objects are removed.
			GameObject.FindGameObjectWithTag("LC").GetComponent<LevelController>().StopGeneratingTimerLevelZombies();
			DestroyRemainingZombies();
		}
	}

	public  void  DestroyRemainingZombies ()
	{
		GameObject[] zombies = GameObject.FindGameObjectsWithTag("Flesh");
		foreach(GameObject zombie in zombies)
		{
			Destroy(zombie.gameObject);
		}
	}

	/// <summary>
	/// Invoked 2 seconds after the win; the score spin starts 0.2 seconds later and ticks every
	/// 0.05 seconds.
	/// </summary>
	void winPanelDelay ()
	{
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Pointer>().IsAutoFireFunction();
		winPanel.SetActive (true);
		countingTotalScore ();
		InvokeRepeating ("spinningScore", 0.2f, 0.05f);
		HurryUpText.gameObject.SetActive(false);

	}

	public void Level10WinScreen()
	{
			// Does nothing unless the static reachedToBus has been set; when it has, the
			// next-level button named "cnext" is disabled.
			if(reachedToBus)
			{
					winPanel.SetActive (true);
					countingTotalScore ();
					InvokeRepeating ("spinningScore", 0.2f, 0.05f);
					GameObject.Find("cnext").GetComponent<Button>().interactable = false;
					HurryUpText.gameObject.SetActive(false);
			}
	}
	public static bool reachedToBus;

	/// <summary>
	/// Eight waits of 0.25 seconds make the blink last 2 seconds, and the text is left visible at
	/// the end.
	/// </summary>
	public IEnumerator blinkHurrUpText()
	{
		HurryUpText.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		HurryUpText.gameObject.SetActive(true);

	}


	void settingLevelLockingUnlockingPreference ()
	{
		if (PlayerPrefs.GetInt (PP.unlockedLevels) < 14) { 
		}
	}


	/// <summary>
	/// Method given bellow is used to show game lose panel.
	/// </summary>
	public  void  ShowLoseWinPanel ()
	{
		// On every call, audio is muted, time is frozen while the lose panel is active, and the
		// ads manager is notified.
		AudioListener.volume = 0;
		if (!winLose) {
			winLose = true;
			losePanel.SetActive (true);
		}
		if (losePanel.activeSelf) {
			
			Time.timeScale = 0;
		}
		AdsManager.Instance.OnGameFail();
	}
	/// <summary>
	/// Checking onclick behavior of gameplay canvas buttons
	/// </summary>
	/// <param name="B">name of button is checked in case of button click</param>
	public void gameplayButtonClick (Button B)
	{
		playButtonClick ();
		// Buttons are told apart by their GameObject name, so a renamed button falls to default
		// and does nothing.
		switch (B.name) {
		case "pause":
			AdsManager.Instance.OnGamePause();
			pausePanel.SetActive (true);
			Time.timeScale = 0;
			AudioListener.volume = 0;

			break;

		case "restart":
			AdsManager.Instance.OnReplayButton();
			loadingPanel.SetActive (true);
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);

			break;

		case "cnext":
			AdsManager.Instance.OnNextButton();
			loadingPanel.SetActive (true);
			// Advances the saved selected level by one and mirrors it into mainmenucontroller
			// before the gameplay scene reloads.
			PlayerPrefs.SetInt (PP.selectedLevel, PlayerPrefs.GetInt (PP.selectedLevel) + 1);
			mainmenucontroller.selectedLevel = PlayerPrefs.GetInt (PP.selectedLevel);
			SceneManager.LoadScene ("gameplay day light");

			break;
		case "mainmenu":
			AdsManager.Instance.OnHomeButton();
			loadingPanel.SetActive(true);
			SceneManager.LoadScene("mainmenu");
			break;

		case "resume":
			if(PlayerPrefs.GetInt(PP.soundPreference) == 1)
			{
				AudioListener.volume = 0;
			}else{
				AudioListener.volume = 1;
			}

			pausePanel.SetActive (false);
			Time.timeScale = 1;
			break;
		default:
			break;
		}
	}

	public void reviveMethod ()
	{
		playUnityRewardedVideo ();
	}

	/// <summary>
	/// Counting total score from current level rewards and zombies killed
	/// </summary>
	public void countingTotalScore ()
	{
		// Example: ScoreCounter 150, bonusCash 100 and 4 headshots give totalScoreCounter 250 and
		// add 270 gold coins.
		totalScoreCounter = ScoreCounter + bonusCash;
		PlayerPrefs.SetInt (PP.goldCoins, PlayerPrefs.GetInt (PP.goldCoins) + (totalScoreCounter + (headShotCounter * 5)));
	}
	/// <summary>
	/// Method used to start spinning of score text and stop it when it reaches its limit
	/// </summary>
	public void  spinningScore ()
	{
		
		countAudio.PlayOneShot(countClip);
		
		// One shared counter rises by 5 per tick, and each text shows it until it reaches that
		// text's target; with totalScoreCounter 250 and 4 headshots, the total text stops at 250
		// and then shows 270.
		scoreSpinningCounter += 5;
		if (textcondition [0] == 1) {
			bonusText.text = scoreSpinningCounter.ToString ();
			if (scoreSpinningCounter >= bonusCash) {
				textcondition [0] = 2;
			}
		}

		if (textcondition [1] == 1) {
			cashEarnedText.text = scoreSpinningCounter.ToString ();
			if (scoreSpinningCounter >= ScoreCounter) {
				textcondition [1] = 2;
			}
		}
		
		if (textcondition [2] == 1) {
			headShotsText.text = scoreSpinningCounter.ToString ();
			if (scoreSpinningCounter >= headShotCounter) {
				textcondition [2] = 2;
				// Once the counter passes the headshot count, the text switches to the headshot
				// bonus of 5 per headshot.
				headShotsText.text = "" + (headShotCounter * 5);
			}
		}
		if (textcondition [3] == 1) {
			totalCashText.text = scoreSpinningCounter.ToString ();
			if (scoreSpinningCounter >= totalScoreCounter) {
				textcondition [3] = 2;
				totalCashText.text = "" + (scoreSpinningCounter + (headShotCounter * 5)).ToString ();
			}
		}

		if (textcondition [0] == 2 && textcondition [1] == 2 && textcondition [2] == 2 && textcondition [3] == 2) {
			CancelInvoke ("spinningScore");
			AudioListener.volume = 0;
			AdsManager.Instance.OnGameComplete();
		}

	}

	public void playUnityRewardedVideo ()
	{
		// Shows the Unity Ads "rewardedVideo" placement with HandleShowResult as callback, or the
		// no-video message when the placement is not ready.
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show ("rewardedVideo", options);
		} else {
			novideoText.SetActive (true);
		}
	}

	/// <summary>
	/// Only a finished ad revives the player: sound follows the preference, the lose panel is
	/// hidden, time resumes, winLose is cleared so a later loss can show the panel again, and
	/// health is reset to the level's value.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			if(PlayerPrefs.GetInt(PP.soundPreference) == 1)
			{
				AudioListener.volume = 0;
			}else{
				AudioListener.volume = 1;
			}
			
			
			losePanel.SetActive (false);
			Time.timeScale = 1;
			winLose = false;

			losePanel.SetActive(false);
			playerGameObject.GetComponent<FPSPlayer>().hitPoints = currentLevel.GetComponent<LevelController>().playerHealthThisLevel;
			
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	public GameObject[] hurdleposition;
	GameObject player;

	void Update()
	{
		if(LevelController.moveplayer)
		{
			
			hurdleposition[1].SetActive(true);
			player = GameObject.FindGameObjectWithTag("Player");
			// Vector3.Lerp clamps t to 1, so a t of 5 places the player exactly on the second
			// hurdle marker every frame while moveplayer stays true.
			player.transform.position= Vector3.Lerp (hurdleposition[0].transform.position, hurdleposition[1].transform.position, 5);
		}
	}
}
