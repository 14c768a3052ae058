/*
 * Chooses which UI event system is active for the connected controller type and, on console
 * builds, opens the pause menu when the Start or Options button is released. Start picks the event
 * system once and hides the on-screen pause button on console. Update re-detects the controller
 * each frame while the game is unfinished and polls the pause button. Non-console builds use the
 * Xbox event system.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JSupport : MonoBehaviour {

    enum JController { None, Xbox, PlayStation, Another };
    JController Controller;

    public EventSystem esXboxController;
    public EventSystem esPsController;

    public Button PauseButton;

    /// <summary>
    /// Both layouts read JoystickButton7, so each pad's pause button is the same key.
    /// </summary>
    KeyCode xboxJButtonStart = KeyCode.JoystickButton7;
    KeyCode psJButtonOptions = KeyCode.JoystickButton7;

    void Start () {
        if (GamePlay.isConsole)
        {
            Controller = GetJoystick();

            // Anything but Xbox, including None when no pad is listed, activates the PlayStation
            // event system.
            if(Controller == JController.Xbox)
            esXboxController.gameObject.SetActive(true);
            else
                esPsController.gameObject.SetActive(true);

            PauseButton.gameObject.SetActive(false);
        }
        else
        {
            esXboxController.gameObject.SetActive(true);
        } 
     }
	

	void Update () {

        if (GamePlay.isConsole)
        {
            // Once the game is finished, controller detection and the pause button are no longer
            // checked.
            if (!GameGUI.gameFinished)
            {
                Controller = GetJoystick();

                if (Controller != JController.None)
                    UpdateJoystickInputs();
            }
        }
		
	}


    void UpdateJoystickInputs()
    {
        if (Controller != JController.None)
        {

            if (Controller == JController.Xbox)
            {
                // Pause fires on release; in a frame where the key goes down, the else branch is
                // skipped.
                if (Input.GetKeyDown(xboxJButtonStart))
                {
                }
                else if (Input.GetKeyUp(xboxJButtonStart))
                {
                    SoundEffect.Play(Sound.Ong);
                    CPauseMenu.Instance.PauseGame();
                }
            }
            else if (Controller == JController.PlayStation)
            {
                if (Input.GetKeyDown(psJButtonOptions))
                {
                }
                else if (Input.GetKeyUp(psJButtonOptions))
                {
                    SoundEffect.Play(Sound.Ong);
                    CPauseMenu.Instance.PauseGame();
                }
            }




        }
    }


    /// <summary>
    /// Same detection as the menu buttons: an empty list gives None, and the first listed name
    /// alone decides between Xbox, PlayStation, or a logged Xbox fallback.
    /// </summary>
    JController GetJoystick()
    {
        string[] joystickNames = Input.GetJoystickNames();


        if (joystickNames.Length > 0)
        {

            for (int i = 0; i < joystickNames.Length; i++)
            {
                if (joystickNames[i] != string.Empty || joystickNames[i] != "")
                {
                    if (joystickNames[i].ToUpper().IndexOf("XBOX 360") > 0 || joystickNames[i].ToUpper().IndexOf("XBOX ONE") > 0)
                    {
                        return JController.Xbox;
                    }

                    if (joystickNames[i] == "Wireless Controller" || joystickNames[i] == "Blue controller")
                    {
                        return JController.PlayStation;
                    }

                    Debug.Log("Another weird Controller! - (Use Xbox Mapping) --> " + joystickNames[i]);
                    return JController.Xbox;
                }
            }

        }

        return JController.None;
    }
}
