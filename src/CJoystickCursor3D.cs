/*
 * Moves a RawImage cursor on a canvas with the gamepad's left stick on console builds, zooms with
 * the triggers, and turns a camera pivot with the right stick. One instance is kept in the scene:
 * Awake destroys later copies, and Start deactivates the object outside console mode. While play
 * runs, Update handles Submit texture swaps, then trigger zoom through EasyTouch, then pivot
 * rotation, then cursor movement. While the game is paused or finished, it sets the image's alpha
 * to zero. ShowCursor does nothing when hidden is true, so Update cannot restore a cursor that was
 * hidden that way.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CJoystickCursor3D : MonoBehaviour
{
	public Texture textureNormal;
	public Texture texturePressed;
	public Canvas CanvasJoystick;
	public Camera gameCamera;
	public static CJoystickCursor3D _instance = null;
	public static bool IsControllerDetected;
	public Transform cameraPivot;
	public bool hidden;
	/// <summary>
	/// Canvas units per second for each unit of stick deflection when the cursor moves.
	/// </summary>
	public float acceleration = 90f;
	/// <summary>
	/// Yaw (x) and pitch (y) rates for the right stick, multiplied by 2.2 and the frame time in
	/// UpdateInputs.
	/// </summary>
	public Vector2 rotationSpeed = new Vector2(180f, 220f);
	
	private JController Controller;
	
	public bool isVisible = true;
	
	// Game Instance Singleton
	public static CJoystickCursor3D Instance
	{
		get
		{
			return _instance;
		}
	}
	
	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		
		_instance = this;
	}
	
	private void Start()
	{
		if (!GamePlay.isConsole) {
			gameObject.SetActive (false);
			return;
		}
		hidden = false;
		ShowCursor ();
	}
	
	private void Update()
	{
		if (GamePlay.isConsole && !GameGUI.gamePaused && !GameGUI.gameFinished) {
			UpdateInputs ();
		}

		if (GameGUI.gamePaused || GameGUI.gameFinished) {
			HideCursor ();
		} else {
			ShowCursor ();
		}
	}
	
	private void UpdateInputs()
	{
		if (Input.GetButtonDown("Submit"))
			gameObject.GetComponent<RawImage>().texture = texturePressed;
		else if (Input.GetButtonUp("Submit"))
			gameObject.GetComponent<RawImage>().texture = textureNormal;

		// Positive trigger values up to 1 are scaled by 1.5, so a full pull passes 1.5 to the zoom
		// call.
		if (Input.GetAxis("RT_Xbox") > 0f){
			float zoomSpeed = Input.GetAxis("RT_Xbox");
			EasyTouch.instance.zoomInScene (zoomSpeed * 1.5f);
		}

		if (Input.GetAxis("LT_Xbox") > 0f){
			float zoomSpeed = Input.GetAxis("LT_Xbox");
			EasyTouch.instance.zoomOutScene (zoomSpeed * 1.5f);
		}

		// Only the stick's sign counts here, since any deflection turns at the full rate: 180 ×
		// 0.02 s × 2.2 = 7.92 degrees of yaw per frame.
		if (Input.GetAxis("R_Joystick_H") < 0f){

			cameraPivot.Rotate (0f, -(rotationSpeed.x * (Time.deltaTime * 2.2f)), 0f, Space.Self);
		} else if (Input.GetAxis("R_Joystick_H") > 0f){
			cameraPivot.Rotate (0f, rotationSpeed.x * (Time.deltaTime * 2.2f), 0f, Space.Self);
		}

		// Pitch adds a factor of -5, so with 220 and a 0.02 s frame, a negative stick value turns
		// the pivot by -48.4 degrees per frame.
		if (Input.GetAxis("R_Joystick_V") < 0f){
			cameraPivot.Rotate (rotationSpeed.y * (Time.deltaTime * 2.2f) * -5f, 0f, 0f);
		} else if (Input.GetAxis("R_Joystick_V") > 0f){
			cameraPivot.Rotate (-(rotationSpeed.y * (Time.deltaTime * 2.2f)) * -5f, 0f, 0f);
		}
		
		
		// The canvas rect's size is the upper bound for the cursor's position; the lower bound is
		// zero on both axes.
		Vector3 cameraBounds = new Vector3 (CanvasJoystick.GetComponent<RectTransform>().rect.width, CanvasJoystick.GetComponent<RectTransform>().rect.height, 0);
		
		// The sign test reads Horizontal_Joystick, while the step's size and direction come from
		// the Horizontal axis.
		if (Input.GetAxis ("Horizontal_Joystick") > 0f) {
			Vector3 pos = Vector3.zero;
			pos.x = Input.GetAxis ("Horizontal") * acceleration * Time.deltaTime;
			
			// Position is checked before the move, so a step may end just past the bound; later
			// steps in this direction are then blocked.
			if (GetComponent<RectTransform>().position.x <= (cameraBounds.x)){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x + pos.x, GetComponent<RectTransform>().position.y, GetComponent<RectTransform>().position.z);
			}
		}
		
		if (Input.GetAxis ("Horizontal_Joystick") < 0f) {
			Vector3 pos = Vector3.zero;
			pos.x = Input.GetAxis ("Horizontal") * acceleration * Time.deltaTime;
			
			if (GetComponent<RectTransform>().position.x >= 0f){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x + pos.x, GetComponent<RectTransform>().position.y, GetComponent<RectTransform>().position.z);
			}
		}
		
		if (Input.GetAxis ("Vertical_Joystick") > 0f) {
			Vector3 pos = Vector3.zero;
			pos.y = Input.GetAxis ("Vertical") * acceleration * Time.deltaTime;
			
			if (GetComponent<RectTransform>().position.y <= (cameraBounds.y)){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, GetComponent<RectTransform>().position.y + pos.y, GetComponent<RectTransform>().position.z);
			}
		} 
		
		if (Input.GetAxis ("Vertical_Joystick") < 0f) {
			Vector3 pos = Vector3.zero;
			pos.y = Input.GetAxis ("Vertical") * acceleration * Time.deltaTime;
			
			if (GetComponent<RectTransform>().position.y >= 0f){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, GetComponent<RectTransform>().position.y + pos.y, GetComponent<RectTransform>().position.z);
			}
		}
	}
	
	public void ShowCursor(){
		if (GamePlay.isConsole) {
			if (hidden) {
				return;
			}
			isVisible = true;
			gameObject.GetComponent<RawImage>().color = new Color(255, 255, 255, 255);
		}
	}
	
	public void HideCursor(){
		if (GamePlay.isConsole) {
			isVisible = false;
			gameObject.GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
		}
	}
	
	/// <summary>
	/// Returns on the first non-empty joystick name. An unrecognized name is logged and yields
	/// Xbox, and None means no non-empty name was found.
	/// </summary>
	private JController GetJoystick()
	{
		string[] joystickNames = Input.GetJoystickNames();
		if (joystickNames.Length > 0)
		{
			for (int i = 0; i < joystickNames.Length; i++)
			{
				if (!string.IsNullOrEmpty(joystickNames[i]))
				{
					if (joystickNames[i].ToUpper().IndexOf("XBOX 360") > 0 || joystickNames[i].ToUpper().IndexOf("XBOX ONE") > 0)
					{
						return JController.Xbox;
					}
					
					if (joystickNames[i] == "Wireless Controller" || joystickNames[i] == "Blue controller")
					{
						return JController.PlayStation;
					}
					
					// In case that I don't know this kind of Controller
					Debug.Log("Another weird Controller! - (Use Xbox Mapping) --> " + joystickNames[i]);
					return JController.Xbox;
				}
				
			}
		}
		
		return JController.None;
	}
	
	private enum JController
	{
		None,
		Xbox,
		PlayStation,
		Another
	}
}
