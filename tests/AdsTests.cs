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
		Console.SetOut(log);
		Application.platform = RuntimePlatform.Android;
		// A results screen of the tests' own: CResultManager with each object it is handed.
		Host.RegisterScene("Results", () => {
			CResultManager results = new GameObject("ResultManager").AddComponent<CResultManager>();
			foreach (FieldInfo f in typeof(CResultManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(GameObject)) f.SetValue(results, new GameObject(f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) {
					GameObject go = new GameObject(f.Name);
					go.AddComponent<Animator>();
					f.SetValue(results, go.AddComponent(f.FieldType));
				}
		});
		GameGUI.globalChapter = 0;
		GameGUI.globalLevel = 4;
		GameGUI.star1Points = 1000;
		GameGUI.star2Points = 12500;
		GameGUI.star3Points = 15000;
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(output);
		Dispose();
	}

	// The start, then a finished level's results screen counting up to the final score.
	void StartAndFinishLevel(int finalScore)
	{
		Host.LoadFirstScene("startGame");
		Host.Run(0.1f);
		SceneManager.LoadScene("Results");
		Host.Step();
		GameGUI.finalScore = finalScore;
		CResultManager.Instance.ShowResulManagerBox(false, 0);
		Host.Run(2f);
	}

	static InterstitialAd Interstitial()
	{
		return (InterstitialAd)typeof(AdsManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);
	}

	bool RatingDialogShown() { return log.ToString().Contains("showDialogRating"); }

	[Fact]
	public void AfterTheResultsScreenTheInterstitialShows()
	{
		StartAndFinishLevel(13000);
		Assert.Equal("ca-app-pub-0000000000000000~0000000000", MobileAds.startedAppId);
		Assert.NotNull(Interstitial().Request);
		Assert.False(Interstitial().IsLoaded());
		Assert.True(GameGUI.SecondsSinceLastInterstitial() < 5);
		Assert.False(RatingDialogShown());
		Assert.Equal(13000, MadLevelManager.MadLevelProfile.GetLevelInteger("1-5", "score"));
		Assert.NotNull(CResultManager.Instance.ImageMatchPointsText.sprite);
	}

	[Fact]
	public void TheFifthThreeStarWinAsksForARatingWithTheStoreAddress()
	{
		PlayerPrefs.SetInt("Review3StarGamesWon", 4);
		StartAndFinishLevel(16000);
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
		PlayerPrefs.SetInt("Review3StarGamesWon", threeStarWinsBefore);
		StartAndFinishLevel(16000);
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
		GameGUI.lastInterstitialTime = GameGUI.GetCurrentTime() - secondsSinceLastAd;
		GameGUI.globalLevel = level;
		StartAndFinishLevel(13000);
		Assert.Equal(shown, !Interstitial().IsLoaded());
	}

	[Theory]
	[InlineData(true, 1, false, "1")]
	[InlineData(true, 0, false, null)]
	[InlineData(false, 1, false, null)]
	[InlineData(true, 1, true, null)]
	public void TheRequestAsksForNonPersonalizedAdsOnlyWhenAnEUUserDeclined(bool inEU, int consent, bool testing, string npa)
	{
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
		GameObject prefab = Host.Asset("MusicEffect");
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<MusicEffect>();
		Resources.Register("MusicEffect", prefab);
		SaveGame.SaveGameManager.SetInt("MusicOn", muted ? 1 : 0);
		AppLovin.PreloadInterstitial();
		StartAndFinishLevel(13000);
		Assert.Contains("AppLovin Ad", log.ToString());
		Assert.Equal(!muted, MusicEffect.Instance._audio.isPlaying);
		Assert.True(AppLovin.HasPreloadedInterstitial());
		Assert.True(Interstitial().IsLoaded());
	}
}
