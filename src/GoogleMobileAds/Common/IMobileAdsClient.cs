/*
 * Initializes the ads SDK with an app id and sets app volume, muting and iOS pausing in the
 * background.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads SDK.
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
