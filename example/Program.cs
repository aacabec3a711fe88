// The example host: does the engine's part for the game's scripts and no more. It registers the
// scenes (Scenes.cs), loads the splash and takes typed commands, one a line, that press buttons and
// let time pass. After each command it prints the scene and what is on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameLength = 0.02f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("splash");
        Engine.Frame(FrameLength);
        Console.WriteLine(Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try { Console.WriteLine(Do(line)); }
            catch (FormatException) { Console.WriteLine("not a number: " + line); }
        }
    }

    /// <summary>
    /// Runs one command and returns the screen, or a one-line answer when it can't be run.
    /// </summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        GameObject zombie = GameObject.FindGameObjectsWithTag("Flesh")
            .OrderBy(z => Vector3.Distance(z.transform.position, GameObject.Find("FPS Player").transform.position)).FirstOrDefault();
        switch (words[0])
        {
            case "click":
                Button button = GameObject.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg);
                if (button == null) return "no button " + arg + " on screen";
                if (!button.interactable) return arg + " is disabled";
                button.onClick.Invoke();
                Engine.Frame(FrameLength);
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameLength);
                break;
            case "shoot":
            case "headshot":
                if (zombie == null) return "no zombie";
                if (words[0] == "shoot") zombie.GetComponent<CharacterDamage>().Die();
                else zombie.GetComponentsInChildren<headshotScript>()[0].headShotDetected();
                break;
            case "zoom":
                InputControl input = GameObject.FindObjectOfType<InputControl>();
                input.zoomPress = true;
                Engine.Frame(FrameLength);
                input.zoomPress = false;
                break;
            case "scroll":
                GameObject.FindObjectOfType<Scrollbar>().value = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "weapon":
                PlayerWeapons.currentSelectedWeapon = int.Parse(arg);
                break;
            default:
                return "unknown command: " + line;
        }
        return Screen();
    }

    static string Screen() =>
        "[" + SceneManager.GetActiveScene().name + "] buttons: " + string.Join(" ", GameObject.FindObjectsOfType<Button>().Select(b => b.name))
        + string.Concat(GameObject.FindObjectsOfType<Text>().Select(t => "\n  " + t.name + ": " + t.text));
}
