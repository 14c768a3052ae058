/*
 * Popup button that swaps among three sprites as the pointer hovers, presses and leaves. In
 * console builds, Update also mirrors this object's sprite visibility onto all child renderers. It
 * also turns presses and releases of the configured key into the same handlers a mouse click uses.
 * The joystick type is detected and stored in Controller, but no shown code reads it.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class ButtonsPopup: MonoBehaviour {

    enum JController { None, Xbox, PlayStation,Another };

	private bool wasClicked = false;
	/// <summary>
	/// Needs three entries: index 0 is normal, 1 is hover, and 2 is pressed or selected.
	/// </summary>
	public Sprite[] sprites = new Sprite[3];		
	private JController Controller;
 	public KeyCode actionButton;
	public void Select(){ 
		gameObject.transform.GetComponent<SpriteRenderer> ().sprite = sprites [2];
	}

	public void Deselect(){ 
		gameObject.transform.GetComponent<SpriteRenderer> ().sprite = sprites [0];
	}
	/// <summary>
	/// The first non-empty name decides the result. An upper-cased name with "XBOX 360" or "XBOX
	/// ONE" past its first character gives Xbox. The two exact names give PlayStation. Any other
	/// name falls back to Xbox. With no names the result is None.
	/// </summary>
	private JController GetJoystick(){
		string[] names = Input.GetJoystickNames ();
		if (names.Length > 0){
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] != string.Empty || names[i] != "") {
					if (names[i].ToUpper ().IndexOf ("XBOX 360") > 0 || names[i].ToUpper ().IndexOf ("XBOX ONE") > 0) {
						return JController.Xbox;
					}
					if (names[i] == "Wireless Controller" || names[i] == "Blue controller") {
						return JController.PlayStation;
					}
					Debug.Log ("Another weird Controller! - (Use Xbox Mapping) --> " + names [i]);
					return JController.Xbox;
				}
			}
		}
		return JController.None;
	}
    private void OnMouseDown()
    {
		wasClicked = true;
		gameObject.transform.GetComponent<SpriteRenderer> ().sprite = sprites [2];
        Activate();        
    }

    private void OnMouseUp()
    {
        // Release only disarms the button; no action is triggered here.
        if (wasClicked)
        {
            wasClicked = false;            
        }
    }

    private void OnMouseEnter()
    {
		gameObject.transform.GetComponent<SpriteRenderer> ().sprite = sprites [1];
 
		if (wasClicked)
        {
            Activate();
        }

    }

    private void OnMouseExit()
    {
        
        wasClicked = false;        
		gameObject.transform.GetComponent<SpriteRenderer> ().sprite = sprites [0];
		Deactivate();
    }

    private void Activate()
    {
        
    }
    private void Deactivate()
    {
        
    }
		
	void Start(){
		if (GamePlay.isConsole)
			Controller = GetJoystick ();
	}
	void Update(){
		if (GamePlay.isConsole) {
			Controller = GetJoystick ();
			// Child renderers are shown or hidden together with this object's own renderer.
			bool value = gameObject.transform.GetComponent<SpriteRenderer>().enabled;
			SpriteRenderer[] spr = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer sr in spr) {
				sr.enabled = value;
			}

			// This lets a key or gamepad button behave like a mouse press and release.
			if (Input.GetKeyDown (actionButton)) {
				OnMouseDown ();
			} else if (Input.GetKeyUp (actionButton)) {
				OnMouseUp ();
			}
		}
	}
}
