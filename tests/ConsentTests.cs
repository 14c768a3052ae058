using System.Reflection;
using AUP;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ConsentTests : Fresh
{
	// The start on a device, then the main menu with its privacy and consent buttons.
	static GDPRController StartOnDevice(RuntimePlatform platform, bool inEU)
	{
		Application.platform = platform;
		GDPRAdmobPlugin.GetInstance().SetToEU(inEU);
		Host.LoadFirstScene("startGame");
		Host.Run(0.1f);
		return Object.FindObjectOfType<GDPRController>();
	}

	[Fact]
	public void AnUndecidedEUUserGetsTheFormWhoseAnswerTheAdRequestKeeps()
	{
		GDPRController gdpr = StartOnDevice(RuntimePlatform.Android, true);
		Assert.True(GDPRController.userInEU);
		Assert.Equal(1, GDPRController.consentUserStatus);
		gdpr.btnPrivacy.onClick.Invoke();
		Assert.Equal("http://www.gamestudio.example/privacy.html", Application.lastOpenedURL);
		AdsManager.Instance.RequestInterstitial();
		InterstitialAd ad = (InterstitialAd)typeof(AdsManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);
		Assert.Equal("1", ad.Request.Extras["npa"]);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true, true, true)]
	[InlineData(RuntimePlatform.Android, false, true, false)]
	[InlineData(RuntimePlatform.IPhonePlayer, true, false, false)]
	public void ThePrivacyAndConsentButtonsFollowTheEUFlag(RuntimePlatform platform, bool inEU, bool privacyShown, bool consentShown)
	{
		GDPRController gdpr = StartOnDevice(platform, inEU);
		Assert.Equal(privacyShown, gdpr.btnPrivacy.gameObject.activeSelf);
		Assert.Equal(consentShown, gdpr.btnConsent.gameObject.activeSelf);
		Assert.Equal(consentShown ? 1 : 0, GDPRController.consentUserStatus);
	}

	[Fact]
	public void TheConsentButtonShowsTheFormAgain()
	{
		GDPRController gdpr = StartOnDevice(RuntimePlatform.Android, true);
		GDPRController.consentUserStatus = 0;
		gdpr.btnConsent.onClick.Invoke();
		Assert.Equal(1, GDPRController.consentUserStatus);
	}
}
