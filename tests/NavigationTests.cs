/*
 * Checks the moves between scenes: the tutorials' play buttons, the pad's button on console,
 * Escape and the back buttons, plus the tutorial buttons that stay pinned to the screen's edges.
 * Each test loads one scene, acts on it, then steps until the expected scene opens and compares
 * the active scene's name. It inherits Menus, so the level select's world title has its localized
 * table.
 */
using UnityEngine;
using Xunit;

public class NavigationTests : Menus
{
	[Theory]
	[InlineData("Tutorial", "GameScene")]
	[InlineData("Tutorial3D", "GameScene3D")]
	public void TheTutorialsPlayButtonOpensItsGameScene(string tutorial, string game)
	{
		Host.LoadFirstScene(tutorial);
		// 0.6 s passes before the click so the tutorial is ready for input.
		Host.Run(0.6f);
		Host.Click(GameObject.Find("PlayGameButton"));
		StepUntil(game);
		Assert.Equal(game, Keys.Scene());
	}

	[Fact]
	public void ThePadsButtonPlaysOnConsole()
	{
		GamePlay.isConsole = true;
		// The pad's name is in the second slot, with the first slot empty.
		Input.SetJoystickNames("", "Controller (XBOX 360 For Windows)");
		Host.LoadFirstScene("Tutorial");
		Host.Run(0.6f);
		Keys.Press(KeyCode.JoystickButton1);
		StepUntil("GameScene");
		Assert.Equal("GameScene", Keys.Scene());
	}

	[Fact]
	public void EscapeInTheTutorialGoesBackToTheLevels()
	{
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		Keys.Press(KeyCode.Escape);
		StepUntil("LevelsScene");
		Assert.Equal("LevelsScene", Keys.Scene());
	}

	[Fact]
	public void TheButtonsKeepTheirPlaceAtTheEdgesWhenTheWidthChanges()
	{
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		// The back button sits at 5% of the width, 1280 × 0.05 = 64, and Play at width - 5% - 30 =
		// 1186; at width 1000 these give 50 and 1000 - 50 - 30 = 920.
		Assert.Equal(64f, Keys.ScreenX("ReturnToLevelsButton"), 2);
		Assert.Equal(1280f - 64f - 30f, Keys.ScreenX("PlayGameButton"), 2);
		Screen.width = 1000;
		Host.Step();
		Assert.Equal(50f, Keys.ScreenX("ReturnToLevelsButton"), 2);
		Assert.Equal(920f, Keys.ScreenX("PlayGameButton"), 2);
	}

	[Theory]
	[InlineData(0, "MainMenu")]
	[InlineData(1, "MainMenuBarnyard")]
	[InlineData(2, "MainMenuSweetCandy")]
	public void BackFromTheLevelSelectOpensTheThemesMenu(int theme, string menu)
	{
		PlayerPrefs.SetInt("CurrentTheme", theme);
		Host.LoadFirstScene("LevelsScene");
		// 2.8 s passes on the level select before its back button takes the click.
		Host.Run(2.8f);
		Host.Click(GameObject.Find("ReturnToWorldsButton"));
		StepUntil(menu);
		Assert.Equal(menu, Keys.Scene());
	}

	// The key's release comes within the transition, so the main menu's PlayButton, which quits on
	// Escape's release, does not see it.
	[Fact]
	public void EscapeOnTheLevelSelectOpensTheMainMenuAndTheGameGoesOn()
	{
		GameGUI.started = true;
		Host.LoadFirstScene("LevelsScene");
		Host.Run(2.8f);
		Keys.Press(KeyCode.Escape);
		StepUntil("MainMenu");
		// Half a second on the main menu, so a late quit would have shown.
		Host.Run(0.5f);
		Assert.Equal("MainMenu", Keys.Scene());
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void BackToMainMenuOpensTheMainMenu()
	{
		// A nonzero choice first, so the reset to 0 by the back button can be seen.
		GameGUI.currentChoose = 2;
		Host.LoadFirstScene("WorldsScene");
		Host.Step();
		Host.Click(GameObject.Find("BackToMainMenu"));
		StepUntil("MainMenu");
		Assert.Equal("MainMenu", Keys.Scene());
		Assert.Equal(0, GameGUI.currentChoose);
	}
}
