// Stand-in for the Google Mobile Ads package: an ad request, its test devices and extras kept readable.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> TestDevices { get; private set; }
		public Dictionary<string, string> Extras { get; private set; }

		AdRequest(List<string> testDevices, Dictionary<string, string> extras)
		{
			TestDevices = testDevices;
			Extras = extras;
		}

		public class Builder
		{
			readonly List<string> testDevices = new List<string>();
			readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(new List<string>(testDevices), new Dictionary<string, string>(extras));
			}
		}
	}
}
