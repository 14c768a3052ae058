/*
 * Moves a sprite cursor with a joystick or the arrow keys on console builds, and keeps one
 * instance in the scene, reachable through Instance. Awake keeps the first instance and destroys
 * later copies. Start deactivates the object outside console mode; otherwise it clears hidden and
 * shows the cursor. While play runs, Update swaps the sprite on Submit and moves the cursor; while
 * the game is paused or finished it sets the sprite's alpha to zero. ShowCursor obeys hidden but
 * HideCursor ignores it, so setting hidden stops Update from making the cursor visible again.
 */
using UnityEngine;
using System;

public class CJoystickCursor : MonoBehaviour
{
    public Sprite spriteNormal;
    public Sprite spritePressed;
    public Camera gameCamera;
    /// <summary>
    /// Set by the first Awake; Instance returns it, and it stays null until a cursor has woken.
    /// </summary>
    public static CJoystickCursor _instance = null;
	public static bool IsControllerDetected;
	/// <summary>
	/// World units per second for arrow-key moves; with 8 and a 0.02 s frame, each held frame moves
	/// the cursor 0.16 units.
	/// </summary>
	public float acceleration = 8f;

    private JController Controller;

    public bool isVisible = true;

    // Game Instance Singleton
    public static CJoystickCursor Instance
    {
        get
        {
            return _instance;
        }
    }

	/// <summary>
	/// When true, ShowCursor leaves the renderer's colour alone.
	/// </summary>
	public bool hidden;

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            // The duplicate's whole object goes, so its cursor sprite does not stay on screen.
            Destroy(gameObject);
            return;
        }

        _instance = this;
    }

    private void Start()
    {
		// isConsole is read once here; an inactive object gets no Update calls.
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

		// Runs every frame, but ShowCursor and HideCursor change nothing unless isConsole is true.
		if (GameGUI.gamePaused || GameGUI.gameFinished) {
			HideCursor ();
		} else {
			ShowCursor ();
		}
    }

    private void OnGui()
    {

    }

    private void UpdateInputs()
    {
        // The sprite changes only while UpdateInputs runs, so a Submit release during a pause
        // leaves the pressed sprite showing until the next release during play.
        if (Input.GetButtonDown("Submit"))
            gameObject.GetComponent<SpriteRenderer>().sprite = spritePressed;
        else if (Input.GetButtonUp("Submit"))
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteNormal;

		// The screen's top-right corner in world space gives the right and top edges; their
		// negations are used as the left and bottom edges.
		Vector3 cameraBounds = new Vector3 (Screen.width, Screen.height, 0);
		Vector3 cameraBoundsWorld = gameCamera.ScreenToWorldPoint (cameraBounds);

		if (Input.GetAxis ("Horizontal_Joystick") > 0f || Input.GetKey(KeyCode.RightArrow)) {
			Vector3 pos = Vector3.zero;
			// A held arrow key gives a fixed step and takes priority over the axis. Otherwise the
			// step comes from the Horizontal axis, even though the test above reads
			// Horizontal_Joystick.
			if(Input.GetKey(KeyCode.RightArrow)) {
				pos.x = acceleration * Time.deltaTime;
			} else {
				pos.x = Input.GetAxis ("Horizontal") * acceleration * Time.deltaTime;
			}

			// The bound is checked before the move, so one step can end past the edge; after that,
			// moves in this direction stop.
			if (transform.position.x <= (cameraBoundsWorld.x)){
				transform.position = new Vector3(transform.position.x + pos.x, transform.position.y, transform.position.z);
			}
		}

		if (Input.GetAxis ("Horizontal_Joystick") < 0f || Input.GetKey(KeyCode.LeftArrow)) {
			Vector3 pos = Vector3.zero;
			if(Input.GetKey(KeyCode.LeftArrow)) {
				pos.x = -acceleration * Time.deltaTime;
			} else {
				pos.x = Input.GetAxis ("Horizontal") * acceleration * Time.deltaTime;
			}
			
			if (transform.position.x >= -(cameraBoundsWorld.x)){
				transform.position = new Vector3(transform.position.x + pos.x, transform.position.y, transform.position.z);
			}
		}

		if (Input.GetAxis ("Vertical_Joystick") > 0f || Input.GetKey(KeyCode.UpArrow)) {
			Vector3 pos = Vector3.zero;
			if(Input.GetKey(KeyCode.UpArrow)) {
				pos.y = acceleration * Time.deltaTime;
			} else {
				pos.y = Input.GetAxis ("Vertical") * acceleration * Time.deltaTime;
			}

			if (transform.position.y <= (cameraBoundsWorld.y)){
				transform.position = new Vector3(transform.position.x, transform.position.y + pos.y, transform.position.z);
			}
		} 

		if (Input.GetAxis ("Vertical_Joystick") < 0f || Input.GetKey(KeyCode.DownArrow)) {
			Vector3 pos = Vector3.zero;
			if(Input.GetKey(KeyCode.DownArrow)) {
				pos.y = -acceleration * Time.deltaTime;
			} else {
				pos.y = Input.GetAxis ("Vertical") * acceleration * Time.deltaTime;
			}
			
			if (transform.position.y >= -(cameraBoundsWorld.y)){
				transform.position = new Vector3(transform.position.x, transform.position.y + pos.y, transform.position.z);
			}
		}
    }

	public void ShowCursor(){
		if (GamePlay.isConsole) {
			if (hidden) {
				return;
			}
			isVisible = true;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
		}
	}

	public void HideCursor(){
		if (GamePlay.isConsole) {
			isVisible = false;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
		}
	}
    
    /// <summary>
    /// Classifies only the first non-empty name in the list. None comes back only when the array is
    /// empty or every entry is empty.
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
                    // ToUpper makes the match case-insensitive; IndexOf must return above zero, so
                    // the text has to appear after the first character.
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
                    // Any other non-empty name is logged and treated as Xbox.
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
