/*
 * A back button that loads LevelsScene through TransitionManager on a press then release, or on
 * Escape. It pins itself horizontally at one twentieth of the screen width and moves again
 * whenever the width changes.
 */
using UnityEngine;

public class ReturnToLevelsButton : MonoBehaviour {
    public Camera menuCamera;
    
    private bool wasClicked;
    private int lastScreenWidth = -1;
	
    public ReturnToLevelsButton() { }
    
	// Use this for initialization
	public void Start () {
		Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
		// Only x moves, since the current screen height and depth are kept: a 1920-pixel-wide
		// screen puts the button at x = 96.
		Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width / 20f, startPoint.y, startPoint.z));
		this.lastScreenWidth = Screen.width;
		this.gameObject.transform.position = screenLimit;
	}
	
	// Update is called once per frame
	public void Update () {


        // Keyboard Return to games Example
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The flag is set first because OnMouseUp acts only after a press.
            wasClicked = true;
            this.OnMouseUp();            
        }


        // Start has already stored the width, so this reruns only on a real resize.
        if (Screen.width != this.lastScreenWidth) {
			Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
			Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width / 20f, startPoint.y, startPoint.z));
			this.lastScreenWidth = Screen.width;
			this.gameObject.transform.position = screenLimit;    
		}
	}
	
	public void OnMouseDown(){
		wasClicked = true; 
		this.Activate();
	}
	
	public void OnMouseUp(){
		if (wasClicked) {
			wasClicked = false;
            TransitionManager.Instance.LoadScene("LevelsScene", true);
        }
	}
	
	public void OnMouseEnter(){
		if (wasClicked) {
			this.Activate();
		}
	}
	
	public void OnMouseExit(){
		wasClicked = false;
		this.Deactivate();
	}
	
	public void Activate() {
	}
	
	public void Deactivate() {		
	}
}
