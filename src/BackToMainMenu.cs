/*
 * Menu button driven by mouse events: pressing arms it, and releasing while still armed plays a
 * click, resets GameGUI.currentChoose to 0 and loads the "MainMenu" scene through
 * TransitionManager.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour {

    private bool wasClicked = false;
    public GameObject mainMenuRequestor;

	public void Start () {
	}
	
	public void Update () {
	
	}

    public void OnMouseDown()
    {
        wasClicked = true;
        Activate();
    }

    public void OnMouseUp()
    {
        if (wasClicked)
        {
            wasClicked = false;
            SoundEffect.Play(Sound.click);
            GameGUI.currentChoose = 0;
            TransitionManager.instance.LoadScene("MainMenu",true);
        }
    }

    public void OnMouseEnter()
    {
        if (wasClicked)
        {
            Activate();
        }
    }

    public void OnMouseExit()
    {
        // Leaving the collider disarms the button, so a release elsewhere does nothing.
        wasClicked = false;
        Deactivate();
    }

    public void Activate()
    {
    }

    public void Deactivate()
    {

    }

}
