// Stand-in for the Google Mobile Ads package: an interstitial that loads at once and closes as soon as it opens.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		// Never raised: with no ad server a load cannot fail and no ad leads out of the game.
#pragma warning disable 0067
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 0067

		public string AdUnitId { get; private set; }
		// The last request passed to LoadAd.
		public AdRequest Request { get; private set; }

		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Request = request;
			loaded = true;
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// A loaded ad is shown once: it opens, closes, and is no longer loaded.
		public void Show()
		{
			if (!loaded) {
				return;
			}
			loaded = false;
			if (OnAdOpening != null) {
				OnAdOpening(this, EventArgs.Empty);
			}
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}
	}
}
