/*
 * Keeps a menu button pinned near the right edge of the screen and, on the TV build only, makes it
 * clickable with a pressed look. Start and Update turn the object's world position into screen
 * space, replace only the x, and turn it back, so height and depth stay as placed. On every other
 * build Start destroys the object. On TV, mouse handling and the renderer switch on 2.7 seconds
 * later.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    public Camera menuCamera;
    public PopupManager popupManager;
    bool wasClicked;
    int scaleCounter;

    bool enableMouse = false;
    void Start()
    {
		// Screen x is 96% of the width: a 1000-pixel screen gives 1000 - 1000/25 = 960.
		Vector3 point = menuCamera.WorldToScreenPoint(gameObject.transform.position);
		Vector3 position = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 25.0f, point.y, point.z));
		
        meshButton = GetComponent<MeshRenderer>();
        // Recording the width here stops Update from repeating the placement on the first frame.
        lastScreenWidth = Screen.width;
        gameObject.transform.position = position;

        if (GamePlay.otherversion == OtherVersion.TvVersion)
        {
            Invoke("enableMouseOptions", 2.7f);
        }
        else
        {
            Destroy(gameObject);
        }
			
    }

    bool growing = true;
    float scaleFactor = 0.005f;

    bool once = true;

    /// <summary>
    /// Set in Start, and enableMouseOptions needs it; that holds because the delayed call is only
    /// scheduled from Start.
    /// </summary>
    MeshRenderer meshButton;

    /// <summary>
    /// Index 0 is the normal look and index 2 the pressed look.
    /// </summary>
    public Material[] materials = new Material[3];

    int lastScreenWidth = -1;
    void Update()
    {
        if (Screen.width != lastScreenWidth)
        {
            Vector3 point = menuCamera.WorldToScreenPoint(gameObject.transform.position);
            Vector3 position = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / 25.0f, point.y, point.z));
            lastScreenWidth = Screen.width;
            gameObject.transform.position = position;
        }
    }




    void OnMouseDown()
    {
        // Clicks are ignored until enableMouseOptions runs; wasClicked lets OnMouseUp restore the
        // normal look only for a press that began here.
        if (enableMouse)
        {
            wasClicked = true;
            gameObject.transform.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
    }

    void OnMouseUp()
    {
        if (enableMouse && wasClicked)
        {
            wasClicked = false;
            gameObject.transform.GetComponent<Renderer>().material = materials[0];
        }
    }


    void OnMouseExit()
    {
        if (enableMouse)
        {
            // Leaving the collider cancels the press, so the following OnMouseUp does nothing.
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

    void StartGame()
    {
        SoundEffect.Play(Sound.Ong);
    }

    void enableMouseOptions()
    {
        enableMouse = true;
        meshButton.enabled = true;
    }
}
