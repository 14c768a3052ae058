// Stand-in for the Google Mobile Ads package: SDK start-up (there is no ad server here).
namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		// The app id the SDK was started with (null until started).
		public static string startedAppId;

		public static void Initialize(string appId)
		{
			startedAppId = appId;
		}
	}
}
