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
	}

	[Fact]
	public void BeforeTheGameStartedTheGridKeepsItsGroup()
	{
		MadLevel.activeConfiguration.FindGroupByName("World 1");
		GameGUI.globalChapter = 1;
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		Assert.Equal(0, Object.FindObjectOfType<MadLevelGridLayout>().configurationGroup);
	}

	[Fact]
	public void TheGameSceneTakesTheLevelSavesItAndStartsTheLevelMusic()
	{
		GameGUI.globalChapter = 1;
		MadLevel.arguments = "7";
		Host.LoadFirstScene("GameScene");
		Host.Step();
		Assert.Equal(7, GameGUI.globalLevel);
		PlayerPrefs.Reload();
		Assert.Equal(7, PlayerPrefs.GetInt("LastLevelPlayedWorld2", -1));
		Assert.Equal(Music.gamemusic, MusicEffect.Instance._lastMusic);
	}

	[Fact]
	public void WithoutArgumentsChapterAndLevelStay()
	{
		GameGUI.globalChapter = 2;
		GameGUI.globalLevel = 5;
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		Host.LoadFirstScene("GameScene");
		Host.Step();
		Assert.Equal(2, GameGUI.globalChapter);
		Assert.Equal(5, GameGUI.globalLevel);
		Assert.False(PlayerPrefs.HasKey("LastChapterPlayed"));
		Assert.Equal(Music.gamemusic, MusicEffect.Instance._lastMusic);
	}
}
