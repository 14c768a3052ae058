/*
 * Starts the start scene on a chosen platform, with the consent plugin's EU flag set beforehand.
 * It then checks the GDPR controller's status, its privacy and consent buttons, and the npa extra
 * on the ad request. StartOnDevice sets both values before the first scene loads. It returns the
 * controller found after a tenth of a second. Npa builds an interstitial request and reads its
 * extras.
 */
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

	static string Npa()
	{
		AdsManager.Instance.RequestInterstitial();
		// The interstitial field is private, so reflection reads the ad that the request just
		// built. If the npa extra is missing, the method returns null, which matches the theory's
		// null row.
		InterstitialAd ad = (InterstitialAd)typeof(AdsManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);
		return ad.Request.Extras.ContainsKey("npa") ? ad.Request.Extras["npa"] : null;
	}

	// After the relaunch the form would close with the other answer, so an unchanged status shows it was not shown.
	[Theory]
	[InlineData(0, null)]
	[InlineData(1, "1")]
	public void AnUndecidedEUUserGetsTheFormWhoseAnswerTheAdRequestKeepsAcrossARelaunch(int answer, string npa)
	{
		GDPRAdmobPlugin.userAnswer = answer;
		GDPRController gdpr = StartOnDevice(RuntimePlatform.Android, true);
		Assert.True(GDPRController.userInEU);
		Assert.Equal(answer, GDPRController.consentUserStatus);
		gdpr.btnPrivacy.onClick.Invoke();
		Assert.Equal("http://www.gamestudio.example/privacy.html", Application.lastOpenedURL);
		Assert.Equal(npa, Npa());
		// Restart clears the statics and the objects but keeps the prefs file. That file is all
		// that carries the first answer over to the second start.
		Restart();
		GDPRAdmobPlugin.userAnswer = 1 - answer;
		StartOnDevice(RuntimePlatform.Android, true);
		Assert.Equal(answer, GDPRController.consentUserStatus);
		Assert.Equal(npa, Npa());
	}

	/// <summary>
	/// The rows trace three cases. Android in the EU shows both buttons and gives status 1. Android
	/// outside the EU shows only privacy and gives status 2. iPhone in the EU shows neither button
	/// and gives status 0.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, true, true, true, 1)]
	[InlineData(RuntimePlatform.Android, false, true, false, 2)]
	[InlineData(RuntimePlatform.IPhonePlayer, true, false, false, 0)]
	public void ThePrivacyAndConsentButtonsFollowTheEUFlag(RuntimePlatform platform, bool inEU, bool privacyShown, bool consentShown, int status)
	{
		GDPRController gdpr = StartOnDevice(platform, inEU);
		Assert.Equal(privacyShown, gdpr.btnPrivacy.gameObject.activeSelf);
		Assert.Equal(consentShown, gdpr.btnConsent.gameObject.activeSelf);
		Assert.Equal(status, GDPRController.consentUserStatus);
	}

	[Fact]
	public void TheConsentButtonShowsTheFormAgain()
	{
		GDPRController gdpr = StartOnDevice(RuntimePlatform.Android, true);
		// The status is forced to 0 first, so the 1 read after the click can only come from the
		// form that the consent button shows.
		GDPRController.consentUserStatus = 0;
		gdpr.btnConsent.onClick.Invoke();
		Assert.Equal(1, GDPRController.consentUserStatus);
	}
}
