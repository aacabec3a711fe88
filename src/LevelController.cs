/*
 * Runs one level: Start places the player, builds the pool of enabled zombie prefabs and schedules
 * repeating spawn routines with InvokeRepeating for waves, timed survival and bosses. The spawn
 * routines read both the pool and the child transforms of wavesGameObject. Kills come in through
 * killedZombiesCounting, which updates static totals on gamecontroller and uses checkMission to
 * decide a win or a loss. Update runs the survival countdown and the health bar every frame.
 */
using UnityEngine;

using UnityEngine.UI;
public class LevelController : MonoBehaviour {
public Image healthFilledImage;
public	float	remainingHealth;
public GameObject gameController;
public GameObject playerGameObject;
public GameObject playerPosition;
public	float	playerHealthThisLevel;
public  bool playerIsMoveAble;
public GameObject cameraGameObject;
/// <summary>
/// Element 0 becomes the mouse-look minimumX and element 1 its maximumX, so the array needs at
/// least two entries.
/// </summary>
public int[] rotationCameraLimit;

//waves
public GameObject wavesGameObject;
int wavepos_index;
public bool timeSurvivalMission;
public float timeToSurvive, zombieInsDelayTimerMission;
public bool wavesOfZombies;
public float zombieInsDelayTime;
/// <summary>
/// noOfWaves is decremented as waves finish, so once play starts it holds the waves still
/// remaining, not the configured count.
/// </summary>
public int noOfWaves, noOfZombiesPerwave;
public Transform[] wavesPoints;
/// <summary>
/// Set in Start for wave levels as zombies per wave times waves plus bosses; for example 10 per
/// wave, 3 waves and 2 bosses gives 32.
/// </summary>
int totalZombiesToKill;
public float zombieHealth, bossZombieHealth;
public int noOfBossZombiesToSpawn;
int bossZombiesLeftToSpawn;
public bool useBaldZombie, useMechanicZombie, usePoliceZombie, usePatientZombie, useBossZombie;
public GameObject [] zombies;
public GameObject bossZombie, zombieToSpawn, spawnedZombie; 
public GameObject[] selectedZombies;
public int killedZombies, baldZombieCount, mechanicZombieCount, policeZombieCount, PatientZombieCount;
private GameObject G;
private int now = 1;
public  int generatedZombieCounter = 1;
/// <summary>
/// Starts at 1 and wraps back to 1 because GetComponentsInChildren also returns the parent's own
/// transform at index 0, which is skipped as a spawn point.
/// </summary>
public   int insPointsCounter = 1;
int killedzombieswavestextshowingcounter; 
int randomZombieIndex; 
public GameObject timerBG;
public Text timerText;
public GameObject canvasGameObject;
public int bonusOfThisLevel;
public int scorePerZombieThisLevel;
public GameObject scoreTextGameObject, headShotTextGameObject;
public int simpleKills;
public int headshotKills;
public int balledKills;
public int machanicKills;
public int policeKills;
public int patientKills;
bool stopzombie;
bool startzombie;
public static bool moveplayer;

/// <summary>
/// While true, the level-7 branch of the wave routine spawns nothing and does not advance the
/// counter, which pauses the wave.
/// </summary>
bool yeszombiestoped;

	void Start () {
		moveplayer = false;
		stopzombie = false;
		startzombie = true;
		yeszombiestoped = false;
		GameObject.Find("FPS Main").transform.rotation = playerPosition.transform.rotation;
		
		gameController = GameObject.FindGameObjectWithTag("GC");
		canvasGameObject = GameObject.Find("CF2-Panel");
		healthFilledImage = GameObject.FindGameObjectWithTag("PHB").GetComponent<Image>();
		zombieAddingToScene();
		if(useBossZombie)
		{
			bossZombiesLeftToSpawn = noOfBossZombiesToSpawn;
			InvokeRepeating("generatingBossZombies", 1 , 2);
		}
		if(wavesOfZombies)
		{
			customStartingFunc();
			// Computed here, before any wave finishes, because the wave routine lowers noOfWaves
			// later.
			totalZombiesToKill = noOfZombiesPerwave * noOfWaves + noOfBossZombiesToSpawn;
		}
		timerBG = GameObject.FindGameObjectWithTag("TT");
		if(timeSurvivalMission)
			{
				timerText = timerBG.transform.Find("Text").gameObject.GetComponent<Text>();
				wavesPoints = wavesGameObject.transform.GetComponentsInChildren<Transform>();
				// The spawn points are read here too, because the wave setup may not have run.
				InvokeRepeating("generatingTimerMissionZombies" , 5.0f , zombieInsDelayTimerMission);
			}else{
				timerBG.SetActive(false);
			}
		settingPlayerPosition();
		gamecontroller.bonusCash = bonusOfThisLevel;

		if(playerIsMoveAble)
		{
		}
	}


	/// <summary>
	/// Sets both current and maximum hit points to playerHealthThisLevel, so the health bar ratio
	/// in calculatingHealth starts at 1.
	/// </summary>
	void settingPlayerPosition()
	{
			playerGameObject = GameObject.Find("FPS Player");
			cameraGameObject = GameObject.FindGameObjectWithTag("CC");
			playerGameObject.transform.position = playerPosition.transform.position;
			playerGameObject.transform.rotation = playerPosition.transform.rotation;
			
			playerGameObject.GetComponent<FPSPlayer>().hitPoints = playerHealthThisLevel;
			playerGameObject.GetComponent<FPSPlayer>().maximumHitPoints = playerHealthThisLevel;
			cameraGameObject.GetComponent<SmoothMouseLook>().minimumX = rotationCameraLimit[0];
			cameraGameObject.GetComponent<SmoothMouseLook>().maximumX = rotationCameraLimit[1];
		
	}

	/// <summary>
	/// The first pass counts the enabled flags to size the array, and the second copies prefabs in
	/// fixed order from zombies indices 0 to 3; with bald and police enabled the pool is zombies[0]
	/// and zombies[2].
	/// </summary>
	void zombieAddingToScene()
	{
		int n = 0;
		
		if(useBaldZombie)
		{
			n++;
		}
		if(useMechanicZombie)
		{
			n++;
		}
		if(usePoliceZombie)
		{
			n++;
		}
		if(usePatientZombie)
		{
			n++;
		}
		selectedZombies = new GameObject[n];

		n = 0;
		if(useBaldZombie)
		{
			selectedZombies[n] = zombies[0];
			n++;
		}
		if(useMechanicZombie)
		{
			selectedZombies[n] = zombies[1];
			n++;
		}
		if(usePoliceZombie)
		{
			selectedZombies[n] = zombies[2];
			n++;
		}
		if(usePatientZombie)
		{
			selectedZombies[n] = zombies[3];
			n++;
		}
	}

	/// <summary>
	/// Also called by startzombiewafterwave to resume wave spawning after a stop.
	/// </summary>
	void customStartingFunc()
	{
		wavesPoints = wavesGameObject.transform.GetComponentsInChildren<Transform>();
				InvokeRepeating("generatingStartingZombies" , 0.5f , zombieInsDelayTime);
	}

	/// <summary>
	/// Spawns one boss per call at the current spawn point without advancing it; with 2 bosses, the
	/// calls at 1 s and 3 s spawn and the call at 5 s cancels the repeat.
	/// </summary>
	void generatingBossZombies()
	{
		if(bossZombiesLeftToSpawn >0)
		{
			G = Instantiate(bossZombie, wavesPoints[insPointsCounter].transform.position, Quaternion.identity);
			G.gameObject.GetComponent<CharacterDamage>().hitPoints = bossZombieHealth;
			G.gameObject.GetComponent<AI>().huntPlayer =true;
			bossZombiesLeftToSpawn--;
		}else{
			CancelInvoke("generatingBossZombies");
		}
		
	}
	void generatingTimerMissionZombies()
	{
		 // Spawning stops once the counter passes 37, but the repeat itself keeps firing until
		 // StopGeneratingTimerLevelZombies cancels it.
		 if(generatedZombieCounter <= 37)
		{
			randomZombieIndex = Random.Range(0, selectedZombies.Length); 
			spawnedZombie =Instantiate(selectedZombies[randomZombieIndex], wavesPoints[insPointsCounter].transform.position, Quaternion.identity);
			spawnedZombie.gameObject.GetComponent<CharacterDamage>().hitPoints = zombieHealth;
			
			spawnedZombie.gameObject.GetComponent<AI>().huntPlayer =true;
			
			generatedZombieCounter++;
			if (insPointsCounter >=  wavesPoints.Length-1) {
				insPointsCounter = 1;
			}else{
				insPointsCounter++;
			}
		}
	}

	/// <summary>
	/// Trace with 3 per wave and 2 waves: spawns at counter 1, 2 and 3 leave it at 4; the next call
	/// lowers noOfWaves to 1 and resets the counter without spawning; three more spawns follow; the
	/// call after that cancels the repeat and shows "Waves Completed".
	/// </summary>
	void generatingStartingZombies()
	{

		if(generatedZombieCounter > noOfZombiesPerwave)
		{
			if(noOfWaves >1)
			{
				noOfWaves--;
				generatedZombieCounter = 1;
			}else{
				CancelInvoke("generatingStartingZombies");
							
				GameObject G = Instantiate(headShotTextGameObject);
				G.transform.parent = canvasGameObject.transform;
				G. gameObject.GetComponent<RectTransform>().position = new Vector3(0, 150, 0);
				G.gameObject.GetComponent<Text>().text = "Waves Completed";

			}
			
		}else if(PlayerPrefs.GetInt(PP.selectedLevel) == 7){
				// When the selected level is 7 and zombies were stopped, the call neither spawns
				// nor counts, so the wave waits for startzombiewafterwave.
				if(!yeszombiestoped)
				{
					randomZombieIndex = Random.Range(0, selectedZombies.Length); 
					spawnedZombie =Instantiate(selectedZombies[randomZombieIndex], wavesPoints[insPointsCounter].transform.position, Quaternion.identity);
					spawnedZombie.gameObject.GetComponent<CharacterDamage>().hitPoints = zombieHealth;
					spawnedZombie.gameObject.GetComponent<AI>().huntPlayer =true;
					generatedZombieCounter++;
				}
		}else{
				randomZombieIndex = Random.Range(0, selectedZombies.Length); 
				spawnedZombie =Instantiate(selectedZombies[randomZombieIndex], wavesPoints[insPointsCounter].transform.position, Quaternion.identity);
				spawnedZombie.gameObject.GetComponent<CharacterDamage>().hitPoints = zombieHealth;
				spawnedZombie.gameObject.GetComponent<AI>().huntPlayer =true;
				generatedZombieCounter++;	
		}
		
		// The spawn point advances on every call, including calls that end a wave or spawn
		// nothing.
		if (insPointsCounter >=  wavesPoints.Length-1) {
				insPointsCounter = 1;
				}else{
				insPointsCounter++;
				}
	}


	/// <summary>
	/// Called once per zombie killed. On wave levels, met goals win; otherwise a loss is shown once
	/// the kill count reaches the total for all waves and bosses while checkMission is still false.
	/// </summary>
	public void killedZombiesCounting()
	{
		killedZombies++;
		gameController.GetComponent<gamecontroller>().killedZombiesText.gameObject.GetComponent<Animator>().Play(0);
		showingText(scorePerZombieThisLevel.ToString());
		
		if (wavesOfZombies) {
			if(checkMission())
			{
				gameController.GetComponent<gamecontroller>().missionTick.SetActive(true);
				gameController.GetComponent<gamecontroller>().ShowGameWinPanel();
				GameObject G = Instantiate(headShotTextGameObject);
				G.transform.parent = canvasGameObject.transform;
				G. gameObject.GetComponent<RectTransform>().position = new Vector3(0, 150, 0);
				G.gameObject.GetComponent<Text>().text = "Mission Complete";
			}else if(killedZombies >= totalZombiesToKill)
			{
				gameController.GetComponent<gamecontroller>().ShowLoseWinPanel();
			}
		}
		gamecontroller.totalZombiesKilled++;
		gamecontroller.ScoreCounter += scorePerZombieThisLevel;
	}
	
	public void killedZombiesheadShotCountingShowingText()
	{
		GameObject G = Instantiate(headShotTextGameObject);
		G.transform.parent = canvasGameObject.transform;
		G. gameObject.GetComponent<RectTransform>().position = new Vector3(0, 150, 0);
		G.gameObject.GetComponent<Text>().text = "Headshot+";

		gamecontroller.headShotCounter++;
		gameController.GetComponent<gamecontroller>().HeadshotText.gameObject.GetComponent<Animator>().Play(0);
	}

	void showingText (string N)
	{
		GameObject G = Instantiate(scoreTextGameObject);
		G.transform.parent = canvasGameObject.transform;
		G.gameObject.GetComponent<RectTransform>().position = new Vector3(0, 77, 0);
		G.gameObject.GetComponent<Text>().text = N+"+";
		
	}


	void Update () {
		
		// Pressing A clears startzombie, which lets a later startzombiewafterwave call restart
		// wave spawning.
		if(Input.GetKeyDown(KeyCode.A))
		{
			startzombie = false;
		}
		if(timeSurvivalMission)
		{
			timeToSurvive -= Time.deltaTime;
			timerText.text = System.Convert.ToInt32(timeToSurvive).ToString();
				// When time runs out with goals unmet, the lose panel shows; the flag is cleared
				// so this block stops running after this frame.
				if(timeToSurvive <= 0)
				{
							
							if(!checkMission())
							{
							gameController.GetComponent<gamecontroller>().ShowLoseWinPanel();
							}
							timeSurvivalMission = false;
				}
				// Goals met before time runs out win at once; if they are met when time expires,
				// this win block still runs in that same frame.
				if(checkMission())
				{
					gameController.GetComponent<gamecontroller>().missionTick.SetActive(true);
					gameController.GetComponent<gamecontroller>().ShowGameWinPanel();
					GameObject G = Instantiate(headShotTextGameObject);
					G.transform.parent = canvasGameObject.transform;
					G. gameObject.GetComponent<RectTransform>().position = new Vector3(0, 150, 0);
					G.gameObject.GetComponent<Text>().text = "Mission Complete";
					timeSurvivalMission = false;
				}
		}
		
			calculatingHealth();
	}

	/// <summary>
	/// Fill is current hit points over the level's starting health, so 75 over 100 gives 0.75;
	/// Image.fillAmount clamps the value to 0..1.
	/// </summary>
	void calculatingHealth()
	{
		remainingHealth =	playerGameObject.GetComponent<FPSPlayer>().hitPoints;
		remainingHealth = remainingHealth / playerHealthThisLevel;
		healthFilledImage.fillAmount = remainingHealth;
	}

	/// <summary>
	/// The result starts true, and each nonzero goal that exceeds its current count sets it false,
	/// so a goal of 0 is ignored; with simpleKills 10 and 7 kills it returns false.
	/// </summary>
	bool checkMission()
	{
		bool isMisionComplete = true;
		
		gameController.GetComponent<gamecontroller>().killedZombiesText.text = killedZombies.ToString();
		if(simpleKills > killedZombies && simpleKills != 0)
		{
			isMisionComplete = false;
		}

		gameController.GetComponent<gamecontroller>().HeadshotText.text = gamecontroller.headShotCounter.ToString();
		if(headshotKills > gamecontroller.headShotCounter && headshotKills != 0)
		{
			isMisionComplete = false;
		}

		gameController.GetComponent<gamecontroller>().baldZombieCountText.text = baldZombieCount.ToString();
		if(balledKills > baldZombieCount && balledKills != 0)
		{
			isMisionComplete = false;
		}

		gameController.GetComponent<gamecontroller>().mechanicZombieCountText.text = mechanicZombieCount.ToString();
		if(machanicKills > mechanicZombieCount && machanicKills != 0)
		{
			isMisionComplete = false;
		}

		gameController.GetComponent<gamecontroller>().policeZombieCountText.text = policeZombieCount.ToString();
		if(policeKills > policeZombieCount && policeKills != 0)
		{
			isMisionComplete = false;
		}
		gameController.GetComponent<gamecontroller>().PatientZombieCountText.text = PatientZombieCount.ToString();
		if(patientKills > PatientZombieCount && patientKills != 0)
		{
			isMisionComplete = false;
		}
		return isMisionComplete;
	}

public void StopGeneratingTimerLevelZombies()
{
	CancelInvoke("generatingTimerMissionZombies");
}

void destroyzombies()
{
	GameObject[] zombies = GameObject.FindGameObjectsWithTag("Flesh");
	foreach(GameObject zombie in zombies)
	{
		Destroy(zombie.gameObject);
	}
}
/// <summary>
/// Runs once while stopzombie stays true: it stops timed spawning, removes zombies and sets
/// yeszombiestoped so the level-7 wave branch pauses.
/// </summary>
void stopzombiesafterwave()
{
	if(!stopzombie)	
		{
			StopGeneratingTimerLevelZombies();
			destroyzombies();
			stopzombie = true;
			yeszombiestoped = true;
		}
}
/// <summary>
/// Runs only after the A key has cleared startzombie; it restarts the wave routine and lifts the
/// level-7 pause.
/// </summary>
void startzombiewafterwave()
{
	if(!startzombie)	
		{
			customStartingFunc();
			startzombie = true;
			yeszombiestoped = false;
		}
}
}
