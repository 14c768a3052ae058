/*
 * Drives a menu button that loads GameScene, kept near the right screen edge. Mouse clicks,
 * Escape, and, on console builds, release of the detected controller's button all lead to
 * OnMouseUp. That method loads only when mouse handling is on and a press is pending, and mouse
 * handling turns on 0.5 seconds after Start. Start and Update share the placement rule; Update
 * repeats it whenever the screen width changes.
 */
using UnityEngine;
using System;

public class GotoGameSceneButton : MonoBehaviour
{
    public Camera menuCamera;
    bool wasClicked;
    bool enableMouse = false;
    public Material[] materials = new Material[3];
    int lastScreenWidth = -1;
    bool once = true;

    enum JController { None, Xbox, PlayStation, Another };
    JController Controller;
    /// <summary>
    /// Index of the joystick name GetJoystick examined; because the first pass returns, it is 0
    /// whenever any joystick is listed.
    /// </summary>
    int JIndex;

    /// <summary>
    /// Both fields hold JoystickButton1, so either controller type reacts to the same button.
    /// </summary>
    KeyCode xboxJButton = KeyCode.JoystickButton1;
    KeyCode psJButton = KeyCode.JoystickButton1;
    

    void Start()
    {

        Vector3 point = menuCamera.WorldToScreenPoint(gameObject.transform.position);
        // Only x changes: 1000 pixels wide gives 1000 - 1000/20 - 30 = 920, keeping the original
        // screen y and depth.
        Vector3 position = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 20.0f-30, point.y, point.z));

        lastScreenWidth = Screen.width;
        gameObject.transform.position = position;
        Invoke("enableMouseOptions", 0.5f);

        if (GamePlay.isConsole)
        {
            Controller = GetJoystick();
        }
    }

    void Update()
    {

        if (GamePlay.isConsole)
        {
            // Detected every frame, so swapping pads changes which branch reads the button.
            Controller = GetJoystick();


            if (Controller == JController.Xbox)
            {
                if (Input.GetKeyDown(xboxJButton))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(xboxJButton))
                {
                    // Setting wasClicked first lets the controller reuse the mouse-release path.
                    gameObject.transform.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            }
            else if (Controller == JController.PlayStation)
            {
                if ( Input.GetKeyDown(psJButton))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[2];
                }
                else if ( Input.GetKeyUp(psJButton))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            }




        }

        // Escape also loads the scene, but like the other paths only after mouse handling is on.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            wasClicked = true;
            OnMouseUp();

        }
        if (Screen.width != lastScreenWidth)
        {
            Vector3 point = menuCamera.WorldToScreenPoint(gameObject.transform.position);
            Vector3 position = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 20.0f-30, point.y, point.z));
            lastScreenWidth = Screen.width;
            gameObject.transform.position = position;

        }
    }

    JController GetJoystick()
    {
        string[] joystickNames = Input.GetJoystickNames();


        // An empty list gives None; otherwise the first name decides: containing XBOX 360 or XBOX
        // ONE past its first character gives Xbox, Wireless Controller or Blue controller gives
        // PlayStation, and anything else is logged and mapped to Xbox.
        if (joystickNames.Length > 0)
        {

            for (int i = 0; i < joystickNames.Length; i++)
            {
                if (joystickNames[i] != string.Empty || joystickNames[i] != "")
                {
                    JIndex = i;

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

    void OnMouseDown()
    {
        if (enableMouse)
        {
            // Index 2 is the pressed look; index 0 is restored on exit.
            wasClicked = true;
            gameObject.transform.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
    }

    void OnMouseUp()
    {
        if (enableMouse && wasClicked)
        {
            wasClicked = false; gameObject.transform.GetComponent<Renderer>().material = materials[2];
            TransitionManager.Instance.LoadScene("GameScene", true);

        }
    }


    void OnMouseExit()
    {
        if (enableMouse)
        {
            wasClicked = false;
            gameObject.transform.GetComponent<Renderer>().material = materials[0];

            Deactivate();
        }
    }


    void Activate()
    {
    }



    void Deactivate()
    {
    }



    void enableMouseOptions()
    {
        enableMouse = true;
    }
}
