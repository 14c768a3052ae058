/*
 * A console-only menu cursor. It is a sprite moved in world space by joystick axes or the H/F/T/G
 * keys, and it publishes its screen position and Submit button state through static fields that
 * other code reads. Awake keeps one live instance. Start resets the statics and switches the
 * object off when the game is not on console. On console, Update runs UpdateInputs every frame,
 * and the one-frame press and release flags are derived from bPressed. ShowCursor and HideCursor
 * toggle the Renderer and isVisible only on console.
 */
using UnityEngine;

public class CMenuCursor : MonoBehaviour
{

    #region SINGLETON
    public static CMenuCursor _instance;
    public static CMenuCursor Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Only the component is destroyed here, not its GameObject. A duplicate leaves the live
        // cursor's static state as it is.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }

        currentPos = Vector3.zero;

        bPressed = false;
        bIsActive = false;

        bOnReleased = false;
        bOnPressed = false;

        _instance = this;
    }

    /// <summary>
    /// The shared statics are reset only when the live instance goes away, so destroying a
    /// duplicate does not clear them.
    /// </summary>
    void OnDestroy()
    {
        if (_instance != this)
            return;
        currentPos = Vector3.zero;

        bPressed = false;
        bIsActive = false;

        bOnReleased = false;
        bOnPressed = false;
    }
    #endregion

    public Sprite spriteNormal;
    public Sprite spritePressed;
    public Camera gameCamera;
    public float acceleration = 9;

    public static bool isVisible = true;
    /// <summary>
    /// Holds the cursor's screen-space pixel position, taken with WorldToScreenPoint from the
    /// camera in gameCamera.
    /// </summary>
    public static Vector3 currentPos;

    public static bool bPressed; // 키 눌림
    public static bool bIsActive;

    public static bool bOnReleased; // Release 감지
    public static bool bOnPressed; // Press 감지

    /// <summary>
    /// bIsActive is set true first and then dropped to false off console, where the object is
    /// deactivated and its Update stops running.
    /// </summary>
    void Start()
    {
        currentPos = Vector3.zero;
        bPressed = false;
        bIsActive = true;

        bOnReleased = false;
        bOnPressed = false;

        if ( GamePlay.isConsole == false )
        {
            this.gameObject.SetActive(false);
            bIsActive = false;

            return;
        }

		ShowCursor ();
    }

    void Update()
    {
        if ( GamePlay.isConsole == true )
            UpdateInputs();
        else
            bPressed = false;
    }

    void OnGui()
    {        
    }

    void UpdateInputs()
    {
        // This is sampled before this frame's movement, so it lags the transform by one frame.
        currentPos = gameCamera.WorldToScreenPoint( transform.position );

        // The edge flags are cleared every frame, so each one is true only in the frame where
        // Submit changes.
        bOnPressed = false;
        bOnReleased = false;

        if (Input.GetButtonDown("Submit") == true)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = spritePressed;
            // A press edge is raised only if no press was already recorded, so a repeated down
            // does not fire twice.
            bOnPressed = !bPressed;

            bPressed = true;
        }
        else if (Input.GetButtonUp("Submit") == true)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = spriteNormal;

            // A release counts only if a matching press was seen first.
            bOnReleased = bPressed;

            bPressed = false;
        }

        // dist is the depth at which the view's half-height in world units equals half the screen
        // height in pixels; for example, 1080 pixels at a 60 degree field of view gives 540/0.577,
        // about 935. limitPos is then the world point of the top-right screen corner at that
        // depth, and the bounds use plus or minus limitPos.
        float dist = (Screen.height / 2.0f) / Mathf.Tan( 0.5f * gameCamera.fieldOfView * Mathf.Deg2Rad);
        Vector3 screenPos = new Vector3(Screen.width, Screen.height, dist);
        Vector3 limitPos = gameCamera.ScreenToWorldPoint(screenPos);

        if ((Input.GetAxis("Horizontal_Joystick") > 0.0f) || Input.GetKey(KeyCode.H) == true)
        {
            Vector3 newPos = Vector3.zero;
            
            // Keys move at full acceleration, for example 9 × 0.016 s ≈ 0.144 units per frame. The
            // joystick step is scaled by the "Horizontal" axis, while "Horizontal_Joystick" only
            // picks the branch.
            if( Input.GetKey(KeyCode.H) == true )
                newPos.x = acceleration * Time.deltaTime;
            else
                newPos.x = Input.GetAxis("Horizontal") * acceleration * Time.deltaTime;
                

            // The limit is checked before stepping, so the cursor can end up one step past the
            // bound.
            if (transform.position.x <= limitPos.x)
                transform.position = new Vector3(transform.position.x + newPos.x, transform.position.y, transform.position.z);
        }

        if ((Input.GetAxis("Horizontal_Joystick") < 0.0f) || Input.GetKey(KeyCode.F) == true)
        {
            Vector3 newPos = Vector3.zero;

            if (Input.GetKey(KeyCode.F) == true)
                newPos.x = -acceleration * Time.deltaTime;
            else
                newPos.x = Input.GetAxis("Horizontal") * acceleration * Time.deltaTime;

            if (transform.position.x >= -limitPos.x)
                transform.position = new Vector3(transform.position.x + newPos.x, transform.position.y, transform.position.z);
        }

        if ((Input.GetAxis("Vertical_Joystick") > 0.0f) || Input.GetKey(KeyCode.T) == true)
        {
            Vector3 newPos = Vector3.zero;

            if (Input.GetKey(KeyCode.T) == true)
                newPos.y = acceleration * Time.deltaTime;
            else
                newPos.y = Input.GetAxis("Vertical") * acceleration * Time.deltaTime;

            if (transform.position.y <= limitPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y + newPos.y, transform.position.z);
        }

        if ((Input.GetAxis("Vertical_Joystick") < 0.0f) || Input.GetKey(KeyCode.G) == true)
        {
            Vector3 newPos = Vector3.zero;


            if (Input.GetKey(KeyCode.G) == true )
                newPos.y = -acceleration * Time.deltaTime;
            else
                newPos.y = Input.GetAxis("Vertical") * acceleration * Time.deltaTime;

            // The same pre-step check as on the other three sides; here the lower edge is mirrored
            // from limitPos.y.
            if (transform.position.y >= -limitPos.y)
                transform.position = new Vector3(transform.position.x, transform.position.y + newPos.y, transform.position.z);
        }

    }
    
    /// <summary>
    /// Has no effect off console, where isVisible and the Renderer stay unchanged.
    /// </summary>
    public void ShowCursor()
    {
        if ( GamePlay.isConsole == true )
        {
            isVisible = true;
            this.GetComponent<Renderer>().enabled = true;
        }
    }

    public void HideCursor()
    {
        if (GamePlay.isConsole == true)
        {
            isVisible = false;
            this.GetComponent<Renderer>().enabled = false;
        }
    }
}
