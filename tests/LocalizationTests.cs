using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : Fresh
{
	SetExitText exit;
	SetUITextLocalizedText title;
	SetTutorialText tutorial;
	changeMaterialLanguage sign;

	public LocalizationTests()
	{
		// A scene of the tests' own holding each text setter and what it is handed.
		Host.RegisterScene("Texts", () => {
			exit = new GameObject("Exit").AddComponent<SetExitText>();
			exit.textMesh = exit.gameObject.AddComponent<TextMesh>();
			exit.token = "ratings";
			title = new GameObject("Title").AddComponent<SetUITextLocalizedText>();
			title.uiText = title.gameObject.AddComponent<Text>();
			title.localizationKey = "world2";
			title.uppercase = true;
			tutorial = new GameObject("Tutorial").AddComponent<SetTutorialText>();
			tutorial.tmPro = tutorial.gameObject.AddComponent<TextMeshPro>();
			tutorial.desktopTextToken = "tutorial_page1";
			sign = new GameObject("Sign").AddComponent<changeMaterialLanguage>();
			sign.gameObject.AddComponent<MeshRenderer>();
			sign.matChinese = new Material((Shader)null);
		});
	}

	[Fact]
	public void TheMainMenuShowsThePrivacyTextInChineseFromTheEnglishFile()
	{
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		Host.LoadFirstScene("startGame");
		Host.Run(0.1f);
		Assert.Equal("Privacy Policy", GameObject.Find("PrivacyPolicyScript").GetComponent<PrivacyPolicyScript>().privacyText.GetComponent<Text>().text);
		Assert.Null(GameObject.Find("PrivacyPolicy"));
		Assert.Equal("en", Localization.getLanguageCode());
	}

	[Theory]
	[InlineData(SystemLanguage.English, false)]
	[InlineData(SystemLanguage.ChineseSimplified, true)]
	public void TheTextSettersShowTheTextOrTheKeyWhenMissing(SystemLanguage language, bool chinese)
	{
		Application.systemLanguage = language;
		Host.LoadFirstScene("Texts");
		Host.Step();
		Assert.Equal("Enjoying the game? Please take a moment to rate it.\nThank you for your support!", exit.textMesh.text);
		Assert.Equal("WORLD 2", title.uiText.text);
		Assert.Equal("tutorial_page1", tutorial.tmPro.text);
		Assert.Equal(chinese, sign.GetComponent<Renderer>().material == sign.matChinese);
		Assert.Equal(chinese ? -3f : 0f, sign.transform.position.y);
	}

	[Fact]
	public void CommentsInTheFilesAreLeftOut()
	{
		Localization.setFile("Default", "/* \"a\"=\"1\"\n\"b\"=\"2\" */\n// \"c\"=\"3\"\n\"d\"=\"4\" // after\n\"e\"=\"5\"");
		Assert.Equal(new[] { "a", "b", "c", "4", "5" }, System.Array.ConvertAll(new[] { "a", "b", "c", "d", "e" }, Localization.getLocalizedString));
	}
}
