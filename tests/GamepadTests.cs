using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamepadTests : Fresh
{
	static void Pad(bool console, params string[] pads)
	{
		GamePlay.isConsole = console;
		Input.SetJoystickNames(pads);
	}

	// The game's scene, GameScene on level 1 or GameScene3D on the 3D puzzle.
	static void Open(string scene)
	{
		GameGUI.started = true;
		if (scene == "GameScene3D") GameGUI.globalLevel = Scenes.Level3D;
		Host.LoadFirstScene(scene);
		Host.Step();
	}

	static void Hold(string axis, float value, float seconds)
	{
		Input.SetAxis(axis, value);
		Input.SetAxis(axis.Replace("_Joystick", ""), value);
		Host.Run(seconds);
		Input.SetAxis(axis, 0f);
	}

	// In the game the pad's arrows bring the cursor onto a tile and Submit clicks it; Start pauses.
	[Fact]
	public void SubmitClicksTheTileUnderTheCursorAndStartPauses()
	{
		GamePlay.isConsole = true;
		Input.SetJoystickNames("Controller (XBOX 360 For Windows)");
		OpenLevel(0);
		GameObject[] pair = OpenPair();
		foreach (GameObject tile in pair)
		{
			MoveOnto(tile);
			System.Threading.Thread.Sleep(110);
			Input.SetButton("Submit", true);
			Host.Step();
			Assert.Same(CJoystickCursor.Instance.spritePressed, CJoystickCursor.Instance.GetComponent<SpriteRenderer>().sprite);
			Input.SetButton("Submit", false);
			Host.Step();
		}
		Assert.False(pair[0].activeSelf || pair[1].activeSelf);
		Assert.True(GameGUI.totalPoints > 0);

		foreach (bool paused in new[] { true, false })
		{
			Input.SetKey(KeyCode.JoystickButton7, true);
			Host.Step();
			Input.SetKey(KeyCode.JoystickButton7, false);
			Steps(2);
			Assert.Equal(paused, GameGUI.gamePaused);
			Assert.Equal(paused, CPauseMenu.Instance.lblScore.gameObject.activeSelf);
			Assert.Equal(!paused, CJoystickCursor.Instance.isVisible);
		}
	}

	static void MoveOnto(GameObject tile)
	{
		Transform cursor = CJoystickCursor.Instance.transform;
		for (int i = 0; i < 500; i++)
		{
			Vector3 d = tile.transform.position - cursor.position;
			Input.SetKey(KeyCode.RightArrow, d.x > 0.08f);
			Input.SetKey(KeyCode.LeftArrow, d.x < -0.08f);
			Input.SetKey(KeyCode.UpArrow, d.y > 0.08f);
			Input.SetKey(KeyCode.DownArrow, d.y < -0.08f);
			if (!Input.anyKey) return;
			Host.Step();
		}
	}

	// In the 3D game the pad's sticks move the canvas cursor and turn the pivot, its trigger zooms,
	// and Submit clicks the tile under the cursor.
	[Fact]
	public void In3DThePadMovesTheCursorTurnsZoomsAndSubmitsTheTileUnderIt()
	{
		Pad(true, "Controller (XBOX 360 For Windows)");
		// Chapters above 5 match the 3D tiles by their faces.
		GameGUI.globalChapter = 6;
		Open("GameScene3D");
		CJoystickCursor3D cursor3D = CJoystickCursor3D.Instance;
		Transform pivot = GameObject.Find("CameraPivot").transform;
		Quaternion start = pivot.rotation;
		foreach (string axis in new[] { "Horizontal_Joystick", "Horizontal", "R_Joystick_H", "RT_Xbox" }) Input.SetAxis(axis, 1f);
		Host.Step();
		foreach (string axis in new[] { "Horizontal_Joystick", "Horizontal", "R_Joystick_H", "RT_Xbox" }) Input.SetAxis(axis, 0f);
		Assert.Equal(90f * 0.02f, cursor3D.transform.position.x, 4);
		Assert.Equal(0f, Quaternion.Angle(start * Quaternion.Euler(0f, 180f * 0.02f * 2.2f, 0f), pivot.rotation), 2);
		Assert.Equal(60f - 1.5f, Camera.main.fieldOfView, 3);

		GameObject top = GameGUI.arrayTilesInPuzzle[0];
		foreach (GameObject tile in GameGUI.arrayTilesInPuzzle[..GameGUI.puzzletiles])
			if (tile.transform.position.y > top.transform.position.y) top = tile;
		Vector3 onTop = Camera.main.WorldToScreenPoint(top.transform.position);
		cursor3D.transform.position = new Vector3(onTop.x, onTop.y, 0f);
		System.Threading.Thread.Sleep(110);
		Input.SetButton("Submit", true);
		Host.Step();
		Assert.Same(top, GameGUI.selectedtile);
		Assert.Same(cursor3D.texturePressed, cursor3D.GetComponent<RawImage>().texture);
		Input.SetButton("Submit", false);
		Host.Step();
		Assert.Same(cursor3D.textureNormal, cursor3D.GetComponent<RawImage>().texture);
	}

	// Each cursor stops once past its edge: the 2D one at the game camera's view, the 3D one at its
	// canvas (1280 by 720).
	[Fact]
	public void CursorsStayWithinTheScreen()
	{
		Pad(true, "Wireless Controller");
		Open("GameScene");
		Transform cursor = CJoystickCursor.Instance.transform;
		Vector3 edge = GameObject.Find("GameCamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
		Hold("Horizontal_Joystick", 1f, 15f);
		Hold("Vertical_Joystick", 1f, 10f);
		Assert.InRange(cursor.position.x, edge.x, edge.x + 0.16f);
		Assert.InRange(cursor.position.y, edge.y, edge.y + 0.16f);
		Hold("Horizontal_Joystick", -1f, 15f);
		Assert.InRange(cursor.position.x, -edge.x - 0.16f, -edge.x);

		Open("GameScene3D");
		Transform cursor3D = CJoystickCursor3D.Instance.transform;
		Hold("Horizontal_Joystick", 1f, 15f);
		Hold("Vertical_Joystick", 1f, 10f);
		Assert.InRange(cursor3D.position.x, 1280f, 1280f + 1.8f);
		Assert.InRange(cursor3D.position.y, 720f, 720f + 1.8f);
		Hold("Horizontal_Joystick", -1f, 15f);
		Hold("Vertical_Joystick", -1f, 10f);
		Assert.InRange(cursor3D.position.x, -1.8f, 0f);
		Assert.InRange(cursor3D.position.y, -1.8f, 0f);
	}

	// Names with the Xbox text after their first letter, and unknown ones, take the Xbox mapping;
	// the PlayStation pads go by their exact names.
	[Theory]
	[InlineData("Controller (XBOX ONE For Windows)", true)]
	[InlineData("Wireless Controller", false)]
	[InlineData("Generic USB Gamepad", true)]
	[InlineData("", false)]
	public void PadKindComesFromItsName(string pad, bool xbox)
	{
		Pad(true, pad);
		Open("GameScene");
		JSupport support = Object.FindObjectOfType<JSupport>();
		Assert.Equal(xbox, support.esXboxController.gameObject.activeSelf);
		Assert.Equal(!xbox, support.esPsController.gameObject.activeSelf);
		Assert.False(support.PauseButton.gameObject.activeSelf);
	}

	[Fact]
	public void OffConsoleTheCursorsGoAway()
	{
		Pad(false, "Wireless Controller");
		Open("GameScene");
		Assert.False(CJoystickCursor.Instance.gameObject.activeSelf);
		Open("GameScene3D");
		Assert.False(CJoystickCursor3D.Instance.gameObject.activeSelf);
		JSupport support = Object.FindObjectOfType<JSupport>();
		Assert.True(support.esXboxController.gameObject.activeSelf);
		Assert.True(support.PauseButton.gameObject.activeSelf);
	}

	// DJScript, in no scene of the game, shows the pad's horizontal axis.
	[Fact]
	public void DJScriptShowsTheHorizontalAxis()
	{
		Text text = new GameObject("AxisText").AddComponent<Text>();
		text.gameObject.AddComponent<DJScript>();
		Input.SetAxis("Horizontal", 1f);
		Host.Step();
		Assert.Equal("1", text.text);
	}
}
