// The 3D table of GameScene3D, laid out by GameGUI's 3D path from a puzzle file.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class Layout3DTests : Fresh
{
	// GameScene3D opened on a puzzle of the test's own.
	static void Load(int level, string text)
	{
		GameGUI.started = true;
		GameGUI.globalLevel = level;
		Resources.Register("Puzzles/" + (level + 1), new TextAsset(text));
		Host.LoadFirstScene("GameScene3D");
		Host.Step();
	}

	[Fact]
	public void TheIconOfThe3DLevelLaysOutItsPuzzleAndSetsCameraAndStick()
	{
		OpenLevel(Scenes.Level3D);
		Assert.Equal("GameScene3D", Keys.Scene());
		Assert.Equal(10, GameGUI.puzzletiles);
		// The file's places, shifted by adjustx -1, adjusty 0.1 - 0.1 and adjustz -1, scaled by 0.179;
		// the shuffle swaps tiles among them, each with its rotation.
		List<string> places = new List<string>();
		foreach (string line in Resources.Load<TextAsset>("Puzzles/81").text.Split('\n'))
			if (line.StartsWith("tile"))
			{
				string[] xyz = line.Split('|')[1].Trim('(', ')').Split(',');
				places.Add(new Vector3((float.Parse(xyz[0]) - 1f) * 0.179f, float.Parse(xyz[1]) * 0.179f, (float.Parse(xyz[2]) - 1f) * 0.179f).ToString());
			}
		List<string> laid = new List<string>();
		foreach (GameObject tile in GameGUI.arrayTilesInPuzzle[..10])
		{
			Assert.True(tile.activeSelf);
			Assert.DoesNotContain("(", tile.name);
			Assert.NotNull(tile.GetComponent<TilesScript>());
			laid.Add(tile.transform.position.ToString());
			Assert.True(tile.transform.rotation == Quaternion.Euler(270f, 0f, 0f));
		}
		places.Sort();
		laid.Sort();
		Assert.Equal(places, laid);
		Assert.False(GameGUI.arrayTiles[0].activeSelf);

		JoystickCircle stick = Object.FindObjectOfType<JoystickCircle>();
		Assert.Equal(60f, Camera.main.fieldOfView);
		Assert.Equal(60f, stick.cameraFOV);
		Assert.True(GameObject.Find("CameraPivot").transform.rotation == Quaternion.Euler(30f, 0f, 0f));
		Assert.True(stick.cameraPivotRot == new Vector3(30f, 0f, 0f));
		Assert.Equal(new[] { 1000, 12500, 15000 }, new[] { GameGUI.star1Points, GameGUI.star2Points, GameGUI.star3Points });
	}

	// Two tiles of one face, each the first that the pointer meets there, clicked; where one tile of a
	// pair hides the other, the player first turns the table with the arrow keys.
	static void MatchSeenPair()
	{
		for (int turns = 0; turns < 50; turns++)
		{
			List<GameObject> seen = Tiles().FindAll(t =>
				Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(t.transform.position)), out RaycastHit hit) && hit.collider.gameObject == t);
			GameObject first = seen.Find(a => seen.Exists(b => b != a && b.name == a.name));
			if (first != null)
			{
				Click(first);
				Click(seen.Find(b => b != first && b.name == first.name));
				return;
			}
			Input.SetKey(KeyCode.LeftArrow, true);
			Steps(5);
			Input.SetKey(KeyCode.LeftArrow, false);
		}
	}

	[Fact]
	public void The3DLevelPlaysOnWhilePairsAreLeftAndEndsInAWinWithItsResults()
	{
		StringWriter log = new StringWriter();
		TextWriter output = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			OpenLevel(Scenes.Level3D);
			// Replay opens the 3D level again in its own scene.
			CPauseMenu.Instance.ReplayButton_Press();
			Host.Run(1f);
			Assert.Equal("GameScene3D", Keys.Scene());
			MatchSeenPair();
			Assert.Equal(8, Tiles().Count);
			Host.Run(2.5f);
			Assert.True(GameGUI.gamePlaying);
			Assert.False(GameGUI.gameEnded_noMoreMatches);

			for (int pairs = 0; pairs < 4; pairs++) MatchSeenPair();
			Assert.True(GameGUI.gameEnded_levelCompleted);
			Assert.Equal(1000, GameGUI.completedBonus);
			Assert.True(GameGUI.timeBonus > 0);
			Host.Run(2f);
			Assert.True(CResultManager.Instance.PanelResult.activeSelf);
			Assert.NotNull(Camera.main);
			// The 3D level is the last one: no Next level, and the results' Replay too opens it in 3D.
			Assert.False(CResultManager.Instance.ButtonNextLevel.gameObject.activeSelf);
			CResultManager.Instance.ButtonReload.onClick.Invoke();
			Host.Run(1f);
			Assert.Equal("GameScene3D", Keys.Scene());
			Assert.Equal(10, Tiles().Count);
		}
		finally { System.Console.SetOut(output); }
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void ChapterOneLevelNineteenGetsRainbowTiles()
	{
		GameGUI.globalChapter = 1;
		Load(19, "tile = 7|(0,0,0)|F\n");
		Assert.All(GameGUI.arrayTiles[..180], t => Assert.Equal("Tile_Arcoiris", t.GetComponent<Renderer>().material.name));
		Assert.Equal("Tile_Arcoiris", GameGUI.arrayTilesInPuzzle[0].GetComponent<Renderer>().material.name);
	}

	[Theory]
	[InlineData("L", 0f, 270f)]
	[InlineData("D", 90f, 270f)]
	[InlineData("-45x", -45f, 180f)]
	[InlineData("165x", 165f, 180f)]
	[InlineData("-120y", -120f, 90f)]
	[InlineData("?", 0f, 0f)]
	public void RotationCodesArePresetEulers(string code, float x, float y)
	{
		Load(0, "tile = 3|(0,0,0)|" + code);
		Assert.True(GameGUI.arrayTilesInPuzzle[0].transform.rotation == Quaternion.Euler(x, y, 0f));
	}

	[Fact]
	public void PositionsScaleByPoint179AfterAdjustButPivotDoesNot()
	{
		Load(0, "adjustz = 5\nadjustgy = 1\nadjustgz = -1\ntile = 3|(-10,3,2)|B\ncameraPivotRot = (10,20,30)\nno line\n=5\n");
		Assert.Equal(1, GameGUI.puzzletiles);
		Assert.True(GameGUI.arrayTilesInPuzzle[0].transform.position == new Vector3(-10 * 0.179f, 4 * 0.179f, 6 * 0.179f));
		Assert.True(GameObject.Find("CameraPivot").transform.rotation == Quaternion.Euler(10f, 21f, 34f));
		// With no cameraFOV line the field of view stays at its default.
		Assert.Equal(73f, GameGUI.originalFOV);
	}

	// The shuffle draws among all the tiles, the last one included.
	[Fact]
	public void TheShuffleMovesTheLastTileToo()
	{
		Random.InitState(1);
		Load(0, "tile = 0|(0,0,0)|B\ntile = 1|(10,0,0)|L\n");
		Assert.True(GameGUI.arrayTilesInPuzzle[1].transform.position == Vector3.zero);
		Assert.True(GameGUI.arrayTilesInPuzzle[1].transform.rotation == Quaternion.identity);
	}
}
