/*
 * Checks the aim pointer, weapon auto-fire, the sniper scope, floating score text and ad calls by
 * driving the game through GameTest helpers with text commands and timed waits, then reading UI
 * objects and the static WeaponBehavior.autoFire flag. Every test but the ads one starts from
 * level 0, and ZombieAhead adds a 0.6 second wait before handing back the first zombie. Since
 * autoFire is static, each assertion reads whatever the latest frame left in it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// Looked up again on each call, so it returns whichever Pointer the current scene holds.
    /// </summary>
    static Pointer Aim() => Object.FindObjectOfType<Pointer>();

    /// <summary>
    /// Level 0 with its first zombie straight ahead of the camera, 19 units away.
    /// </summary>
    static GameObject ZombieAhead()
    {
        Level(0);
        Wait(0.6f);
        return Zombies()[0];
    }

    [Fact]
    public void AimTurnsRedOnAZombieAndGunsAutoFire()
    {
        ZombieAhead();
        Do("weapon 1");
        Wait(0.1f);
        Assert.Equal(Color.red, Aim().gunAimImage.GetComponent<Image>().color);
        Assert.True(WeaponBehavior.autoFire);
        Assert.False(Aim().fireButton.activeSelf);
        // Switching to manual fire is expected to bring back the fire button and the first
        // auto-fire button.
        Do("click autofireon");
        Assert.False(Aim().isAutoFire);
        Assert.True(Aim().fireButton.activeSelf);
        Assert.True(Aim().autoFireButton[0].activeSelf);
        var wall = new GameObject("wall");
        // A radius-2 sphere at z 5 covers z 3 to 7, and the test expects it to block the zombie,
        // turning the aim white and clearing autoFire.
        wall.AddComponent<SphereCollider>().radius = 2;
        wall.transform.position = new Vector3(0, 0, 5);
        Frame();
        Assert.Equal(Color.white, Aim().gunAimImage.GetComponent<Image>().color);
        Assert.False(WeaponBehavior.autoFire);
    }

    [Fact]
    public void GrenadeNeverAutoFiresAndShowsItsImagesAndCount()
    {
        ZombieAhead();
        Do("weapon 10");
        Wait(0.1f);
        Assert.False(WeaponBehavior.autoFire);
        Assert.True(Aim().Grenade.activeSelf);
        Assert.False(Aim().GunImage.activeSelf);
        Assert.Equal("3", Aim().grenadeText.text);
    }

    [Fact]
    public void OtherWeaponsAutoFireOnlyWithinOneAndAHalfUnits()
    {
        GameObject zombie = ZombieAhead();
        // The weapon stays at its default here, so at 19 units nothing fires and the aim image is
        // off.
        Wait(0.1f);
        Assert.False(WeaponBehavior.autoFire);
        Assert.False(Aim().gunAimImage.GetComponent<Image>().enabled);
        // Moving the zombie to z 2.2 is expected to bring it within the range that turns auto-fire
        // on.
        zombie.transform.position = new Vector3(0, 0, 2.2f);
        Frame();
        Assert.True(WeaponBehavior.autoFire);
    }

    [Fact]
    public void AMissClearsAutoFireAndTheAim()
    {
        ZombieAhead();
        Do("weapon 1");
        Wait(0.1f);
        Do("shoot");
        Wait(0.1f);
        Assert.False(WeaponBehavior.autoFire);
        Assert.Equal(Color.white, Aim().gunAimImage.GetComponent<Image>().color);
    }

    [Fact]
    public void ZoomOpensAndClosesTheScopeAndTheScrollBarSetsTheZoom()
    {
        Level(0);
        SniperScope scope = Object.FindObjectOfType<SniperScope>();
        Do("zoom");
        Wait(0.3f);
        Assert.True(scope.sniperView.activeSelf);
        Assert.False(scope.sniperGun.activeSelf);
        Do("zoom");
        Assert.False(scope.sniperView.activeSelf);
        Assert.True(scope.sniperGun.activeSelf);
        Do("scroll 0.5");
        // The Sniper object is found by name, so this needs a scene object named exactly Sniper.
        Assert.Equal(20, GameObject.Find("Sniper").GetComponent<WeaponBehavior>().zoomFOV);
    }

    [Fact]
    public void ReloadingClosesAnOpenScope()
    {
        Level(0);
        SniperScope scope = Object.FindObjectOfType<SniperScope>();
        Do("zoom");
        Wait(0.3f);
        // The flag is set directly, with no command, and one frame is enough for the scope to
        // close.
        Object.FindObjectOfType<Ironsights>().reloading = true;
        Frame();
        Assert.False(scope.sniperView.activeSelf);
    }

    [Fact]
    public void FloatingTextHidesAfterPointEightSeconds()
    {
        ZombieAhead();
        Do("shoot");
        // At 0.7 s the text still shows and at 0.9 s it is gone, which brackets the 0.8 s
        // lifetime.
        Wait(0.7f);
        Assert.True(Shown("10+"));
        Wait(0.2f);
        Assert.False(Shown("10+"));
    }

    [Fact]
    public void AdsShowBannerInterstitialsAtEveryPlacementAndVideos()
    {
        Load("mainmenu");
        AdsPlacement placement = AdsManager.Instance;
        // Calls each public method that GetMethods returns with no arguments, and the printed
        // counts below include these calls.
        foreach (System.Reflection.MethodInfo hook in typeof(AdsPlacement).GetMethods()) hook.Invoke(placement, null);
        AdsManager.Instance.ShowUnitySkippable();
        Do("click freecash");
        Assert.Equal(1, Printed("AdMob banner"));
        Assert.Equal(10, Printed("AdMob interstitial"));
        Assert.Equal(1, Printed("Unity Ads video: video"));
        Assert.Equal(1, Printed("Unity Ads video: rewardedVideo"));
    }
}
