/*
 * Theme selector button that pulses in size. A mouse click (only after the 2.7 s delay) or the
 * Return key saves nextThemeId as the current theme. It then restarts the menu music, plays a
 * click and loads nextThemeScene; Escape quits the application. The materials array is used as 0
 * for normal and 2 for pressed.
 */
using UnityEngine;

public class ChangeThemeButton : MonoBehaviour {

    public int nextThemeId;
    public string nextThemeScene;
    private bool wasClicked = false;  
    private int scaleCounter = 0;
    private bool enableMouse = false;

    //scale factor variables
    private bool growing = true;
    /// <summary>
    /// Each tick changes every axis by 0.005. Ten ticks up and ten down give a 0.05 swing, and 20
    /// ticks at 0.035 s make a 0.7 s cycle.
    /// </summary>
    private float scaleFactor = 0.005f;
    private bool once = true;
    public Material[] materials = new Material[3];

    // Use this for initialization
    void Start () {
        // ScaleMe runs every 0.035 s, starting 0.035 s after Start.
        InvokeRepeating("ScaleMe", 0.035f, 0.035f);
        Invoke("enableMouseOptions",2.7f);
    }

    // Update is called once per frame
    void Update () {
        //when user presses the return key switch the theme, the escape key quits the game
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // The keyboard path is not gated by enableMouse, so Return works immediately.
            this.gameObject.GetComponent<Renderer>().material = materials[2];
        }

        if (Input.GetKeyUp(KeyCode.Return))
        {
            this.gameObject.GetComponent<Renderer>().material = materials[0];
            SwitchTheme();
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }	
	}

    private void OnMouseDown()
    {
        if (enableMouse)
        {
            wasClicked = true;
            this.gameObject.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
    }

    private void OnMouseUp()
    {
        // A switch needs both the press and the release to happen while the mouse is enabled.
        if (enableMouse && wasClicked)
        {
            wasClicked = false;
            SwitchTheme();
        }
    }

    private void Activate()
    {
        
    }
    private void Deactivate()
    {
        
    }

    private void SwitchTheme()
    {
        // ChangeBackgroundToTheme reads "CurrentTheme" as the index into its background textures.
        PlayerPrefs.SetInt("CurrentTheme", nextThemeId);
        PlayerPrefs.Save();
        MusicEffect.Instance._lastMusic = Music.None;
        MusicEffect.Play(Music.menumusic);
        SoundEffect.Play(Sound.click);
        TransitionManager.Instance.LoadScene(nextThemeScene, true);
        
    }

    private void ScaleMe()
    {
        if (growing)
        {
            this.gameObject.transform.localScale += new Vector3(scaleFactor, scaleFactor, scaleFactor);
            scaleCounter++;
            // scaleCounter moves from 0 to 10 and back, flipping direction at each end.
            if (scaleCounter == 10)
            {
                growing = false;
            }
        }
        else
        {
            this.gameObject.transform.localScale -= new Vector3(scaleFactor, scaleFactor, scaleFactor);
            scaleCounter--;
            if (scaleCounter == 0)
            {
                growing = true;
            }
        }
    }

    //We need this function because with the animation is overlapping: Level 3 with Tours button
    void enableMouseOptions()
    {
        enableMouse = true;
    }
}
