/*
 * Checks pausing in the first level: Escape, the pause button and the app going to the background,
 * along with the music and sound toggles kept across a restart. The tests also check that Replay
 * and the level list open the saved theme's scenes. AssertPaused checks together that the pause
 * flag, the pause menu, both cameras and every tile's renderer agree, so any one left out of step
 * fails the check.
 */
using SaveGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : Fresh
{
	/// <summary>
	/// Escape stays down for one frame, then two frames without it let the pause or resume finish
	/// before the checks.
	/// </summary>
	static void PressEscape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Steps(1);
		Input.SetKey(KeyCode.Escape, false);
		Steps(2);
	}

	static void AssertPaused(bool paused)
	{
		PauseResetScript scene = Object.FindObjectOfType<PauseResetScript>();
		Assert.Equal(paused, GameGUI.gamePaused);
		Assert.Equal(paused, CPauseMenu.Instance.isShow);
		Assert.Equal(!paused, scene.gameCamera.activeSelf);
		Assert.Equal(!paused, scene.effectsCamera.activeSelf);
		// While paused, each tile is hidden; once play resumes, each is drawn again.
		foreach (GameObject tile in Tiles()) Assert.Equal(!paused, tile.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		OpenLevel(0);
		PressEscape();
		AssertPaused(true);
		Assert.True(CPauseMenu.Instance.PanelButtons.activeSelf);
		// The timer text and the counter are read before 3 s of pause and must be unchanged after
		// it.
		string clock = GameGUI.gameGui.timerText.text;
		int streak = GameGUI.counter;
		Host.Run(3f);
		Assert.Equal(clock, GameGUI.gameGui.timerText.text);
		Assert.Equal(streak, GameGUI.counter);

		PressEscape();
		AssertPaused(false);
		Host.Run(3f);
		// Once resumed, the same 3 s changes the timer text.
		Assert.NotEqual(clock, GameGUI.gameGui.timerText.text);

		// The pause button pauses just as Escape does, after one frame.
		CPauseMenu.Instance.PauseButton.onClick.Invoke();
		Steps(1);
		AssertPaused(true);
	}

	[Fact]
	public void GoingToTheBackgroundPausesMidGame()
	{
		OpenLevel(0);
		// The notification that the app is back, as a level starts, leaves it playing.
		Host.ApplicationPause(false);
		Steps(1);
		AssertPaused(false);
		Host.ApplicationPause(true);
		Steps(1);
		AssertPaused(true);
		// Coming back from the background leaves the game paused; only a player's input resumes
		// it.
		Host.ApplicationPause(false);
		Steps(1);
		AssertPaused(true);
	}

	[Fact]
	public void MutedMusicIsSavedAndObeyedOnTheNextStart()
	{
		OpenLevel(0);
		Assert.True(MusicEffect.Instance._audio.isPlaying);
		CPauseMenu.Instance.MusicButton.onClick.Invoke();
		Assert.False(MusicEffect.Instance._audio.isPlaying);
		Assert.Equal("music_off", CPauseMenu.Instance.MusicButton.image.sprite.name);
		CPauseMenu.Instance.AudioButton.onClick.Invoke();
		Assert.Equal("sfx_off", CPauseMenu.Instance.AudioButton.image.sprite.name);

		// After a restart the mute states come from what was saved, so both music and sound start
		// muted.
		Restart();
		OpenLevel(0);
		Assert.True(MusicEffect.isMute);
		SoundEffect.Play(Sound.click);
		Assert.True(SoundEffect.isMute);
		Assert.False(SoundEffect.Instance._audio.isPlaying);
		Assert.StartsWith("gamemusic", MusicEffect.Instance._audio.clip.name);
		Assert.False(MusicEffect.Instance._audio.isPlaying);
		Assert.Equal("music_off", CPauseMenu.Instance.MusicButton.image.sprite.name);

		CPauseMenu.Instance.MusicButton.onClick.Invoke();
		Assert.True(MusicEffect.Instance._audio.isPlaying);
		Assert.Equal(0, SaveGameManager.GetInt("MusicOn", 1));
	}

	[Theory]
	[InlineData(0, "LevelsScene", "GameScene")]
	[InlineData(1, "LevelsSceneBarnyard", "GameSceneBarnyard")]
	[InlineData(2, "LevelsSceneSweetCandy", "GameSceneSweetCandy")]
	public void LevelsAndReplayOpenTheThemesScenes(int theme, string levels, string game)
	{
		OpenLevel(0);
		// The theme is set after the level is open, so Replay and the level list read it at the
		// press.
		PlayerPrefs.SetInt("CurrentTheme", theme);
		CPauseMenu.Instance.ReplayButton_Press();
		Host.Run(0.6f);
		Assert.Equal(game, SceneManager.GetActiveScene().name);
		OpenLevel(0);
		int seed = GameGUI.skillzRandomSeed;
		CPauseMenu.Instance.LevelListButton_Press();
		Host.Run(0.6f);
		Assert.Equal(levels, SceneManager.GetActiveScene().name);
		// Going to the level list draws a new seed.
		Assert.NotEqual(seed, GameGUI.skillzRandomSeed);
	}
}
