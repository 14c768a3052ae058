/*
 * A tutorial button that steps back one page. Each frame it shows or hides itself from the static
 * showButton flag. A press followed by a release calls TutorialManager.gotoPreviousPage. On
 * console, a left stick push past -0.5 or JoystickButton4 stands in for the mouse press and
 * release.
 */
using UnityEngine;

// Tutorial ** Previous ** Line Page
public class PrevButtonPage : MonoBehaviour {

    public TutorialManager tutorialManager;
    /// <summary>
    /// Index 2 is applied on press, 1 after release and 0 when the pointer leaves, so the array
    /// needs at least three entries.
    /// </summary>
    public Material[] materials = new Material[3];
    public static bool showButton = false;

    public bool enableJoystick;

    private bool wasClicked;



    // Use this for initialization
    void Start() {
        enableButton(showButton);
    }

    // Update is called once per frame
    void Update() {
        // This is reapplied every frame, so a change to the static flag shows up on the next
        // frame.
        enableButton(showButton);

        if (showButton && GamePlay.isConsole) {
            // Joystick
            if (enableJoystick && Input.GetAxis("Horizontal_Joystick") < -0.5) {
                this.OnMouseDown();
                
            }
            // Release fires only after a press, once the stick is back at exactly zero.
            if (enableJoystick && (wasClicked) && Input.GetAxis("Horizontal_Joystick") == 0) {
                this.OnMouseUp();
                                
            }
                     
          
            // Keyboard Help Example Mobile            
            if(Input.GetKeyDown(KeyCode.JoystickButton4)) {
                this.OnMouseDown();
                                
            }
            if(Input.GetKeyUp(KeyCode.JoystickButton4)) {
                this.OnMouseUp();
                             
            }

        }


    }

    void OnMouseDown(){
		wasClicked = true; 
		this.gameObject.GetComponent<Renderer>().material = materials[2];
        Activate();
	}
	
	void OnMouseUp() {
		if (wasClicked) {
			wasClicked = false;
			this.gameObject.GetComponent<Renderer>().material = materials[1];
            if (tutorialManager != null) {
               tutorialManager.gotoPreviousPage();
            }

        }
	}
	
	void OnMouseExit() {
		wasClicked = false;
		this.gameObject.GetComponent<Renderer>().material = materials[0];
		Deactivate();
	}
	
	void Activate() {
	}
	
	void Deactivate() {		
	}


    
    public void enableButton(bool show) {
      
        // hide tutorial button on demo version
        if (GamePlay.version == Version.Demo && Application.loadedLevelName.ToLower().IndexOf("tutorial") < 0) {
            // In Demo builds the button stays hidden in every scene whose name, in any case, lacks
            // "tutorial".
            show = false;
        }

        this.transform.GetComponent<Renderer>().enabled = show;
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        
        foreach (Renderer render in renderers ) {
            render.enabled = show;
        }

            // Disabling the collider also stops mouse events while the button is hidden.
            this.transform.GetComponent<Collider>().enabled = show;
    }
}
