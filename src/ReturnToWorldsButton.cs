/*
 * Drives an on-screen button that returns from a level to the themed main menu. Start pins it near
 * the left side of the screen, and Update re-pins it whenever the screen width changes. Mouse
 * clicks, Escape and, on console builds, the detected gamepad's buttons all end in OnMouseUp. That
 * method loads the menu only once the delayed enableMouseOptions call has run and a press has set
 * wasClicked.
 */
using UnityEngine;

public class ReturnToWorldsButton : MonoBehaviour {

    public Camera menuCamera;
    /// <summary>
    /// Index 0 is the idle look and index 2 the pressed look; index 2 is read, so the array needs
    /// at least three entries.
    /// </summary>
    public Material[] materials = new Material[3];

    enum JController
    {
        None,
        Xbox,
        PlayStation,
        Another
    }

    /// <summary>
    /// Stays None unless GamePlay.isConsole, so the gamepad branches in Update never match on other
    /// builds.
    /// </summary>
    private JController Controller;

    /// <summary>
    /// Press-then-release gate: OnMouseDown, gamepad releases and Escape set it, while OnMouseExit
    /// and a successful OnMouseUp clear it. If it is set before enableMouse turns true it stays
    /// set, so the first OnMouseUp after the delay loads the menu.
    /// </summary>
    private bool wasClicked;
    private bool enableMouse;

    private bool once = true;
    private int lastScreenWidth = -1;

    KeyCode xboxJButtonB = KeyCode.JoystickButton1;
    KeyCode psJButtonO = KeyCode.JoystickButton1;
    
    public ReturnToWorldsButton() { }
	
	// Use this for initialization
	public void Start () {
		
		// Only the object's screen y and depth are kept; its screen x is replaced on the next
		// line.
		Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
		// Starts 60 px right of the one-twentieth mark, e.g. 1280 px gives x = 124.
		Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(60f + Screen.width / 20f, startPoint.y, startPoint.z));

        if (GamePlay.isConsole) Controller = GetJoystick();

        this.lastScreenWidth = Screen.width;
		this.gameObject.transform.position = screenLimit;

        // Mouse, Escape and gamepad all go through OnMouseUp, which stays inert for the first 2.7
        // s.
        this.Invoke("enableMouseOptions", 2.7f);

    }
	
	// Update is called once per frame
	public void Update () {


        // Joystick
        if (GamePlay.isConsole) {

            // Detected again every frame, so a pad connected later switches mapping.
            Controller = GetJoystick();

            if (Controller == JController.Xbox) {
                if (Input.GetKeyDown(xboxJButtonB)) {
                    this.gameObject.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(xboxJButtonB)) {
                    // The idle material set here is swapped straight back to the pressed one when
                    // OnMouseUp goes ahead.
                    this.gameObject.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    this.OnMouseUp();
                }
            }
            else if (Controller == JController.PlayStation) {


                if (Input.GetKeyDown(KeyCode.JoystickButton7)) {
                    this.gameObject.GetComponent<Renderer>().material = materials[2];
                }
                // On the PlayStation mapping, JoystickButton7 and psJButtonO both return to the
                // menu.
                if (Input.GetKeyUp(KeyCode.JoystickButton7)) {
                    this.gameObject.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    this.OnMouseUp();
                }

                if (Input.GetKeyDown(psJButtonO)) {
                    this.gameObject.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(psJButtonO)) {
                    this.gameObject.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    this.OnMouseUp();
                }

            }

        }


        // Keyboard Return to games Example
        if (Input.GetKeyDown(KeyCode.Escape)) {
            wasClicked = true;
            this.OnMouseUp();
        }

               
        // Recomputes the same x for the new width, e.g. resizing to 1920 px moves the button to x
        // = 156; a change in height alone does not trigger this.
        if (Screen.width != this.lastScreenWidth) {
			Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
			Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(60f + Screen.width / 20f, startPoint.y, startPoint.z));
			this.lastScreenWidth = Screen.width;
			this.gameObject.transform.position = screenLimit;    
		}
	}

    /// <summary>
    /// Decides from the first non-empty name only; any unrecognized name maps to Xbox, and an empty
    /// list or all-empty names give None.
    /// </summary>
    JController GetJoystick() {
        
        string[] listNames;
        listNames = Input.GetJoystickNames();

        if (listNames.Length > 0) {
            for (int i = 0; i < listNames.Length; i++) {
                if (listNames[i] != string.Empty) {
                    if (listNames[i].ToUpper().IndexOf("XBOX 360") > 0 || listNames[i].ToUpper().IndexOf("XBOX ONE") > 0) {
                        return JController.Xbox;

                    }
                    else if (listNames[i] == "Wireless Controller" || listNames[i] == "Blue controller") {
                        return JController.PlayStation;

                    }
                    else {
                        Debug.Log("Another weird Controller! - (Use Xbox Mapping) --> " + listNames[i]);
						return JController.Xbox;
                    }
                }
            }
        }
        else {
            
            return JController.None;
        }

        // Reached when the list is non-empty but every name in it is empty.
        return JController.None;
    }

    /// <summary>
    /// Arms the button; without wasClicked set here, the following OnMouseUp does nothing.
    /// </summary>
    public void OnMouseDown(){
        if (enableMouse) {
            wasClicked = true;
            this.gameObject.GetComponent<Renderer>().material = materials[2];
            this.Activate();
        }
	}
	
	public void OnMouseUp(){
        if (enableMouse && wasClicked == true) {
			wasClicked = false;
            this.gameObject.GetComponent<Renderer>().material = materials[2];
            
            // CurrentTheme picks the menu scene: 1 Barnyard, 2 SweetCandy, anything else or unset
            // MainMenu.
            switch (PlayerPrefs.GetInt("CurrentTheme", 0)) {
                case (int)Theme.Barnyard:
                    TransitionManager.Instance.LoadScene("MainMenuBarnyard", true);
                    break;
                case (int)Theme.SweetCandy:
                    TransitionManager.Instance.LoadScene("MainMenuSweetCandy", true);
                    break;
                default:  TransitionManager.Instance.LoadScene("MainMenu", true);
                    break;
            }

        }
    }
	
	/// <summary>
	/// Moving the pointer off the collider before release cancels the pending click and restores
	/// the idle material.
	/// </summary>
	public void OnMouseExit(){
        if (enableMouse) {
            wasClicked = false;
            this.gameObject.GetComponent<Renderer>().material = materials[0];
            this.Deactivate();
        }
	}
	
	public void Activate() {
	}
	
	public void Deactivate() {		
	}


    /// <summary>
    /// Called only by name through Invoke in Start, so renaming it would leave enableMouse false
    /// and every input path inert.
    /// </summary>
    void enableMouseOptions() {
        this.enableMouse = true;

    }

}
