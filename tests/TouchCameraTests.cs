using UnityEngine;
using Xunit;

public class TouchCameraTests : Fresh
{
	Transform pivot;
	Camera cam;
	JoystickCircle stick;
	Quaternion start;

	// The 3D game on its shipped puzzle: the camera on its pivot at the file's angles, the touch stick
	// with the camera control that it drives, and EasyTouch with the pinch zoom.
	void Open3D()
	{
		GameGUI.started = true;
		GameGUI.globalLevel = Scenes.Level3D;
		Host.LoadFirstScene("GameScene3D");
		Host.Step();
		pivot = GameObject.Find("CameraPivot").transform;
		cam = Camera.main;
		stick = Object.FindObjectOfType<JoystickCircle>();
		start = pivot.rotation;
	}

	// The pivot's turn since the given rotation, in its own axes.
	Quaternion TurnSince(Quaternion before) { return Quaternion.Inverse(before) * pivot.rotation; }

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
		Open3D();
		Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 740f, 360f, TouchPhase.Moved));
		Host.Run(0.5f);
		Assert.True((TurnSince(start) * Vector3.forward).x > 0.5f);
		Assert.Equal(0f, (TurnSince(start) * Vector3.forward).y, 3);

		Input.SetTouches();
		Host.Run(0.4f);
		Assert.Equal(-1, stick.lastFingerId);
		Assert.Equal(0f, stick.outputForce);
		// The stick resets again on every frame without input, so the finger closes in on the centre.
		Assert.InRange(stick.GetComponentsInChildren<GUITexture>()[1].pixelInset.x, 0f, 2f);
		Quaternion before = pivot.rotation;
		Input.SetKey(KeyCode.LeftArrow, true);
		Host.Step();
		Input.SetKey(KeyCode.LeftArrow, false);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0f, -180f * 0.02f * 2.2f, 0f), TurnSince(before)), 2);

		Input.SetTouches(T(0, 600f, 360f, TouchPhase.Began), T(1, 680f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 500f, 360f, TouchPhase.Moved), T(1, 780f, 360f, TouchPhase.Moved));
		Host.Step();
		Assert.Equal(GameGUI.originalFOV - 1.5f, cam.fieldOfView, 3);
		Input.SetTouches();
		Host.Run(1f);

		Tap(640f);
		Tap(640f);
		Assert.Equal(60f, cam.fieldOfView);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(30f, 0f, 0f), pivot.rotation), 2);
	}

	// A press on the area turns the pivot only after it is held: a touch after movementTheshold,
	// the mouse after the first 0.25 s it ignores and movementTheshold more.
	[Theory]
	[InlineData(false, 0.18f)]
	[InlineData(true, 0.4f)]
	public void PressTurnsOnlyAfterTheHoldTime(bool mouse, float held)
	{
		Open3D();
		Input.mousePosition = new Vector3(640f, 360f, 0f);
		Input.SetMouseButton(0, mouse);
		if (!mouse)
		{
			Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
			Host.Step();
			Input.SetTouches(T(0, 640f, 360f, TouchPhase.Stationary));
		}
		Host.Run(held);
		Assert.True(pivot.rotation == start);
		Host.Run(0.1f);
		Assert.False(pivot.rotation == start);
	}

	[Fact]
	public void DragTurnsNothingWhilePaused()
	{
		Open3D();
		GameGUI.gamePaused = true;
		Input.SetTouches(T(0, 640f, 360f, TouchPhase.Began));
		Host.Step();
		Input.SetTouches(T(0, 740f, 360f, TouchPhase.Moved));
		Host.Run(0.5f);
		Assert.True(pivot.rotation == start);
	}

	// Opening fingers zoom in, closing zoom out, 1.5 a step, until past the file's 60 - 35 or + 50.
	[Theory]
	[InlineData(5f, 24f)]
	[InlineData(-5f, 111f)]
	public void PinchStopsAtItsBounds(float step, float last)
	{
		Open3D();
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
		Open3D();
		MouseLook sky = GameObject.Find("Sky").GetComponent<MouseLook>();
		Transform lantern = GameObject.Find("Lantern").transform, sign = GameObject.Find("Sign").transform;
		float yaw = lantern.eulerAngles.y;
		Host.Run(1f);
		Assert.True(Quaternion.AngleAxis(50 * 0.08f, Vector3.up) * Quaternion.AngleAxis(50 * -0.06f, Vector3.left) == sky.transform.localRotation);
		Assert.Equal(yaw + 50f, lantern.eulerAngles.y, 1);
		Assert.Equal(0f, Vector3.Angle(sign.forward, cam.transform.position - sign.position), 1);
		// Following the mouse's x instead, within its maximum.
		sky.axes = MouseLook.RotationAxes.MouseX;
		sky.maximumX = 90f;
		Input.SetAxis("Mouse X", 2f);
		Host.Run(1f);
		Assert.Equal(90f, sky.transform.eulerAngles.y, 2);
	}
}
