/*
 * Native ad kinds; CustomTemplate is the only member, valued 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
