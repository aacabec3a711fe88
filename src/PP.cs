/*
 * Holds the PlayerPrefs key strings that the menu and audio scripts share, so every reader and
 * writer of a saved value uses the same key.
 */
using UnityEngine;

public class PP:MonoBehaviour
{
    //================================================================================
    // Variables
    //================================================================================
    public static string musicPreference = "muprefs";
    public static string soundPreference = "soprefs";
    public static string levelToLoadPreference = "loloprefs";
    public static string unlockedLevelsPreference = "unleprefs";
    /// <summary>
    /// Used as a prefix with the weapon number appended, e.g. gun 7 reads UnlockWeaponNo7, where a
    /// stored 1 means the gun is owned.
    /// </summary>
    public static string weaponslockingunlocking = "UnlockWeaponNo";

    public static string goldCoins = "goldcoins";
    public static string cash = "cash";
    public static string selectedLevel = "selectedlevel";
    public static string unlockedLevels = "unlockedlevels";

}//END OF CLASS.
