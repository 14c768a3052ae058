/*
 * Drives a menu button that loads GameScene3D. It is placed near the right screen edge and fires
 * on a mouse click, on release of controller button 1 on console builds, or on Escape. Every
 * trigger ends in OnMouseUp, which acts only when mouse handling is on and a press is pending; the
 * keyboard and controller paths set that flag themselves. Mouse handling turns on 0.5 seconds
 * after Start, so triggers before then do nothing.
 */
using UnityEngine;
using System;

public class GotoGameScene3DButton : MonoBehaviour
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
    /// Both layouts use JoystickButton1, so the Xbox and PlayStation branches react to the same
    /// button.
    /// </summary>
    KeyCode xboxJButtonB = KeyCode.JoystickButton1;
    KeyCode psJButtonO = KeyCode.JoystickButton1;
    

    void Start()
    {

        Vector3 point = menuCamera.WorldToScreenPoint(gameObject.transform.position);
        // Screen x is the width minus a twentieth minus 30 pixels: a 1000-pixel screen gives 1000
        // - 50 - 30 = 920, with y and depth kept.
        Vector3 position = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 20.0f -30, point.y, point.z));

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
            Controller = GetJoystick();


            if (Controller == JController.Xbox)
            {
                if (Input.GetKeyDown(xboxJButtonB))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(xboxJButtonB))
                {
                    // Release shows the normal material, marks a press and goes through OnMouseUp,
                    // which applies the pressed material and loads the scene.
                    gameObject.transform.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            }
            else if (Controller == JController.PlayStation)
            {
                if (Input.GetKeyDown(psJButtonO))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(psJButtonO))
                {
                    gameObject.transform.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            }




        }

        // Escape is checked on every platform and leads to the same load as a click.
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


        // An empty list gives None. Each pass returns, so only the first name decides: an
        // upper-cased name containing XBOX 360 or XBOX ONE after its first character gives Xbox,
        // as in Controller (XBOX 360 For Windows); the names Wireless Controller or Blue
        // controller give PlayStation; any other name is logged and treated as Xbox.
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

    void OnMouseDown()
    {
        if (enableMouse)
        {
            // Marks a pending press, so a release over this button loads the scene; leaving the
            // collider first clears it.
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
            TransitionManager.Instance.LoadScene("GameScene3D", true);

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
