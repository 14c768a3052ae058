using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Keys as a player presses them: down for one step, up for the next.
static class Keys
{
	public static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Step();
		Input.SetKey(key, false);
		Host.Step();
	}

	public static string Scene() { return SceneManager.GetActiveScene().name; }

	public static float ScreenX(string name) { return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position).x; }
}

// The level select's world title looks up the localized text: the tests give it a table of their own.
public abstract class Menus : Fresh
{
	protected Menus() { Localization.setFile("Default", "\"world1\"=\"Bamboo\"\n\"world2\"=\"Lotus\""); }
}

public class MenuTests : Menus
{
	[Fact]
	public void ReturnOnTheMainMenuStartsChapterZeroLevelZeroWithANewSeed()
	{
		Host.LoadFirstScene("startGame");
		Host.Run(0.1f);
		Assert.Equal("MainMenu", Keys.Scene());
		GameGUI.globalChapter = 3;
		GameGUI.globalLevel = 7;
		int seed = GameGUI.skillzRandomSeed;
		Keys.Press(KeyCode.Return);
		Host.Run(0.6f);
		Assert.Equal("LevelsScene", Keys.Scene());
		Assert.Equal(0, GameGUI.globalChapter);
		Assert.Equal(0, GameGUI.globalLevel);
		Assert.NotEqual(seed, GameGUI.skillzRandomSeed);
	}

	[Theory]
	[InlineData(2.5f, "MainMenu")]
	[InlineData(2.8f, "LevelsScene")]
	public void ThePlayButtonTakesClicksOnlyAfterTwoPointSevenSeconds(float wait, string scene)
	{
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Run(wait);
		Host.Click(GameObject.Find("PlayButton"));
		Host.Run(0.6f);
		Assert.Equal(scene, Keys.Scene());
	}

	[Theory]
	[InlineData(0, "LevelsScene")]
	[InlineData(1, "LevelsSceneBarnyard")]
	[InlineData(2, "LevelsSceneSweetCandy")]
	public void PlayOpensTheLevelSelectOfTheSavedTheme(int theme, string scene)
	{
		GameGUI.started = true;
		PlayerPrefs.SetInt("CurrentTheme", theme);
		Host.LoadFirstScene("MainMenu");
		Keys.Press(KeyCode.Return);
		Host.Run(0.6f);
		Assert.Equal(scene, Keys.Scene());
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Keys.Press(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void AThemeButtonSavesTheThemeRestartsTheMenuMusicAndOpensItsMenu()
	{
		GameGUI.started = true;
		Host.LoadFirstScene("Loading");
		Host.Step();
		Host.Step();
		Assert.Equal("WorldsScene", Keys.Scene());
		MusicEffect.Play(Music.gamemusic);
		Host.Run(2.8f);
		Host.Click(GameObject.Find("Theme1"));
		Assert.Equal(Music.menumusic, MusicEffect.Instance._lastMusic);
		Assert.True(MusicEffect.Instance._audio.isPlaying);
		Host.Run(0.6f);
		Assert.Equal("MainMenuBarnyard", Keys.Scene());
		Assert.Equal("background1", GameObject.Find("Background").GetComponent<Renderer>().material.mainTexture.name);
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentTheme", 0));
	}

	[Fact]
	public void TheExitButtonStaysOnTvBuildsPinnedToTheRightEdge()
	{
		GamePlay.otherversion = OtherVersion.TvVersion;
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		Assert.Equal(1280f - 1280f / 25f, Keys.ScreenX("ExitButton"), 2);
		Screen.width = 1000;
		Host.Step();
		Assert.Equal(960f, Keys.ScreenX("ExitButton"), 2);
		Host.Run(2.7f);
		Assert.True(GameObject.Find("ExitButton").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void TheExitButtonGoesAwayOffTvBuilds()
	{
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		Assert.Null(GameObject.Find("ExitButton"));
	}

	[Theory]
	[InlineData(AndroidVersion.GooglePlayVersion, "androidapps")]
	[InlineData(AndroidVersion.KindleFireVersion, "kindlefireapps")]
	[InlineData(AndroidVersion.NookVersion, "nookapps")]
	public void GotoWebOpensTheStorePageOfTheBuild(AndroidVersion store, string page)
	{
		GamePlay.androidversion = store;
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		Host.Click(GameObject.Find("GotoWeb"));
		Assert.EndsWith("/products/" + page, Application.lastOpenedURL);
	}
}
