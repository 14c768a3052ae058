// The host's part of building the game's scenes: what Unity would load from the scene files, made
// in code with only the objects that the scenes' scripts look up or are handed.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("startGame", StartGame);
		Host.RegisterScene("MainMenu", MainMenuScene);
	}

	static void StartGame()
	{
		new GameObject("InitGame").AddComponent<InitGame>();
		new GameObject("SaveGameAI").AddComponent<SaveGameAI>();
		GameObject ads = new GameObject("AdsManager");
		ads.AddComponent<AdsManager>();
		GameObject rating = new GameObject("AskForRating");
		rating.transform.parent = ads.transform;
		rating.AddComponent<AskForRating>();
	}

	static void MainMenuScene()
	{
		new GameObject("MainMenu").AddComponent<MainMenu>();
		PrivacyAndConsent();
	}

	// The main menu's privacy notice and its privacy and consent buttons.
	static void PrivacyAndConsent()
	{
		GameObject notice = new GameObject("PrivacyPolicy");
		notice.AddComponent<Text>();
		new GameObject("PrivacyPolicyScript").AddComponent<PrivacyPolicyScript>().privacyText = notice;
		GDPRController gdpr = new GameObject("GDPRController").AddComponent<GDPRController>();
		gdpr.btnPrivacy = new GameObject("ButtonPrivacy").AddComponent<Button>();
		gdpr.btnPrivacy.onClick.AddListener(gdpr.ClickPrivacyLink);
		gdpr.btnConsent = new GameObject("ButtonConsent").AddComponent<Button>();
		gdpr.btnConsent.onClick.AddListener(gdpr.ClickShowConsent);
	}
}
