using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : Fresh, IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter output = Console.Out;

	public AdsTests()
	{
		// Captured here so that RatingDialogShown and the store-address checks can search
		// everything the game printed.
		Console.SetOut(log);
		Application.platform = RuntimePlatform.Android;
		Resources.Register("Puzzles/5", Resources.Load<TextAsset>("Puzzles/1"));
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(output);
		Dispose();
	}

	// The start, then a level (5 unless said) cleared fast (three stars) or slowly (two), and its results screen.
	void StartAndFinishLevel(bool threeStars, int level = 4)
	{
		OpenLevel(level);
		Time.deltaTime = 0.5f;
		Host.Run(threeStars ? 0f : 70f);
		Time.deltaTime = 0.02f;
		ClearBoard();
		Host.Run(2f);
	}

	static InterstitialAd Interstitial()
	{
		// AdsManager keeps its interstitial in a private field, so reflection reads it from the
		// singleton.
		return (InterstitialAd)typeof(AdsManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);
	}

	bool RatingDialogShown() { return log.ToString().Contains("showDialogRating"); }

	[Fact]
	public void AfterTheResultsScreenTheInterstitialShows()
	{
		StartAndFinishLevel(false);
		Assert.Equal("ca-app-pub-0000000000000000~0000000000", MobileAds.startedAppId);
		Assert.NotNull(Interstitial().Request);
		Assert.False(Interstitial().IsLoaded());
		Assert.True(GameGUI.SecondsSinceLastInterstitial() < 5);
		Assert.False(RatingDialogShown());
		Assert.Equal(GameGUI.finalScore, MadLevelManager.MadLevelProfile.GetLevelInteger("1-5", "score"));
		Assert.NotNull(CResultManager.Instance.ImageMatchPointsText.sprite);
	}

	[Fact]
	public void TheFifthThreeStarWinAsksForARatingWithTheStoreAddress()
	{
		// Four earlier wins make this three-star win the fifth; once the dialog's delayed handler
		// has run, the stored counter should be back at 0.
		PlayerPrefs.SetInt("Review3StarGamesWon", 4);
		StartAndFinishLevel(true);
		Assert.True(RatingDialogShown());
		Assert.Contains("market://details?id=com.example.mahjong", log.ToString());
		Assert.True(Interstitial().IsLoaded());
		GameObject.Find("AskForRating").SendMessage("DelayShowRateDialog", "0");
		PlayerPrefs.Reload();
		Assert.Equal(0, PlayerPrefs.GetInt("Review3StarGamesWon"));
	}

	[Theory]
	[InlineData(3)]
	[InlineData(5)]
	public void TheFourthOrSixthThreeStarWinShowsTheAdInstead(int threeStarWinsBefore)
	{
		// With 3 or 5 earlier wins this is the fourth or sixth, which shows the ad instead and
		// only raises the counter by one.
		PlayerPrefs.SetInt("Review3StarGamesWon", threeStarWinsBefore);
		StartAndFinishLevel(true);
		Assert.False(RatingDialogShown());
		Assert.False(Interstitial().IsLoaded());
		Assert.Equal(threeStarWinsBefore + 1, PlayerPrefs.GetInt("Review3StarGamesWon"));
	}

	[Theory]
	[InlineData(AndroidVersion.KindleFireVersion, "amzn://apps/android?p=com.example.mahjong")]
	[InlineData(AndroidVersion.NookVersion, null)]
	public void TheRatingDialogUsesTheBuildsStore(AndroidVersion store, string url)
	{
		GamePlay.androidversion = store;
		Host.LoadFirstScene("startGame");
		Host.Step();
		GameObject.Find("AskForRating").GetComponent<AskForRating>().showAlertDialog();
		Assert.Equal(url != null, RatingDialogShown());
		if (url != null) Assert.Contains(url, log.ToString());
	}

	[Theory]
	[InlineData(100, 4, false)]
	[InlineData(200, 4, true)]
	[InlineData(200, 0, false)]
	public void AnAdShowsAtMostOnceIn180SecondsAndNotAfterLevelOne(int secondsSinceLastAd, int level, bool shown)
	{
		// A shown interstitial is expected to be unloaded afterward, so !IsLoaded stands for
		// shown: 100 seconds is under the 180-second gap and shows none, 200 seconds at level 4
		// shows one, and level 0 shows none either way.
		GameGUI.lastInterstitialTime = GameGUI.GetCurrentTime() - secondsSinceLastAd;
		StartAndFinishLevel(false, level);
		Assert.Equal(shown, !Interstitial().IsLoaded());
	}

	[Theory]
	[InlineData(true, 1, false, "1")]
	[InlineData(true, 0, false, null)]
	[InlineData(false, 1, false, null)]
	[InlineData(true, 1, true, null)]
	public void TheRequestAsksForNonPersonalizedAdsOnlyWhenAnEUUserDeclined(bool inEU, int consent, bool testing, string npa)
	{
		// Only an EU user with consent status 1 outside testing gets npa "1"; testing also lists
		// the simulator and the device ID as test devices.
		GDPRController.userInEU = inEU;
		GDPRController.consentUserStatus = consent;
		GamePlay.isTesting = testing;
		GamePlay.deviceID = "DEVICE";
		Host.LoadFirstScene("startGame");
		AdsManager.Instance.RequestInterstitial();
		AdRequest request = Interstitial().Request;
		Assert.Equal(npa, request.Extras.ContainsKey("npa") ? request.Extras["npa"] : null);
		Assert.Equal(testing ? new[] { AdRequest.TestDeviceSimulator, "DEVICE" } : new string[0], request.TestDevices.ToArray());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AnAppLovinAdPausesAndResumesTheMusic(bool muted)
	{
		// With an AppLovin ad preloaded, that ad shows in place of the interstitial, which stays
		// loaded; afterwards the music should be playing exactly when muted is false.
		SaveGame.SaveGameManager.SetInt("MusicOn", muted ? 1 : 0);
		AppLovin.PreloadInterstitial();
		StartAndFinishLevel(false);
		Assert.Contains("AppLovin Ad", log.ToString());
		Assert.Equal(!muted, MusicEffect.Instance._audio.isPlaying);
		Assert.True(AppLovin.HasPreloadedInterstitial());
		Assert.True(Interstitial().IsLoaded());
	}
}
