/*
 * Gives the game one lasting ads object and sends every placement hook to an AdMob interstitial.
 * The first read of Instance makes the object, marks it to survive scene loads, starts Unity Ads
 * and requests the first interstitial, so all use goes through Instance. Each attempt to show an
 * interstitial is followed at once by a new request. The banner is built and loaded on the first
 * ShowBanner call and only re-shown on later calls.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The one ads manager, made on first use and kept across scene loads. The banner and the
/// interstitials come from AdMob, the skippable and rewarded videos from Unity Ads. Every
/// AdsPlacement hook shows an interstitial.
/// </summary>
public class AdsManager : MonoBehaviour, AdsPlacement
{
    /// <summary>
    /// Set only inside Instance. Unity's == treats a destroyed manager as null, so the next read of
    /// Instance then builds a new one.
    /// </summary>
    private static AdsManager instance;

    public string unityGameId = "1234567";
    public string bannerId = "ca-app-pub-3940256099942544/6300978111";
    public string interstitialId = "ca-app-pub-3940256099942544/1033173712";

    private BannerView bannerView;
    private InterstitialAd interstitial;

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject G = new GameObject("AdsManager");
                DontDestroyOnLoad(G);
                instance = G.AddComponent<AdsManager>();
                Advertisement.Initialize(instance.unityGameId, false);
                instance.requestInterstitial();
            }
            return instance;
        }
    }

    /// <summary>
    /// Replaces the field with a fresh ad object on each call, so the previous one is dropped
    /// whether or not it was shown.
    /// </summary>
    void requestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowBanner()
    {
        if (bannerView == null)
        {
            bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }
        else
        {
            bannerView.Show();
        }
    }

    /// <summary>
    /// Shows the loaded interstitial, then loads the next one.
    /// </summary>
    public void ShowAdmobInterstetials()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        requestInterstitial();
    }

    /// <summary>
    /// Shows nothing when the placement is not ready. It passes no ShowOptions, so the video's
    /// result is never seen here.
    /// </summary>
    public void ShowUnitySkippable()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    public void OnLoading() { ShowAdmobInterstetials(); }
    public void OnHomeButton() { ShowAdmobInterstetials(); }
    public void OnNextButton() { ShowAdmobInterstetials(); }
    public void OnReplayButton() { ShowAdmobInterstetials(); }
    public void OnGamePause() { ShowAdmobInterstetials(); }
    public void OnGameFail() { ShowAdmobInterstetials(); }
    public void OnGameComplete() { ShowAdmobInterstetials(); }
    public void OnMoreGames() { ShowAdmobInterstetials(); }
    public void OnExitScreen() { ShowAdmobInterstetials(); }
    public void OnSettingsScreen() { ShowAdmobInterstetials(); }
}
