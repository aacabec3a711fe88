// The scenes that the game's scripts load, built as the engine would load them from the game's
// scene files: just the objects that the scripts look up by name or tag, hold in their fields or
// are wired to. Buttons are wired as a scene's OnClick would be.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its scene's objects from nothing. Engine.Frame runs it only after destroying
/// the previous scene's root objects that were not marked kept, so nothing carries over between
/// loads except what DontDestroyOnLoad marked.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One level a line: mission (waves or timed), waves, zombies a wave, spawn delay, seconds to
    /// survive, timed spawn delay, player health, zombie health, bosses, boss health, bonus, score
    /// a zombie, kill target, headshot target.
    /// </summary>
    public static readonly string[] Levels =
    {
        "waves 2 3 1 0 0 100 50 0 0 100 10 5 1",
        "waves 2 4 1 0 0 100 60 0 0 120 10 6 2",
        "waves 2 3 1 0 0 120 70 2 300 150 10 7 2",
        "timed 0 0 0 30 2 120 70 0 0 150 15 6 0",
        "waves 3 4 1 0 0 130 80 0 0 160 15 10 3",
        "timed 0 0 0 40 2 130 80 0 0 170 15 8 2",
        "waves 3 4 1 0 0 140 90 2 400 180 15 12 3",
        "waves 3 5 1 0 0 140 90 0 0 190 20 12 4",
        "waves 3 5 1 0 0 150 100 0 0 200 20 13 4",
        "timed 0 0 0 50 2 150 100 0 0 210 20 10 3",
        "waves 4 5 1 0 0 160 110 3 500 220 20 18 5",
        "timed 0 0 0 60 2 160 110 0 0 230 25 12 4",
        "waves 4 6 1 0 0 170 120 3 600 240 25 22 6",
        "timed 0 0 0 60 1.5 180 120 0 0 250 25 15 5",
        "waves 5 6 1 0 0 200 130 4 800 300 30 30 8",
    };

    /// <summary>
    /// The keys are the names passed to SceneManager.LoadScene. Registering a name again replaces
    /// its builder, and a load of a name that was never registered has no builder to run.
    /// </summary>
    public static void Register()
    {
        Engine.Register("splash", () => Make<Splash>("splash", null));
        Engine.Register("mainmenu", MainMenu);
        Engine.Register("gameplay day light", Gameplay);
    }

    /// <summary>
    /// The new object joins the scene at once. If it, or any parent, is inactive, it is left out of
    /// Find, FindObjectsOfType and the frame's Start and Update calls until the whole chain is
    /// active.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static T Make<T>(string name, Transform parent, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The RectTransform must be added before parenting. Adding a Transform swaps out the object's
    /// own, and after parenting the swapped-out one would stay in the parent's child list.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var g = new GameObject(name);
        g.AddComponent<RectTransform>();
        g.transform.parent = parent;
        g.SetActive(active);
        // The host prints every active Text under its object name, so the name given here is what
        // appears on screen.
        Text label = g.AddComponent<Text>();
        label.text = text;
        g.AddComponent<Animator>();
        return label;
    }

    /// <summary>
    /// The listener passes the button itself, so one handler shared by many buttons can tell them
    /// apart. The host's click command finds a button by its object name among active objects only.
    /// </summary>
    static Button Press(string name, Transform parent, Action<Button> onClick, bool active = true)
    {
        Button b = Make<Button>(name, parent, active);
        b.onClick.AddListener(() => onClick(b));
        return b;
    }

    /// <summary>
    /// A panel holding buttons of these names, each wired to onClick(itself).
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active, Action<Button> onClick, params string[] buttons)
    {
        // The buttons are always made active. Whether they can be found and clicked depends on the
        // panel's active state and that of its parents.
        GameObject panel = Make(name, parent, active);
        foreach (string b in buttons) Press(b, panel.transform, onClick);
        return panel;
    }

    /// <summary>
    /// Looks only at the panel's direct children. A name that is not one of them makes Find give
    /// null, and then .gameObject throws.
    /// </summary>
    static GameObject[] Children(GameObject panel, params string[] names) => names.Select(n => panel.transform.Find(n).gameObject).ToArray();

    /// <summary>
    /// Builds the menu scene. Only the main panel and its gold and cash labels start active; every
    /// other panel, back button and message starts hidden.
    /// </summary>
    static void MainMenu()
    {
        var mm = Make<mainmenucontroller>("mainmenucontroller", null);
        Transform canvas = Make("Canvas", null).transform;
        // Every panel button below that is wired to click goes to this one handler, which receives
        // the pressed Button.
        Action<Button> click = mm.mainmenuButtonClick;
        mm.musicBg = Make<AudioSource>("music", null).gameObject;
        mm.buttonClickSound = Make<AudioSource>("click sound", null).gameObject;
        mm.mainmenuPanel = Panel("mainmenu panel", canvas, true, click, "play", "store", "settings", "exit", "freecash", "rateus", "moregames", "inapp");
        mm.goldCoins = Label("gold", mm.mainmenuPanel.transform);
        mm.cashText = Label("cash", mm.mainmenuPanel.transform);
        mm.novideoavailable = Label("no video", canvas, "No video available", false).gameObject;
        mm.loadingPanel = Label("loading", canvas, "Loading...", false).gameObject;
        mm.settingspanel = Panel("settings panel", canvas, false, click, "soundon", "soundoff", "musicon", "musicoff", "settingsclose");
        mm.soundButtons = Children(mm.settingspanel, "soundon", "soundoff");
        mm.musicButtons = Children(mm.settingspanel, "musicon", "musicoff");
        mm.exitPanel = Panel("exit panel", canvas, false, click, "exityes", "exitno");
        // The purchase buttons call the IAP manager directly instead of going through the menu
        // handler; only inappback is routed to that handler.
        var iap = Make<m_IAPManager>("IAPManager", null);
        mm.inAppPanel = Panel("inapp panel", canvas, false, click, "inappback");
        Press("buyremoveads", mm.inAppPanel.transform, b => iap.buyRemoveAds());
        Press("buygoldcoins", mm.inAppPanel.transform, b => iap.buyGoldCoins());
        Press("buycash", mm.inAppPanel.transform, b => iap.buyCash());
        Press("buyunlockalllevels", mm.inAppPanel.transform, b => iap.buyUnlockAllLevels());

        mm.modeplusLevelSelectionPanel = Make("mode and level panel", canvas, false);
        mm.modeSelection = Panel("mode selection", mm.modeplusLevelSelectionPanel.transform, false, click, "modeplay");
        mm.levelSelection = Make("level selection", mm.modeplusLevelSelectionPanel.transform, false);
        mm.selectedtextText = Label("selected mode", mm.modeSelection.transform);
        mm.selectedLevelText = Label("selected level", mm.levelSelection.transform);
        mm.modeBackButton = Press("modeback", canvas, click, false).gameObject;
        mm.levelsBackButton = Press("levelsback", canvas, click, false).gameObject;
        // These are four mode slots and four level buttons. The mode buttons, the level buttons
        // and the store's gun buttons are all named from 1 up, so the host's click presses
        // whichever active one was made first.
        mm.modeButtons = new GameObject[4];
        mm.levelsButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            mm.modeButtons[i] = Make("mode" + (i + 1), mm.modeSelection.transform, false);
            Make("arrow", mm.modeButtons[i].transform, false);
            Press((i + 1).ToString(), mm.modeButtons[i].transform, mm.modesButtonClick);
            // The button's own object is stored. Under it are an inactive arrow, an active Lock
            // and an inactive number label.
            mm.levelsButton[i] = Press((i + 1).ToString(), mm.levelSelection.transform, mm.levelSelectedButtonClick).gameObject;
            Make("arrow", mm.levelsButton[i].transform, false);
            Make("Lock", mm.levelsButton[i].transform);
            Label("Text", mm.levelsButton[i].transform, (i + 1).ToString(), false);
        }
        mm.allLevelButtons = new GameObject[15];
        mm.allLevelBtnDisabled = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // A copy of i for the lambda. A for loop's variable is shared by all its closures, so
            // without the copy every level button would pass 15.
            int level = i;
            // These are selectable buttons level0 to level14, each passing its 0-based index, plus
            // a non-interactable twin named with locked. All start inactive; if a locked twin is
            // shown, the host's click answers that it is disabled.
            mm.allLevelButtons[i] = Press("level" + i, mm.levelSelection.transform, b => mm.SetActiveLevelNumberInPrefs(level), false).gameObject;
            Button locked = Make<Button>("level" + i + " locked", mm.levelSelection.transform, false);
            locked.interactable = false;
            mm.allLevelBtnDisabled[i] = locked.gameObject;
        }

        mm.storePanel = Panel("store panel", canvas, false, click, "storeNext");
        Transform store = mm.storePanel.transform;
        mm.storeback = Press("storeback", canvas, click, false).gameObject;
        mm.gunObject3d = Make("gun 3d", null, false);
        mm.buyButton = Press("buy", store, b => mm.butButtonClick(), false).gameObject;
        mm.equppedButton = Label("equipped", store, "Equipped", false).gameObject;
        mm.lockGameObject = Make("lock", store, false);
        mm.gunsPriceText = Label("price", store);
        mm.notenoughcash = Label("not enough", canvas, "Not enough gold", false).gameObject;
        // Indexed like gunsButtons and gunsGameObjects: the slot named 1 is index 0 and costs 100.
        mm.prices = new[] { 100, 200, 300, 400, 500, 600, 700, 800, 900 };
        mm.gunsButtons = new GameObject[9];
        mm.gunsGameObjects = new GameObject[9];
        mm.gunProperties = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject slot = Make("slot" + (i + 1), store);
            slot.AddComponent<Image>();
            slot.AddComponent<Animator>();
            mm.gunsButtons[i] = Press((i + 1).ToString(), slot.transform, mm.gunsStoreButtonClick).gameObject;
            mm.gunsGameObjects[i] = Make("gun" + (i + 1), mm.gunObject3d.transform, false);
            // Gun i+1 gets damage (i+3)*10 and range (i+5)*20. Gun 1 reads Damage 30, range 100;
            // gun 9 reads Damage 110, range 260.
            mm.gunProperties[i] = Label("gun" + (i + 1) + " properties", store, "Damage " + (i + 3) * 10 + ", range " + (i + 5) * 20, false).gameObject;
        }
    }

    /// <summary>
    /// Builds the gameplay scene: the controller, its HUD and panels, the player, camera and
    /// weapons, then one level prefab for each Levels row. No level is in the scene until a script
    /// instantiates one of gc.levels.
    /// </summary>
    static void Gameplay()
    {
        var gc = Make<gamecontroller>("gamecontroller", null);
        // Tagged so that FindGameObjectWithTag("GC") finds it. The tags set below (PHB, TT, CC,
        // MainCamera, LC, Flesh) serve the same kind of lookup.
        gc.gameObject.tag = "GC";
        Transform canvas = Make("CF2-Panel", null).transform;
        Action<Button> click = gc.gameplayButtonClick;
        gc.victorySoundGameObject = Make<AudioSource>("victory sound", null).gameObject;
        gc.bgMusic = Make<AudioSource>("music", null).gameObject;
        gc.bgMusic.AddComponent<musicbg>();
        gc.buttonCLickSound = Make<AudioSource>("click sound", null).gameObject;
        gc.countAudio = Make<AudioSource>("count sound", null);
        gc.countClip = new AudioClip();
        gc.novideoText = Label("no video", canvas, "No video available", false).gameObject;
        gc.loadingPanel = Label("loading", canvas, "Loading...", false).gameObject;
        gc.HurryUpText = Label("hurry up", canvas, "Hurry Up!", false);
        gc.missionContent = Label("mission", canvas);
        gc.missionTick = Make("mission tick", canvas, false);
        gc.killedZombiesText = Label("kills", canvas);
        gc.HeadshotText = Label("headshots", canvas);
        gc.baldZombieCountText = Label("bald", canvas);
        gc.mechanicZombieCountText = Label("mechanic", canvas);
        gc.policeZombieCountText = Label("police", canvas);
        gc.PatientZombieCountText = Label("patient", canvas);
        // The pause button sits on the HUD itself. Restart and mainmenu appear in more than one
        // hidden panel, so which copy the host's click presses depends on which panel is active.
        Press("pause", canvas, click);
        gc.pausePanel = Panel("pause panel", canvas, false, click, "resume", "restart", "mainmenu");
        gc.winPanel = Panel("win panel", canvas, false, click, "cnext", "mainmenu");
        gc.bonusText = Label("bonus", gc.winPanel.transform);
        gc.cashEarnedText = Label("cash earned", gc.winPanel.transform);
        gc.headShotsText = Label("headshot cash", gc.winPanel.transform);
        gc.totalCashText = Label("total cash", gc.winPanel.transform);
        gc.losePanel = Panel("lose panel", canvas, false, click, "restart", "mainmenu");
        // Revive is wired straight to reviveMethod rather than to the shared gameplay handler.
        Press("revive", gc.losePanel.transform, b => gc.reviveMethod());
        Make<Image>("health bar", canvas).gameObject.tag = "PHB";
        GameObject timer = Make("timer", canvas);
        timer.tag = "TT";
        Label("Text", timer.transform);
        // Two hurdle markers: one at the origin and one 8 units along z.
        gc.hurdleposition = new[] { Make("hurdle1", null), Make("hurdle2", null) };
        gc.hurdleposition[1].transform.position = new Vector3(0, 0, 8);

        // The host measures zombie distance from the object named FPS Player, so this name has to
        // stay as it is.
        GameObject player = Make("FPS Player", null);
        player.tag = "Player";
        gc.playerGameObject = player;
        player.AddComponent<FPSPlayer>();
        player.AddComponent<Ironsights>();
        player.AddComponent<PlayerWeapons>();
        player.AddComponent<InputControl>();
        Make("FPS Main", null);
        Make<SmoothMouseLook>("camera", null).gameObject.tag = "CC";
        var pointer = Make<Pointer>("Main Camera", null);
        pointer.gameObject.tag = "MainCamera";
        pointer.gunAimImage = Make<Image>("aim", canvas).gameObject;
        pointer.fireButton = Make<Button>("fire", canvas).gameObject;
        pointer.GunImage = Make<Image>("gun image", canvas).gameObject;
        pointer.Grenade = Make<Image>("grenade image", canvas, false).gameObject;
        pointer.grenadeGameObject = Make<WeaponBehavior>("grenade", null).gameObject;
        pointer.grenadeGameObject.GetComponent<WeaponBehavior>().ammo = 3;
        pointer.grenadeText = Label("grenades", canvas);
        // Off comes first and starts inactive; on comes second and starts active. Both buttons
        // call the same toggle.
        pointer.autoFireButton = new[] { Press("autofireoff", canvas, b => pointer.IsAutoFireFunction(), false).gameObject, Press("autofireon", canvas, b => pointer.IsAutoFireFunction()).gameObject };

        var sniper = Make<WeaponBehavior>("Sniper", null);
        sniper.zoomFOV = 30;
        var scope = sniper.gameObject.AddComponent<SniperScope>();
        scope.sniperView = Make<Image>("sniper view", canvas, false).gameObject;
        scope.sniperGun = Make("sniper gun", sniper.transform);
        // The host's scroll command sets this bar's value. Through the listener, that set calls
        // OnZoomScrollBar.
        var scroll = Make<Scrollbar>("zoom scroll", canvas);
        scroll.onValueChanged.AddListener(v => scope.OnZoomScrollBar());
        // sniperZoomScroll is a non-public field, so it is set by reflection. If SniperScope has
        // no instance field of that name, GetField gives null and SetValue throws.
        typeof(SniperScope).GetField("sniperZoomScroll", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scope, scroll);

        // These are shared by every level. Each is made once and taken out of the scene inside
        // Zombie, so zombies appear in play only as copies a script instantiates.
        GameObject[] zombies = { Zombie("bald"), Zombie("mechanic"), Zombie("police"), Zombie("patient") };
        GameObject boss = Zombie("boss");
        // The same two floating-text prefabs are handed to every level as well.
        Text score = FloatingText("score text"), headshot = FloatingText("headshot text");
        gc.levels = new GameObject[Levels.Length];
        for (int i = 0; i < Levels.Length; i++)
        {
            // Drops the mission word and parses the 13 numbers with the invariant culture, so 1.5
            // reads as one and a half in any locale. Row 0 gives 2, 3, 1, 0, 0, 100, 50, 0, 0,
            // 100, 10, 5, 1: two waves of three zombies, spawn delay 1, player health 100, zombie
            // health 50, no boss, bonus 100, score 10 a zombie, kill target 5, headshot target 1.
            float[] n = Levels[i].Split(' ').Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            var lc = Make<LevelController>("level" + i, null);
            lc.gameObject.tag = "LC";
            // Exactly one mission kind is set, from the row's first word. Waves rows fill the wave
            // columns; timed rows fill seconds to survive and the timed spawn delay; the other
            // columns are 0.
            lc.wavesOfZombies = Levels[i].StartsWith("waves");
            lc.timeSurvivalMission = !lc.wavesOfZombies;
            lc.noOfWaves = (int)n[0];
            lc.noOfZombiesPerwave = (int)n[1];
            lc.zombieInsDelayTime = n[2];
            lc.timeToSurvive = n[3];
            lc.zombieInsDelayTimerMission = n[4];
            lc.playerHealthThisLevel = n[5];
            lc.zombieHealth = n[6];
            lc.noOfBossZombiesToSpawn = (int)n[7];
            // A boss count above 0 turns bosses on. For example, row 2 spawns 2 bosses with health
            // 300.
            lc.useBossZombie = n[7] > 0;
            lc.bossZombieHealth = n[8];
            lc.bonusOfThisLevel = (int)n[9];
            lc.scorePerZombieThisLevel = (int)n[10];
            lc.simpleKills = (int)n[11];
            lc.headshotKills = (int)n[12];
            lc.useBaldZombie = lc.useMechanicZombie = lc.usePoliceZombie = lc.usePatientZombie = true;
            lc.zombies = zombies;
            lc.bossZombie = boss;
            lc.scoreTextGameObject = score.gameObject;
            lc.headShotTextGameObject = headshot.gameObject;
            lc.rotationCameraLimit = new[] { -60, 60 };
            // The player stands at (0, 1, 0). The three spawn points lie 20 units along z, at x 0,
            // -6 and 6.
            lc.playerPosition = Make("player position", lc.transform);
            lc.playerPosition.transform.position = new Vector3(0, 1, 0);
            lc.wavesGameObject = Make("spawn points", lc.transform);
            for (int p = 0; p < 3; p++) Make("spawn" + p, lc.wavesGameObject.transform).transform.position = new Vector3(new[] { 0, -6, 6 }[p], 0, 20);
            // The level is taken out of the scene with all its children, so
            // FindGameObjectWithTag("LC") finds only an instantiated level, never one of these 15.
            Engine.Prefab(lc.gameObject);
            gc.levels[i] = lc.gameObject;
        }
    }

    /// <summary>
    /// A zombie prefab: a sphere to aim at and a head that takes headshots.
    /// </summary>
    static GameObject Zombie(string kind)
    {
        // Tagged Flesh because the host's shoot and headshot commands pick the object with this
        // tag nearest to the player.
        GameObject z = Make(kind + " zombie", null);
        z.tag = "Flesh";
        z.layer = 13;
        z.AddComponent<CharacterDamage>();
        z.AddComponent<AI>();
        z.AddComponent<SphereCollider>().radius = 1;
        // The head is the zombie's only headshotScript, so the host's headshot command reaches it
        // as index 0 of GetComponentsInChildren.
        Make<headshotScript>("head", z.transform).root = z;
        Engine.Prefab(z);
        return z;
    }

    static Text FloatingText(string name)
    {
        Text t = Label(name, null);
        // Only instantiated copies of this text ever show, because the original is taken out of
        // the scene just below.
        t.gameObject.AddComponent<hideme>().time = 1;
        Engine.Prefab(t.gameObject);
        return t;
    }
}
