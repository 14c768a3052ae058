/*
 * Plays 2D levels through the menus and checks the board, the scoring, the win and loss endings
 * and the results panel. OpenPair finds two open tiles with the same name. Click waits out the
 * game's 100 ms click guard, so each match is made with two Clicks. Host.Step and Host.Run advance
 * game time. Some tests raise Time.deltaTime to 0.5 so that long waits take fewer steps. Results
 * and saved scores are read after a two-second run.
 */
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelTests : Fresh
{
	[Fact]
	public void LevelLoadsScoresMatchesAndWinsWhenCleared()
	{
		OpenLevel(0);
		Assert.Equal(10, GameGUI.puzzletiles);
		Assert.Equal(1000, GameGUI.star1Points);
		// The clock shows 2:59 as soon as the level opens, and one second of Host.Run brings it to
		// 2:58.
		Assert.Equal("2:59", GameGUI.gameGui.timerText.text);
		Host.Run(1f);
		Assert.Equal("2:58", GameGUI.gameGui.timerText.text);
		Assert.Equal(75, GameGUI.counter);

		GameObject[] pair = OpenPair();
		Click(pair[0]);
		Click(pair[1]);
		Assert.False(pair[0].activeSelf);
		Assert.False(pair[1].activeSelf);
		// Starting from an empty score, one match adds between 170 and 200 points.
		Assert.InRange(GameGUI.totalPoints, 170, 200);
		Assert.NotNull(Effect(pair[0]));

		int before = GameGUI.totalPoints;
		ClearBoard();
		Assert.True(GameGUI.gameEnded_levelCompleted);
		Assert.Equal(1000, GameGUI.completedBonus);
		Assert.InRange(GameGUI.timeBonus, 17000, 17900);
		Assert.Equal(GameGUI.totalPoints + GameGUI.completedBonus + GameGUI.timeBonus, GameGUI.finalScore);
		// The level has 10 tiles, so four pairs were left after the first match, and each of them
		// adds at least 100.
		Assert.True(GameGUI.totalPoints >= before + 4 * 100);
	}

	// The first of a match's two effects.
	static GameObject Effect(GameObject tile)
	{
		// The effect clone is chosen by the kind in the tile's name. Any name without bamboo,
		// circle or character is looked up as a dragon.
		return GameObject.Find(tile.name.Contains("bamboo") ? "BambooEffect(Clone)" : tile.name.Contains("circle") ? "CircleEffect(Clone)"
			: tile.name.Contains("character") ? "CharacterEffect(Clone)" : "DragonEffect(Clone)");
	}

	[Theory]
	[InlineData(0f, 3)]
	[InlineData(70f, 2)]
	[InlineData(170f, 1)]
	public void WinShowsResultsWithStarsByThresholdAndSavesTheBest(float wait, int stars)
	{
		OpenLevel(0);
		// Half-second frames pass the wait in few steps. The wait then sets the stars: 0 s gives
		// 3, 70 s gives 2 and 170 s gives 1.
		Time.deltaTime = 0.5f;
		Host.Run(wait);
		Time.deltaTime = 0.02f;
		ClearBoard();
		Host.Run(2f);
		CResultManager result = CResultManager.Instance;
		Assert.True(result.PanelResult.activeSelf);
		// Once the results show, the game camera is no longer found.
		Assert.False(GameObject.Find("GameCamera") != null);
		Assert.Equal(GameGUI.finalScore.ToString(), result.textFinalScore.text);
		Assert.Equal(GameGUI.timeBonus.ToString(), result.textTimeBonus.text);
		Assert.Equal(stars, GameGUI.starsWon);
		Assert.Equal(stars == 3, result.ImageStar3.gameObject.activeSelf);
		Assert.True(result.ImageStar1.gameObject.activeSelf);
		Assert.Equal(GameGUI.finalScore, MadLevelProfile.GetLevelInteger("1-1", "score"));
		Assert.True(result.ButtonNextLevel.gameObject.activeSelf);

		// Next level loads index 1, which has 12 tiles, and records 1 as the last level played in
		// world 1.
		result.ButtonNextLevel.onClick.Invoke();
		Host.Run(0.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevelPlayedWorld1"));
		Assert.Equal(12, GameGUI.puzzletiles);
	}

	[Theory]
	[InlineData(1, "GameSceneBarnyard")]
	[InlineData(2, "GameSceneSweetCandy")]
	public void ReplayAndNextLevelOpenAPlayableBoardOfTheSavedTheme(int theme, string scene)
	{
		// Theme 1 plays in GameSceneBarnyard and theme 2 in GameSceneSweetCandy. Replay and Next
		// level must both stay in that scene.
		PlayerPrefs.SetInt("CurrentTheme", theme);
		OpenLevel(0);
		CPauseMenu.Instance.ReplayButton_Press();
		// StepUntil matches only a prefix, so the step after it and the exact-name check confirm
		// that the themed scene itself opened.
		StepUntil(scene);
		Steps(1);
		Assert.Equal(scene, Keys.Scene());
		ClearBoard();
		Assert.True(GameGUI.gameEnded_levelCompleted);
		Host.Run(2f);
		CResultManager.Instance.ButtonNextLevel.onClick.Invoke();
		Host.Run(1f);
		Assert.Equal(scene, Keys.Scene());
		Assert.Equal(12, Tiles().Count);
		Assert.NotNull(OpenPair());
	}

	// Chapters above 5 find and hide their effects as the board is built.
	[Fact]
	public void AChapterSevenLevelBuildsItsBoardAndPlays()
	{
		// The level select of world 7, then its first level's icon.
		GameGUI.started = true;
		// The argument "6" gives chapter 6, as globalChapter shows after the icon is pressed.
		MadLevel.arguments = "6";
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		PlayIcon(0);
		Assert.Equal(6, GameGUI.globalChapter);
		Assert.Equal(10, Tiles().Count);
		// The second hide effects are present while the board is built, but they stay inactive.
		Assert.False(GameGUI.characterhideeffect2.activeSelf || GameGUI.bamboohideeffect2.activeSelf);
		GameObject[] pair = OpenPair();
		Click(pair[0]);
		Click(pair[1]);
		Assert.False(pair[0].activeSelf || pair[1].activeSelf);
		// The selected tile's effect sits at that tile, as the other's does at its own.
		Assert.Equal(pair[0].transform.position, Effect(pair[0]).transform.position);

		// A selected tile, then one of another kind: the first loses its selection colour.
		GameObject first = Tiles()[0];
		// Tiles of another kind are told apart by TilesScript.mytag, not by their names.
		GameObject other = Tiles().Find(t => t.GetComponent<TilesScript>().mytag != first.GetComponent<TilesScript>().mytag);
		Click(first);
		// Cyan marks the selection. One step after a tile of another kind is clicked, the first
		// tile's colour is back to the originalColor kept on its TilesScript.
		Assert.Equal(Color.cyan, first.GetComponent<Renderer>().material.color);
		Click(other);
		Steps(1);
		Assert.Equal(first.GetComponent<TilesScript>().originalColor, first.GetComponent<Renderer>().material.color);
	}

	// The counter's sprite font: each glyph's margins come from its cell, and text is laid out line by line.
	[Fact]
	public void SpriteTextMeasuresItsGlyphsAndLaysOutItsLines()
	{
		// Cells of 10 x 4: "0" is two strokes with a gap between (columns 2 and 6), "1" a bar across the cell.
		Texture2D font = new Texture2D(20, 4);
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 20; x++)
				if (x == 2 || x == 6 || x >= 10) font.SetPixel(x, y, Color.white);
		GameObject holder = new GameObject("SpriteText");
		// The holder stays inactive while the sprite, letters and columns are set. It is activated
		// only afterwards, so the component starts with all of them in place.
		holder.SetActive(false);
		SpriteText text = holder.AddComponent<SpriteText>();
		text.sprite = font;
		text.usableLetters = "01";
		text.spriteCols = 2;
		holder.SetActive(true);

		// "0" keeps 1 px of its left margin and ends after its second stroke; "1" has no margins.
		text.text = "01";
		GUITexture[] slots = holder.GetComponentsInChildren<GUITexture>();
		Assert.Equal(-1f, slots[0].pixelInset.x);
		Assert.Equal(6f, slots[1].pixelInset.x);
		// A trailing line break leaves the second slot without a texture, so a slot left over from
		// the longer text is cleared.
		text.text = "0\n";
		Assert.Null(slots[1].texture);

		// Centred lines that end in a space, an empty line and a leading line break; the last glyph
		// takes the first slot.
		text.textAlign = SpriteText.TextAlign.center;
		text.text = "\n01 \n\n1";
		slots = holder.GetComponentsInChildren<GUITexture>();
		// The text "\n01 \n\n1" has seven characters, counting its three line breaks and the
		// space, and it gives seven slots.
		Assert.Equal(7, slots.Length);
		Assert.NotNull(slots[0].texture);
		Assert.Null(slots[1].texture);
	}

	[Fact]
	public void ClosedTileSleepsAndMismatchKeepsTheSecondSelected()
	{
		OpenLevel(0);
		// The covered tile shows below and right of the one on top of it.
		GameObject closed = Tiles().Find(t => !GameGUI.gameGui.isTileOpen2d(t));
		Vector3 corner = Camera.main.WorldToScreenPoint(closed.transform.position + new Vector3(0.14f, -0.19f, 0f));
		// A mouse press on one step and a release on the next make one click. Clicking a closed
		// tile counts a sleep and leaves no tile selected.
		Input.mousePosition = new Vector3(corner.x, corner.y, 0f);
		System.Threading.Thread.Sleep(110);
		Input.SetMouseButton(0, true);
		Steps(1);
		Input.SetMouseButton(0, false);
		Steps(1);
		Assert.Equal(1, GameGUI.sleepingCounter);
		Assert.NotNull(GameObject.Find("SleepEffect(Clone)"));
		Assert.Null(GameGUI.selectedtile);

		List<GameObject> open = Tiles().FindAll(GameGUI.gameGui.isTileOpen2d);
		// These are two open tiles with different names. The mismatch leaves both on the board,
		// scores nothing and keeps the second tile selected.
		GameObject first = open[0], other = open.Find(t => t.name != first.name);
		Click(first);
		Click(other);
		Assert.Same(other, GameGUI.selectedtile);
		Assert.True(first.activeSelf && other.activeSelf);
		Assert.Equal(0, GameGUI.totalPoints);
	}

	[Fact]
	public void NoOpenPairLeftLosesTwoSecondsLater()
	{
		// Six tiles: after the open pair goes, each of the last two open tiles covers the other's twin.
		Resources.Register("Puzzles/1", new TextAsset("tile=0|0|0|0\ntile=2|0|0|0\ntile=4|0|0|1\ntile=6|0|0|1\ntile=8|0|0|2\ntile=10|0|0|2\n"));
		OpenLevel(0);
		// Each row gives row, column and depth for tiles 0 to 5. The rows override the shuffle, so
		// the test fixes which tiles cover which.
		int[,] layout = { { 0, 0, 0 }, { 4, 0, 0 }, { 2, 0, 1 }, { 6, 0, 0 }, { 2, 0, 0 }, { 6, 0, 1 } };
		for (int i = 0; i < 6; i++)
		{
			TilesScript ts = GameGUI.arrayTilesInPuzzle[i].GetComponent<TilesScript>();
			ts.row = layout[i, 0];
			ts.column = layout[i, 1];
			ts.depth = layout[i, 2];
		}
		Click(GameGUI.arrayTilesInPuzzle[0]);
		Click(GameGUI.arrayTilesInPuzzle[1]);
		Assert.False(GameGUI.gameEnded_noMoreMatches);
		// The loss comes 2 seconds after the last match. At 1.9 s the game has not ended, and by
		// 2.1 s it has.
		Host.Run(1.9f);
		Assert.False(GameGUI.gameEnded_noMoreMatches);
		Host.Run(0.2f);
		Assert.True(GameGUI.gameEnded_noMoreMatches);
		// A loss adds no bonus, so finalScore equals totalPoints.
		Assert.Equal(GameGUI.totalPoints, GameGUI.finalScore);
	}

	[Fact]
	public void TimerRunningOutLoses()
	{
		OpenLevel(0);
		Time.deltaTime = 0.5f;
		// After 179 s the game is still running. Two more seconds run the clock out, so it shows
		// 0:00 and the time bonus is 0.
		Host.Run(179f);
		Assert.False(GameGUI.gameFinished);
		Host.Run(2f);
		Assert.True(GameGUI.gameEnded_timeRanOut);
		Assert.True(GameGUI.gameFinished);
		Assert.Equal("0:00", GameGUI.gameGui.timerText.text);
		Assert.Equal(0, GameGUI.timeBonus);
	}

	[Fact]
	public void SameSeedSameShuffleWithAnOpenPairAndNoTileOnItsTwin()
	{
		OpenLevel(1);
		int seed = GameGUI.skillzRandomSeed;
		string first = Layout();
		Assert.NotNull(OpenPair());
		foreach (GameObject tile in Tiles())
			Assert.False(GameGUI.gameGui.isTileAboveItself2d(tile));

		CPauseMenu.Instance.ReplayButton_Press();
		// The seed is restored after Replay but before any step, so the replayed board is built
		// from the same seed as the first one.
		GameGUI.skillzRandomSeed = seed;
		Steps(3);
		Assert.Equal(first, Layout());
	}

	static string Layout()
	{
		List<string> cells = new List<string>();
		foreach (GameObject tile in Tiles())
		{
			TilesScript ts = tile.GetComponent<TilesScript>();
			cells.Add(tile.name + "@" + ts.row + "," + ts.column + "," + ts.depth);
		}
		return string.Join(" ", cells);
	}

	[Fact]
	public void WorseScoreSavesNothing()
	{
		// A stored score of 99999 is above anything this level gives, so even a three-star win
		// leaves it unchanged.
		MadLevelProfile.SetLevelInteger("1-1", "score", 99999);
		MadLevelProfile.Save();
		OpenLevel(0);
		ClearBoard();
		Host.Run(2f);
		Assert.Equal(3, GameGUI.starsWon);
		Assert.Equal(99999, MadLevelProfile.GetLevelInteger("1-1", "score"));
	}

	[Fact]
	public void NextLevelHiddenAfterTheLastLevel()
	{
		// Level 79 is the last level. It reuses the first level's puzzle, registered as Puzzles/80
		// by the rule of index plus one.
		Resources.Register("Puzzles/80", Resources.Load<TextAsset>("Puzzles/1"));
		OpenLevel(79);
		ClearBoard();
		Host.Run(2f);
		Assert.True(CResultManager.Instance.ButtonReload.gameObject.activeSelf);
		Assert.False(CResultManager.Instance.ButtonNextLevel.gameObject.activeSelf);
	}
}
