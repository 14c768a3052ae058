/*
 * Checks what survives a restart: starting a level stores its numbers for the next run, and
 * SaveGameManager values are kept only if Save ran after they were set.
 */
using SaveGame;
using UnityEngine;
using Xunit;

public class SaveTests : Fresh
{
	[Fact]
	public void LevelStartSavesTheLastChapterAndLevelForTheNextRun()
	{
		// Level 25 needs a puzzle file under the name 26, so puzzle 1's text is registered under
		// that name.
		Resources.Register("Puzzles/26", Resources.Load<TextAsset>("Puzzles/1"));
		OpenLevel(25);
		Restart();
		Assert.Equal(25, SaveGameManager.GetInt("globalLevelNumber0"));
		Assert.Equal(1, SaveGameManager.GetInt("levelNumber0"));
		Assert.Equal(0, SaveGameManager.GetInt("worldNumber", -1));
	}

	[Fact]
	public void ValuesSurviveARestartOnlyAfterSave()
	{
		// kept and name are saved; lost is set after the Save, so the restart drops it back to 0.
		SaveGameManager.SetInt("kept", 5);
		SaveGameManager.SetString("name", "x");
		SaveGameManager.Save();
		SaveGameManager.SetInt("lost", 7);
		Restart();
		Assert.Equal(5, SaveGameManager.GetInt("kept"));
		Assert.Equal("x", SaveGameManager.GetString("name"));
		Assert.Equal(0, SaveGameManager.GetInt("lost"));
	}
}
