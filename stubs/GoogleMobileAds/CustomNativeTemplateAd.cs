// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), not the real SDK: only the type the
// project's AdEvents.cs names. No ad is ever made, so nothing here has members.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
