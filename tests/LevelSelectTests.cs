/*
 * Checks how LevelsScene takes the chapter from MadLevel.arguments, which world group its grid
 * shows and what it saves. It also checks that a level icon and Next level open the right puzzle.
 * The tests set GameGUI and MadLevel statics before loading a scene. PlayerPrefs.Reload rereads
 * the test's prefs before the saved keys are asserted.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelSelectTests : Menus
{
	[Fact]
	public void TheLevelSelectTakesTheChapterShowsItsWorldAndSavesTheLastPlayed()
	{
		GameGUI.started = true;
		GameGUI.globalChapter = 1;
		// The argument "1" becomes the chapter. The grid then shows the group of the last played
		// world, World 2, whose title text is asserted below.
		MadLevel.arguments = "1";
		MadLevel.lastPlayedLevelName = "World 2";
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		Assert.Equal(1, GameGUI.globalChapter);
		Assert.Equal(MadLevel.activeConfiguration.FindGroupByName("World 2").id, Object.FindObjectOfType<MadLevelGridLayout>().configurationGroup);
		Assert.Equal("Lotus", GameObject.Find("WorldTitle").GetComponent<MadText>().text);
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("LastChapterPlayed", -1));
		Assert.Equal("World 2", PlayerPrefs.GetString("LastWorldPlayed"));

		// A level icon's arguments reach only the Tutorial that it opens.
		PlayIcon(3);
		CPauseMenu.Instance.LevelListButton_Press();
		StepUntil("LevelsScene");
		// One more step after LevelsScene opens lets the scene's start run before the chapter and
		// the saved key are read again.
		Host.Step();
		Assert.Equal(1, GameGUI.globalChapter);
		Assert.Equal(1, PlayerPrefs.GetInt("LastChapterPlayed", -1));
	}

	[Fact]
	public void BeforeTheGameStartedTheGridKeepsItsGroup()
	{
		MadLevel.activeConfiguration.FindGroupByName("World 1");
		// GameGUI.started is left false here, so setting chapter 1 does not move the grid off
		// group 0.
		GameGUI.globalChapter = 1;
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		Assert.Equal(0, Object.FindObjectOfType<MadLevelGridLayout>().configurationGroup);
	}

	[Fact]
	public void ALevelIconPlaysItsPuzzleAndNextLevelTheFollowingOne()
	{
		// Level 4 loads Puzzles/5 and the next level loads Puzzles/6, so the file number is the
		// level index plus one. The counts of two tiles and then four show which file each level
		// loaded.
		Resources.Register("Puzzles/5", new TextAsset("tile=0|0|0|0\ntile=2|0|0|0\n"));
		Resources.Register("Puzzles/6", new TextAsset("tile=0|0|0|1\ntile=2|0|0|1\ntile=4|0|0|2\ntile=6|0|0|2\n"));
		OpenLevel(4);
		Assert.Equal(2, GameGUI.puzzletiles);
		Assert.Equal(Music.gamemusic, MusicEffect.Instance._lastMusic);
		ClearBoard();
		Host.Run(2f);
		// The profile key "1-5" is world 1 with level index 4 plus one.
		Assert.Equal(GameGUI.totalPoints, MadLevelProfile.GetLevelInteger("1-5", "score"));
		CResultManager.Instance.ButtonNextLevel.onClick.Invoke();
		Host.Run(0.6f);
		Assert.Equal(5, GameGUI.globalLevel);
		Assert.Equal(4, GameGUI.puzzletiles);
		PlayerPrefs.Reload();
		// The saved 5 is the index of the level that Next level opened.
		Assert.Equal(5, PlayerPrefs.GetInt("LastLevelPlayedWorld1", -1));
	}

	[Fact]
	public void WithoutArgumentsChapterAndLevelStay()
	{
		GameGUI.globalChapter = 2;
		GameGUI.globalLevel = 5;
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		Assert.Equal(2, GameGUI.globalChapter);
		Assert.Equal(5, GameGUI.globalLevel);
		// No chapter is saved because none came through the arguments, yet the Tutorial still
		// leaves the game music as the last music.
		Assert.False(PlayerPrefs.HasKey("LastChapterPlayed"));
		Assert.Equal(Music.gamemusic, MusicEffect.Instance._lastMusic);
	}
}
