using AUP;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : Fresh
{
	static string Caption(string button) { return GameObject.Find(button).transform.GetChild(0).GetComponent<Text>().text; }

	static string Page(string page) { return GameObject.Find(page).GetComponent<TextMeshPro>().text; }

	// The texts as the game opens its scenes, on an Android phone in the EU (where the privacy and consent
	// buttons show): the main menu's logo and captions, the reset dialog and the tutorial pages.
	[Theory]
	[InlineData(SystemLanguage.English, false)]
	[InlineData(SystemLanguage.ChineseSimplified, true)]
	public void TheScenesShowTheirTextsFromTheFile(SystemLanguage language, bool chinese)
	{
		Application.systemLanguage = language;
		Application.platform = RuntimePlatform.Android;
		GDPRAdmobPlugin.GetInstance().SetToEU(true);
		Host.LoadFirstScene("startGame");
		StepUntil("MainMenu");
		Host.Run(0.1f);
		changeMaterialLanguage logo = Object.FindObjectOfType<changeMaterialLanguage>();
		Assert.Equal(chinese, logo.GetComponent<Renderer>().material == logo.matChinese);
		Assert.Equal(chinese ? -1f : 2f, logo.transform.position.y);
		Assert.Equal("PRIVACY POLICY", Caption("ButtonPrivacy"));
		Assert.Equal("CONSENT", Caption("ButtonConsent"));
		// The privacy link: the scene's text, or in Chinese the localized one (from the English file),
		// and its click opens the page.
		GameObject link = GameObject.Find("PrivacyPolicyScript");
		GameObject privacyText = link.GetComponent<PrivacyPolicyScript>().privacyText;
		Assert.True(privacyText.activeInHierarchy);
		Assert.Equal("Privacy Policy", privacyText.GetComponent<Text>().text);
		Assert.Equal("en", Localization.getLanguageCode());
		Assert.Null(GameObject.Find("PrivacyPolicy"));
		Application.lastOpenedURL = null;
		link.GetComponent<Button>().onClick.Invoke();
		Assert.EndsWith("/privacy.html", Application.lastOpenedURL);

		Keys.Press(KeyCode.Return);
		StepUntil("LevelsScene");
		Host.Step();
		Assert.Equal("Reset the scores of every level?", GameObject.Find("TextExit").GetComponent<TextMesh>().text);
		Scenes.LevelIcon(0);
		Host.Step();
		Assert.Equal("Click two free tiles of the same kind to take them off the board.", Page("Page1"));
		Host.Click(GameObject.Find("NextButtonPage"));
		Host.Step();
		Assert.Equal("A tile is free when no tile lies on it and its left or right side is open.", Page("Page2"));
	}

	[Fact]
	public void CommentsInTheFilesAreLeftOutAndAMissingFileShowsTheKey()
	{
		Localization.setFile("Default", "/* \"a\"=\"1\"\n\"b\"=\"2\" */\n// \"c\"=\"3\"\n\"d\"=\"4\" // after\n\"e\"=\"5\"\n\"f\"=\"http://a.b\" // web");
		Assert.Equal(new[] { "a", "b", "c", "4", "5", "http://a.b" }, System.Array.ConvertAll(new[] { "a", "b", "c", "d", "e", "f" }, Localization.getLocalizedString));
		Assert.Equal("key", Localization.getLocalizedString("Missing", "key"));
	}
}
