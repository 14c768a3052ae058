using UnityEngine;
using Xunit;

public class TouchCameraTests : Fresh
{
	Transform pivot;
	Camera cam;
	JoystickCircle stick;

	// The 3D game's camera rig: a pivot holding the main camera, the touch stick with its area and
	// finger textures, the camera control it drives, and EasyTouch with the pinch zoom.
	void BuildRig()
	{
		pivot = new GameObject("CameraPivot").transform;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.parent = pivot;
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam = camera.AddComponent<Camera>();
		cam.fieldOfView = GameGUI.originalFOV;
		GameObject joystick = new GameObject("Joystick");
		stick = joystick.AddComponent<JoystickCircle>();
		foreach (string part in new[] { "ThumbArea", "ThumbFinger" })
		{
			GameObject t = new GameObject(part);
			t.transform.parent = joystick.transform;
			t.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
			t.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 64f, 64f);
		}
		CameraRelativeControlExt control = joystick.AddComponent<CameraRelativeControlExt>();
		control.joystickSingle = stick;
		control.cameraPivot = pivot;
		stick.cameraControl = control;
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		new GameObject("Pinch").AddComponent<Pinch>().cameraPivot = pivot;
		GameGUI.gamePlaying = true;
		Host.Step();
	}

	static Touch T(int id, float x, float y, TouchPhase phase)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
	}

	static void Tap(float x)
	{
		Input.SetTouches(T(0, x, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches();
		Host.Step();
	}

	[Fact]
	public void DragTurnsPivotArrowsTurnPinchZoomsDoubleTapRestores()
	{
		BuildRig();
		Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 740f, 360f, TouchPhase.Moved));
		Host.Run(0.5f);
		Assert.True(pivot.forward.x > 0.5f);
		Assert.Equal(0f, pivot.forward.y, 3);

		Input.SetTouches();
		Host.Run(0.4f);
		Assert.Equal(-1, stick.lastFingerId);
		Assert.Equal(0f, stick.outputForce);
		// The stick resets again on every frame without input, so the finger closes in on the centre.
		Assert.InRange(stick.GetComponentsInChildren<GUITexture>()[1].pixelInset.x, 0f, 2f);
		float yaw = pivot.eulerAngles.y;
		Input.SetKey(KeyCode.LeftArrow, true);
		Host.Step();
		Input.SetKey(KeyCode.LeftArrow, false);
		Assert.Equal(yaw - 180f * 0.02f * 2.2f, pivot.eulerAngles.y, 2);

		Input.SetTouches(T(0, 600f, 360f, TouchPhase.Began), T(1, 680f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 500f, 360f, TouchPhase.Moved), T(1, 780f, 360f, TouchPhase.Moved));
		Host.Step();
		Assert.Equal(GameGUI.originalFOV - 1.5f, cam.fieldOfView, 3);
		Input.SetTouches();
		Host.Run(1f);

		Tap(640f);
		Tap(640f);
		Assert.Equal(GameGUI.originalFOV, cam.fieldOfView);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, pivot.rotation), 2);
	}

	// A press on the area turns the pivot only after it is held: a touch after movementTheshold,
	// the mouse after the first 0.25 s it ignores and movementTheshold more.
	[Theory]
	[InlineData(false, 0.18f)]
	[InlineData(true, 0.4f)]
	public void PressTurnsOnlyAfterTheHoldTime(bool mouse, float held)
	{
		BuildRig();
		Input.mousePosition = new Vector3(640f, 360f, 0f);
		Input.SetMouseButton(0, mouse);
		if (!mouse)
		{
			Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
			Host.Step();
			Input.SetTouches(T(0, 640f, 360f, TouchPhase.Stationary));
		}
		Host.Run(held);
		Assert.True(pivot.rotation == Quaternion.identity);
		Host.Run(0.1f);
		Assert.False(pivot.rotation == Quaternion.identity);
	}

	[Fact]
	public void DragTurnsNothingWhilePaused()
	{
		BuildRig();
		GameGUI.gamePaused = true;
		Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 740f, 360f, TouchPhase.Moved));
		Host.Run(0.5f);
		Assert.True(pivot.rotation == Quaternion.identity);
	}

	// Opening fingers zoom in, closing zoom out, 1.5 a step, until past originalFOV - 35 or + 50.
	[Theory]
	[InlineData(5f, 37f)]
	[InlineData(-5f, 124f)]
	public void PinchStopsAtItsBounds(float step, float last)
	{
		BuildRig();
		Input.SetTouches(T(0, 400f, 360f, TouchPhase.Began), T(1, 880f, 360f, TouchPhase.Began));
		Host.Step();
		for (int i = 1; i <= 40; i++)
		{
			Input.SetTouches(T(0, 400f - i * step, 360f, TouchPhase.Moved), T(1, 880f + i * step, 360f, TouchPhase.Moved));
			Host.Step();
		}
		Assert.Equal(last, cam.fieldOfView, 3);
	}

	[Fact]
	public void MouseLookAutoRotateAndBillboardTurnTheirObjects()
	{
		BuildRig();
		MouseLook drift = new GameObject("Drift").AddComponent<MouseLook>();
		MouseLook look = new GameObject("Look").AddComponent<MouseLook>();
		look.axes = MouseLook.RotationAxes.MouseX;
		look.maximumX = 90f;
		Transform spin = new GameObject("Spin").AddComponent<AutoRotate>().transform;
		Transform board = new GameObject("Board").AddComponent<CameraFacingBillboard>().transform;
		board.position = new Vector3(3f, 0f, 5f);
		Input.SetAxis("Mouse X", 2f);
		Host.Run(1f);
		Assert.True(Quaternion.AngleAxis(50 * 0.08f, Vector3.up) * Quaternion.AngleAxis(50 * -0.06f, Vector3.left) == drift.transform.localRotation);
		Assert.Equal(90f, look.transform.eulerAngles.y, 2);
		Assert.Equal(50f, spin.eulerAngles.y, 1);
		Assert.Equal(0f, Vector3.Angle(board.forward, cam.transform.position - board.position), 1);
	}
}
