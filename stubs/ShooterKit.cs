// Stand-in for the first-person-shooter kit that the game's scripts are built on, which no
// registry serves: only the members that src/, the example host and the tests use. Nothing moves,
// aims or shoots here; the host's commands kill zombies, press zoom and pick weapons.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints, maximumHitPoints;
}

public class SmoothMouseLook : MonoBehaviour
{
    public float minimumX, maximumX;
}

public class AI : MonoBehaviour
{
    public bool huntPlayer;
}

public class WeaponBehavior : MonoBehaviour
{
    public static bool autoFire;
    public int ammo;
    public float zoomFOV;
}

/// <summary>
/// The player starts with the gun equipped in the store.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public static int currentSelectedWeapon;

    void Start()
    {
        currentSelectedWeapon = mainmenucontroller.finalSelectedGun;
    }
}

public class InputControl : MonoBehaviour
{
    public bool zoomPress;
}

public class Ironsights : MonoBehaviour
{
    public bool reloading;
}

/// <summary>
/// A zombie's death: the level controller counts it, then the zombie is removed.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    public float hitPoints;

    public void headShotDieAtOnce()
    {
        GameObject.FindGameObjectWithTag("LC").GetComponent<LevelController>().killedZombiesheadShotCountingShowingText();
        Die();
    }

    public void Die()
    {
        GameObject.FindGameObjectWithTag("LC").GetComponent<LevelController>().killedZombiesCounting();
        Destroy(gameObject);
    }
}
