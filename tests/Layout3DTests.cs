// Job 17: the 3D table. No scene of the example calls it, so each test builds the table the way a 3D
// scene holds it (the 180 named cubes, the camera with its pivot and the joystick) and calls
// GameGUI's public 3D path on it, feeding its own puzzle text.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Layout3DTests : Fresh
{
	GameGUI gui;
	Transform pivot;

	void BuildTable()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		pivot = new GameObject("CameraPivot").transform;
		CameraRelativeControlExt control = new GameObject("CameraControl").AddComponent<CameraRelativeControlExt>();
		control.cameraPivot = pivot;
		JoystickCircle joystick = new GameObject("Joystick").AddComponent<JoystickCircle>();
		joystick.cameraControl = control;
		foreach (var kind in new[] { ("bamboo", 9), ("circle", 9), ("dragons", 3), ("character", 9) })
			for (int n = 1; n <= kind.Item2; n++)
				for (int c = 1; c <= 6; c++)
					new GameObject("cube_" + kind.Item1 + "_" + n + "_" + c).AddComponent<MeshRenderer>();
		// GameGUI's Awake is the 2D path; its holder stays off so only the 3D methods run.
		GameObject holder = new GameObject("GameGUI");
		holder.SetActive(false);
		gui = holder.AddComponent<GameGUI>();
		gui.joystickSingle = joystick;
		gui.addTilesToArrayAndScriptToTiles();
	}

	void Load(int level, string text)
	{
		GameGUI.globalLevel = level;
		Resources.Register("Puzzles/" + (level + 1), new TextAsset(text));
		gui.createPuzzleFromFile();
	}

	[Fact]
	public void PuzzleFileLaysOutCopiesAndSetsCameraAndStars()
	{
		BuildTable();
		Assert.All(GameGUI.arrayTiles[..180], t => Assert.NotNull(t.GetComponent<TilesScript>()));
		Load(2, "cameraFOV = 60\r\ncameraPivotRot = (30,45,0)\r\nadjustx = -2\r\nadjusty = 0.1\r\nadjustgx = 1\r\n" +
			"tile = 0|(10,0,0)|L\r\ntilex = 54|(10,2,4)|(90,180,0)\r\nstar1 = 9000\r\nstar2 = 1\r\nstar3 = 2\r\n");

		Assert.Equal(2, GameGUI.puzzletiles);
		GameObject first = GameGUI.arrayTilesInPuzzle[0], second = GameGUI.arrayTilesInPuzzle[1];
		Assert.Equal("cube_bamboo_1_1", first.name);
		Assert.Equal("cube_circle_1_1", second.name);
		Assert.True(first.activeSelf && second.activeSelf);
		Assert.False(GameGUI.arrayTiles[0].activeSelf);
		Assert.NotNull(first.GetComponent<TilesScript>());
		// (10 - 2 + 1) * 0.179; adjusty 0.1 is lowered by 0.1.
		Assert.True(first.transform.position == new Vector3(9 * 0.179f, 0f, 0f));
		Assert.True(first.transform.rotation == Quaternion.Euler(0f, 270f, 0f));
		Assert.True(second.transform.position == new Vector3(9 * 0.179f, 2 * 0.179f, 4 * 0.179f));
		Assert.True(second.transform.rotation == Quaternion.Euler(90f, 180f, 0f));

		Assert.Equal(60f, Camera.main.fieldOfView);
		Assert.Equal(60f, GameGUI.originalFOV);
		Assert.True(pivot.rotation == Quaternion.Euler(30f, 45f, 0f));
		Assert.Equal(new[] { 9000, 12500, 15000 }, new[] { GameGUI.star1Points, GameGUI.star2Points, GameGUI.star3Points });
	}

	[Fact]
	public void ChapterOneLevelNineteenGetsRainbowTiles()
	{
		GameGUI.globalChapter = 1;
		GameGUI.globalLevel = 19;
		BuildTable();
		Assert.All(GameGUI.arrayTiles[..180], t => Assert.Equal("Tile_Arcoiris", t.GetComponent<Renderer>().material.name));
		Load(19, "tile = 7|(0,0,0)|F\n");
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
		BuildTable();
		Load(0, "tile = 3|(0,0,0)|" + code);
		Assert.True(GameGUI.arrayTilesInPuzzle[0].transform.rotation == Quaternion.Euler(x, y, 0f));
	}

	[Fact]
	public void PositionsScaleByPoint179AfterAdjustButPivotDoesNot()
	{
		BuildTable();
		Load(0, "adjustz = 5\nadjustgy = 1\nadjustgz = -1\ntile = 3|(-10,3,2)|B\ncameraPivotRot = (10,20,30)\nno line\n=5\n");
		Assert.Equal(1, GameGUI.puzzletiles);
		Assert.True(GameGUI.arrayTilesInPuzzle[0].transform.position == new Vector3(-10 * 0.179f, 4 * 0.179f, 6 * 0.179f));
		Assert.True(pivot.rotation == Quaternion.Euler(10f, 21f, 34f));
		// With no cameraFOV line the field of view stays at its default.
		Assert.Equal(73f, GameGUI.originalFOV);
	}

	[Fact]
	public void RearrangeSwapsPositionsAmongTheCopies()
	{
		BuildTable();
		Load(0, "tile = 0|(0,0,0)|B\ntile = 1|(10,0,0)|B\ntile = 2|(20,0,0)|L\ntile = 3|(30,0,0)|R\n");
		List<float> before = new List<float>();
		for (int i = 0; i < 4; i++) before.Add(GameGUI.arrayTilesInPuzzle[i].transform.position.x);
		Random.InitState(4);
		gui.randomlyRearrangeAllPuzzleTiles();
		List<float> after = new List<float>();
		for (int i = 0; i < 4; i++) after.Add(GameGUI.arrayTilesInPuzzle[i].transform.position.x);
		Assert.NotEqual(before, after);
		after.Sort();
		Assert.Equal(before, after);
		// Rotations travel with the positions.
		foreach (GameObject t in GameGUI.arrayTilesInPuzzle[..4])
			if (t.transform.position.x == before[2]) Assert.True(t.transform.rotation == Quaternion.Euler(0f, 270f, 0f));
	}
}
