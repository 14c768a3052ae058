// Stand-in for the Google Mobile Ads package: SDK start-up (there is no ad server here).
namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
		}
	}
}
