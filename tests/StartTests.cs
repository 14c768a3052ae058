/*
 * Opens MainMenu cold, before GameGUI.started is set, and checks the start-up path frame by frame.
 * The menu sends the game to startGame, which sets started and returns to MainMenu with menu music
 * playing. The menu then stays put for a second and has its AdsManager object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Fresh
{
	[Fact]
	public void MainMenuSendsToStartGameWhichStartsAndOpensMainMenuWithItsMusic()
	{
		Host.LoadFirstScene("MainMenu");
		Assert.False(GameGUI.started);
		// Two frames to leave MainMenu for startGame, a third to set started, a fourth to come
		// back.
		Host.Step();
		Host.Step();
		Assert.Equal("startGame", SceneManager.GetActiveScene().name);
		Host.Step();
		Assert.True(GameGUI.started);
		Host.Step();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(Music.menumusic, MusicEffect.Instance._lastMusic);
		Assert.True(MusicEffect.Instance._audio.isPlaying);
		Host.Run(1f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("AdsManager"));
	}
}
