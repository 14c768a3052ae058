/*
 * Turns a camera pivot with an on-screen joystick and with the arrow keys, and can reset the pivot
 * and the field of view. Joystick rotation starts only after the touch has lasted past the
 * joystick's movement threshold. It then stays on until the joystick is reset or released, or the
 * game pauses. The static disableCameraRot flag, cleared in Start, suppresses joystick rotation in
 * every instance.
 */
using UnityEngine;

public class CameraRelativeControlExt : MonoBehaviour
{

	public JoystickCircle joystickSingle;
	public Transform cameraPivot;
	public Vector2 rotationSpeed = new Vector2(180f, 220f);
	public static bool disableCameraRot = false;
	public bool moving = false;

	// Use this for initialization
	public void Start ()
	{
		disableCameraRot = false;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (SnapView.isSnapView) {
			return;
		}
		int fingerCount = Input.touchCount;
		// With more than one touch, all rotation is skipped for the frame, arrow keys included.
		if (fingerCount > 1) {
			return;
		}
		if (!joystickSingle.isResetPreviously && joystickSingle.lastFingerId != -1 && !GameGUI.gamePaused) {
			// Once moving is true, later frames skip the timing test.
			if (moving || (Time.time - joystickSingle.moveTapTime) > joystickSingle.movementTheshold) {
				moving = true;
				// Sin drives yaw and cos drives pitch: an angle of 0 gives (0,1), pure pitch, and
				// π/2 gives pure yaw.
				Vector2 rotation = new Vector2 (Mathf.Sin (joystickSingle.outputAngleRad), Mathf.Cos (joystickSingle.outputAngleRad));
				rotation.x *= rotationSpeed.x;
				rotation.y *= rotationSpeed.y;
				rotation *= Time.deltaTime * 2.2f;

				// Rotate the cameraPivot around y-axis
				if (!disableCameraRot){
					cameraPivot.Rotate (0f, rotation.x, 0f);
					// Rotate the cameraPivot around x-axis
					cameraPivot.Rotate (rotation.y * -5f, 0f, 0f);
				}
			} else {
				moving = false;
			}
		} else {
			moving = false;
		}
		// Arrow keys rotate the pivot whether or not disableCameraRot is set or the game is
		// paused.
		if (Input.GetKey (KeyCode.LeftArrow)) {
			// Rotate the cameraPivot around y-axis
			cameraPivot.Rotate (0f, -(rotationSpeed.x * (Time.deltaTime * 2.2f)), 0f, Space.Self);
		} else if (Input.GetKey (KeyCode.RightArrow)) {
			// Rotate the cameraPivot around y-axis
			cameraPivot.Rotate (0f, rotationSpeed.x * (Time.deltaTime * 2.2f), 0f, Space.Self);
		}
		if (Input.GetKey (KeyCode.UpArrow)) {
			cameraPivot.Rotate (rotationSpeed.y * (Time.deltaTime * 2.2f) * -5f, 0f, 0f);
		} else if (Input.GetKey (KeyCode.DownArrow)) {
			cameraPivot.Rotate (-(rotationSpeed.y * (Time.deltaTime * 2.2f)) * -5f, 0f, 0f);
		}
	}

	public void ResetCamera(Vector3 cameraPivotRot){
		Camera.main.fieldOfView = GameGUI.originalFOV;
		cameraPivot.Rotate (0f, 0f, 0f, Space.Self);
		// Sets an absolute rotation from the given Euler angles, replacing all rotation applied so
		// far.
		cameraPivot.rotation = Quaternion.Euler (cameraPivotRot.x, cameraPivotRot.y, cameraPivotRot.z);
	}
}
