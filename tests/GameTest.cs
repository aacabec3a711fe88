using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game fresh on the example host's scenes: no objects, saved data, printed
/// lines or script statics left from another test.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        System.Console.SetOut(output);
        gamecontroller.headShotCounter = 0;
        gamecontroller.ScoreCounter = 50;
        gamecontroller.modeSelectionPanelActive = 0;
        gamecontroller.reachedToBus = false;
        mainmenucontroller.selectedLevel = 0;
        mainmenucontroller.finalSelectedGun = 0;
        LevelController.moveplayer = false;
        WeaponBehavior.autoFire = false;
        PlayerWeapons.currentSelectedWeapon = 0;
        Advertisement.isInitialized = false;
    }

    protected static string Do(string command) => Program.Do(command);
    protected static void Wait(float seconds) => Engine.Run(seconds, Program.FrameLength);
    protected static void Frame() => Engine.Frame(Program.FrameLength);
    protected static string Scene() => SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frame();
    }

    /// <summary>
    /// Loads the gameplay scene on level i; the level prefab starts on the second frame.
    /// </summary>
    protected static void Level(int i)
    {
        PlayerPrefs.SetInt(PP.selectedLevel, i);
        Load("gameplay day light");
        Frame();
    }

    protected static mainmenucontroller Menu() => Object.FindObjectOfType<mainmenucontroller>();
    protected static gamecontroller GC() => Object.FindObjectOfType<gamecontroller>();
    protected static LevelController LC() => GameObject.FindGameObjectWithTag("LC").GetComponent<LevelController>();
    protected static GameObject[] Zombies() => GameObject.FindGameObjectsWithTag("Flesh");
    protected static bool Shown(string text) => Object.FindObjectsOfType<UnityEngine.UI.Text>().Any(t => t.text == text);
    protected int Printed(string line) => output.ToString().Split('\n').Count(l => l.StartsWith(line));
}
