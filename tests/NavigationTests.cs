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
		Host.Run(0.6f);
		Host.Click(GameObject.Find("PlayGameButton"));
		Host.Step();
		Assert.Equal(game, Keys.Scene());
	}

	[Fact]
	public void ThePadsButtonPlaysOnConsole()
	{
		GamePlay.isConsole = true;
		Input.SetJoystickNames("", "Controller (XBOX 360 For Windows)");
		Host.LoadFirstScene("Tutorial");
		Host.Run(0.6f);
		Keys.Press(KeyCode.JoystickButton1);
		Host.Step();
		Assert.Equal("GameScene", Keys.Scene());
	}

	[Fact]
	public void EscapeInTheTutorialGoesBackToTheLevels()
	{
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		Keys.Press(KeyCode.Escape);
		Host.Step();
		Assert.Equal("LevelsScene", Keys.Scene());
	}

	[Fact]
	public void TheButtonsKeepTheirPlaceAtTheEdgesWhenTheWidthChanges()
	{
		Host.LoadFirstScene("Tutorial");
		Host.Step();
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
		Host.Run(2.8f);
		Host.Click(GameObject.Find("ReturnToWorldsButton"));
		Host.Step();
		Assert.Equal(menu, Keys.Scene());
	}

	[Fact]
	public void BackToMainMenuOpensTheMainMenu()
	{
		GameGUI.currentChoose = 2;
		Host.LoadFirstScene("WorldsScene");
		Host.Step();
		Host.Click(GameObject.Find("BackToMainMenu"));
		Host.Step();
		Assert.Equal("MainMenu", Keys.Scene());
		Assert.Equal(0, GameGUI.currentChoose);
	}
}
