/*
 * Shows or hides a button that advances a tutorial page. Update reapplies the shared static
 * showButton flag every frame, so the button follows whatever value other code sets. Presses come
 * from mouse events or, on console, from the horizontal joystick axis and joystick button 5. The
 * button switches between three materials as it is pressed, released or left.
 */
using UnityEngine;
public class NextButtonPage : MonoBehaviour
{
	static public bool showButton = false;
	public TutorialManager tutorialManager;
	public Material[] materials = new Material[3];
	public bool enableJoystick = false;
	/// <summary>
	/// Set by a press and cleared on release or exit, so a release only calls gotoNextPage after a
	/// matching press.
	/// </summary>
	bool wasClicked = false;
	void Start () 
	{
		enableButton(NextButtonPage.showButton);
	}
	
	// Update is called once per frame
	void Update () 
	{
		enableButton(NextButtonPage.showButton);
		if(NextButtonPage.showButton)
		{
			if(GamePlay.isConsole)
			{
				// While the stick is held past 0.5 this re-runs OnMouseDown every frame; the
				// release fires once the axis reads exactly 0.
				if (enableJoystick && Input.GetAxis("Horizontal_Joystick") > 0.5f) {
					OnMouseDown();
				}
				
				if (enableJoystick && wasClicked && Input.GetAxis("Horizontal_Joystick") == 0.0f) {
					OnMouseUp();
				}
				
				if(Input.GetKeyDown(KeyCode.JoystickButton5))
				{
					OnMouseDown();
				}

				if(Input.GetKeyUp(KeyCode.JoystickButton5))
				{
					OnMouseUp();
				}
			}
		}
	}
	
	void OnMouseDown() 
	{ 
		wasClicked = true;
		transform.gameObject.GetComponent<Renderer>().material = materials[2];
		Activate();
	} 
	
	void OnMouseUp() 
	{ 
		if(wasClicked)
		{
			wasClicked = false;
			transform.gameObject.GetComponent<Renderer>().material = materials[1];
			if(tutorialManager != null)
			{
				tutorialManager.gotoNextPage();
			}
		}
	}

	void OnMouseExit() 
	{ 
		wasClicked = false;
		transform.gameObject.GetComponent<Renderer>().material = materials[0];
		Deactivate();
	}
	
	void Activate()
	{		

	}
	
	void Deactivate()
	{


	}	
	

	public void enableButton(bool show)
	{
		showButton = show;
		if(GamePlay.version == Version.Demo)
		{
			// In the demo version the button stays hidden outside scenes whose name contains
			// "tutorial" in any case, while showButton still keeps the requested value.
			if(Application.loadedLevelName.ToLower().IndexOf("tutorial") == -1)
				show = false;
		}

		transform.GetComponent<Renderer>().enabled = show;
		
		Renderer[] childRenderers = GetComponentsInChildren <Renderer>();
		foreach (Renderer r in childRenderers)
		{
			r.enabled = show;
		}
		
		transform.GetComponent<Collider>().enabled  = show;
	}
}
