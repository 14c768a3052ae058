/*
 * Checks the main menu, the theme menus and their console parts by driving the host's simulated
 * frames, keys, pads and clicks, then reading scene names, GameGUI statics and saved prefs. Keys
 * supplies the press helper and the screen-position reading the other test files share. Menus
 * gives each derived test a small localization table of its own. Most tests set GameGUI.started
 * and the GamePlay build flags before loading a scene, since the scene's scripts read them as it
 * opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Keys as a player presses them: down for one step, up for the next.
static class Keys
{
	/// <summary>
	/// The key is down for exactly one frame and up on the next, so scripts that act on the press
	/// and scripts that act on the release each see their own frame.
	/// </summary>
	public static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Step();
		Input.SetKey(key, false);
		Host.Step();
	}

	public static string Scene() { return SceneManager.GetActiveScene().name; }

	/// <summary>
	/// Projects the object's world position through the main camera, so the result is in screen
	/// pixels, e.g. 896 for an object one eighth of a 1024-pixel width from the right edge.
	/// </summary>
	public static float ScreenX(string name) { return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position).x; }
}

// The level select's world title looks up the localized text: the tests give it a table of their own.
public abstract class Menus : Fresh
{
	/// <summary>
	/// xUnit builds a new instance for every test, and the base constructor runs before this body,
	/// so every test starts with this table already set after Fresh's own setup.
	/// </summary>
	protected Menus() { Localization.setFile("Default", "\"world1\"=\"Bamboo\"\n\"world2\"=\"Lotus\""); }
}

public class MenuTests : Menus
{
	[Fact]
	public void ReturnOnTheMainMenuStartsChapterZeroLevelZeroWithANewSeed()
	{
		Host.LoadFirstScene("startGame");
		// A tenth of a second after startGame is enough for the main menu to be the active scene.
		Host.Run(0.1f);
		Assert.Equal("MainMenu", Keys.Scene());
		GameGUI.globalChapter = 3;
		GameGUI.globalLevel = 7;
		// The seed is read before Return so the test can show that the press draws a new one.
		int seed = GameGUI.skillzRandomSeed;
		Keys.Press(KeyCode.Return);
		// 0.6 s covers the scene transition in this and the other navigation tests.
		Host.Run(0.6f);
		Assert.Equal("LevelsScene", Keys.Scene());
		Assert.Equal(0, GameGUI.globalChapter);
		Assert.Equal(0, GameGUI.globalLevel);
		Assert.NotEqual(seed, GameGUI.skillzRandomSeed);
	}

	/// <summary>
	/// Rows: a click at 2.5 s is ignored and the menu stays; a click at 2.8 s, past the 2.7 s gate,
	/// opens the level select.
	/// </summary>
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
		// The saved theme picks which level select Play opens: 0, 1 or 2.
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
		// Loading hands over to WorldsScene within two frames.
		Host.LoadFirstScene("Loading");
		Host.Step();
		Host.Step();
		Assert.Equal("WorldsScene", Keys.Scene());
		// Game music plays first, so the check after the click shows a real switch to menu music.
		MusicEffect.Play(Music.gamemusic);
		Host.Run(2.8f);
		Host.Click(GameObject.Find("Theme1"));
		Assert.Equal(Music.menumusic, MusicEffect.Instance._lastMusic);
		Assert.True(MusicEffect.Instance._audio.isPlaying);
		Host.Run(0.6f);
		Assert.Equal("MainMenuBarnyard", Keys.Scene());
		Assert.Equal("background1", GameObject.Find("Background").GetComponent<Renderer>().material.mainTexture.name);
		// Reload comes before the read, so the value checked is the one that survives a reload.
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
		// On a TV build the exit button sits one twenty-fifth of the width from the right edge:
		// 1280 - 51.2 = 1228.8, and after the resize 1000 - 40 = 960.
		Assert.Equal(1280f - 1280f / 25f, Keys.ScreenX("ExitButton"), 2);
		Screen.width = 1000;
		Host.Step();
		Assert.Equal(960f, Keys.ScreenX("ExitButton"), 2);
		// After the 2.7 s wait the button is drawn as well as placed.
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
		// Each store build links to its own products page.
		GamePlay.androidversion = store;
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		Host.Click(GameObject.Find("GotoWeb"));
		Assert.EndsWith("/products/" + page, Application.lastOpenedURL);
	}

	// The menus' console parts: the main menu's pad cursor, moving within the screen and pressed by
	// Submit, and its pad-button hint; the reset dialog's buttons that the pad's keys press.
	[Theory]
	[InlineData(true, "Controller (XBOX ONE For Windows)", true)]
	[InlineData(true, "", false)]
	[InlineData(false, "Wireless Controller", false)]
	public void TheMenusConsolePartsTakeThePadOnlyOnConsole(bool console, string pad, bool detected)
	{
		// Rows: a console with a named pad detects it; a console with an empty pad name does not;
		// a non-console does not, and hides the cursor. ConsoleButton is gone in every row.
		GamePlay.isConsole = console;
		Input.SetJoystickNames(pad);
		Host.LoadFirstScene("startGame");
		StepUntil("MainMenu");
		Host.Step();
		Assert.Null(GameObject.Find("ConsoleButton"));
		Assert.Equal(detected, ConsoleButtonInit.IsControllerDetected);
		Transform cursor = CMenuCursor.Instance.transform;
		Assert.Equal(console, cursor.gameObject.activeSelf);
		// The cursor starts just short of 640,355 to 640,360; holding H and T for a second moves
		// it only on console, and off console it stays at 635,355.
		cursor.position = new Vector3(635f, 355f, 0f);
		Input.SetKey(KeyCode.H, true);
		Input.SetKey(KeyCode.T, true);
		Host.Run(1f);
		Input.SetKey(KeyCode.H, false);
		Input.SetKey(KeyCode.T, false);
		// It stops once past the screen's edge, at the depth where a unit is a pixel.
		Assert.InRange(cursor.position.x, console ? 640f : 635f, console ? 640.18f : 635f);
		Assert.InRange(cursor.position.y, console ? 360f : 355f, console ? 360.18f : 355f);
		// Submit is held for a single frame; only on console does the cursor take its pressed
		// sprite.
		Input.SetButton("Submit", true);
		Host.Step();
		Input.SetButton("Submit", false);
		Assert.Equal(console, cursor.GetComponent<SpriteRenderer>().sprite == CMenuCursor.Instance.spritePressed);

		Keys.Press(KeyCode.Return);
		StepUntil("LevelsScene");
		Host.Click(GameObject.Find("ResetButton"));
		// JoystickButton0 presses Yes in the reset dialog on console, giving the BtnYesPressed
		// sprite; off console the sprite stays null.
		Keys.Press(KeyCode.JoystickButton0);
		Sprite yes = GameObject.Find("BtnYes").GetComponent<SpriteRenderer>().sprite;
		Assert.Equal(console ? "BtnYesPressed" : null, yes == null ? null : yes.name);
	}
}
