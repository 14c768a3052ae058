using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GamepadTests : Fresh
{
	Transform pivot;
	Camera cam;
	CJoystickCursor cursor;
	CJoystickCursor3D cursor3D;
	GameObject xboxEvents, psEvents, pauseButton;
	Text axisText;
	readonly Sprite normal = new Sprite(), pressed = new Sprite();
	readonly Texture normalTexture = new Texture(), pressedTexture = new Texture();

	// The console objects of the game and menu scenes: the 2D cursor with its orthographic game
	// camera, the 3D canvas cursor with the camera pivot and pinch zoom, the pad support with its
	// event systems.
	void Build(bool console, params string[] pads)
	{
		GamePlay.isConsole = console;
		Input.SetJoystickNames(pads);
		GameObject gameCamera = new GameObject("GameCamera");
		gameCamera.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera2D = gameCamera.AddComponent<Camera>();
		camera2D.orthographic = true;
		cursor = NewCursor("Cursor").AddComponent<CJoystickCursor>();
		cursor.gameCamera = camera2D;
		cursor.spriteNormal = normal;
		cursor.spritePressed = pressed;

		pivot = new GameObject("CameraPivot").transform;
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.transform.parent = pivot;
		cam = main.AddComponent<Camera>();
		cam.fieldOfView = GameGUI.originalFOV;
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		new GameObject("Pinch").AddComponent<Pinch>();
		GameObject canvas = new GameObject("CanvasJoystick");
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(1280f, 720f);
		GameObject c3 = new GameObject("Cursor3D");
		c3.AddComponent<RectTransform>();
		c3.AddComponent<RawImage>();
		cursor3D = c3.AddComponent<CJoystickCursor3D>();
		cursor3D.CanvasJoystick = canvas.AddComponent<Canvas>();
		cursor3D.cameraPivot = pivot;
		cursor3D.textureNormal = normalTexture;
		cursor3D.texturePressed = pressedTexture;

		JSupport support = new GameObject("JSupport").AddComponent<JSupport>();
		support.esXboxController = (xboxEvents = new GameObject("EventSystemXbox")).AddComponent<EventSystem>();
		support.esPsController = (psEvents = new GameObject("EventSystemPS")).AddComponent<EventSystem>();
		xboxEvents.SetActive(false);
		psEvents.SetActive(false);
		pauseButton = new GameObject("PauseButton");
		support.PauseButton = pauseButton.AddComponent<Button>();

		axisText = new GameObject("AxisText").AddComponent<Text>();
		axisText.gameObject.AddComponent<DJScript>();
		Host.Step();
	}

	GameObject NewCursor(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = normal;
		return go;
	}

	void Hold(string axis, float value, float seconds)
	{
		Input.SetAxis(axis, value);
		Input.SetAxis(axis.Replace("_Joystick", ""), value);
		Host.Run(seconds);
		Input.SetAxis(axis, 0f);
	}

	[Fact]
	public void PadMovesCursorsTurnsPivotZoomsAndPresses()
	{
		Build(true, "Controller (XBOX 360 For Windows)");
		Input.SetAxis("Horizontal_Joystick", 1f);
		Input.SetAxis("Horizontal", 1f);
		Input.SetAxis("R_Joystick_H", 1f);
		Input.SetAxis("RT_Xbox", 1f);
		Input.SetButton("Submit", true);
		Host.Step();
		Assert.Equal(8f * 0.02f, cursor.transform.position.x, 4);
		Assert.Equal(90f * 0.02f, cursor3D.transform.position.x, 4);
		Assert.Equal(180f * 0.02f * 2.2f, pivot.eulerAngles.y, 3);
		Assert.Equal(GameGUI.originalFOV - 1.5f, cam.fieldOfView, 3);
		Assert.Same(pressed, cursor.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(pressedTexture, cursor3D.GetComponent<RawImage>().texture);
		Assert.Equal("1", axisText.text);
		Input.SetButton("Submit", false);
		Host.Step();
		Assert.Same(normal, cursor.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(normalTexture, cursor3D.GetComponent<RawImage>().texture);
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

	[Fact]
	public void CursorsStayWithinTheScreen()
	{
		Build(true, "Wireless Controller");
		foreach (KeyCode key in new[] { KeyCode.H, KeyCode.T, KeyCode.RightArrow, KeyCode.UpArrow }) Input.SetKey(key, true);
		Hold("Horizontal_Joystick", 1f, 15f);
		Hold("Vertical_Joystick", 1f, 10f);
		// Each stops once past its edge: the game camera's view (5 high, 16:9), the canvas (1280
		// by 720).
		Assert.InRange(cursor.transform.position.x, 8.89f, 8.89f + 0.16f);
		Assert.InRange(cursor.transform.position.y, 5f, 5f + 0.16f);
		Assert.InRange(cursor3D.transform.position.x, 1280f, 1280f + 1.8f);
		Assert.InRange(cursor3D.transform.position.y, 720f, 720f + 1.8f);
		foreach (KeyCode key in new[] { KeyCode.H, KeyCode.T, KeyCode.RightArrow, KeyCode.UpArrow }) Input.SetKey(key, false);
		Hold("Horizontal_Joystick", -1f, 15f);
		Hold("Vertical_Joystick", -1f, 10f);
		Assert.InRange(cursor.transform.position.x, -8.89f - 0.16f, -8.89f);
		Assert.InRange(cursor3D.transform.position.x, -1.8f, 0f);
		Assert.InRange(cursor3D.transform.position.y, -1.8f, 0f);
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
		Build(true, pad);
		Assert.Equal(xbox, xboxEvents.activeSelf);
		Assert.Equal(!xbox, psEvents.activeSelf);
		Assert.False(pauseButton.activeSelf);
	}

	[Fact]
	public void OffConsoleCursorsAndConsoleButtonsGoAway()
	{
		Build(false, "Wireless Controller");
		Assert.False(cursor.gameObject.activeSelf);
		Assert.False(cursor3D.gameObject.activeSelf);
		Assert.True(xboxEvents.activeSelf);
		Assert.True(pauseButton.activeSelf);
	}
}
