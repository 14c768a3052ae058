/*
 * Turns a touch or a held mouse button into a virtual joystick: a thumb area appears where the
 * press lands, and a thumb finger follows the pointer. Each frame, the pointer's offset from the
 * area center becomes outputAngleRad and a 0..1 outputForce for other scripts to read. Update is
 * the entry point; it does nothing while the game is not running, resets while SnapView is active,
 * and otherwise routes to the touch path or the mouse path. Both paths claim one pointer through
 * lastFingerId (-1 means free), call showThumbArea on the first frame and call showThumbFinger
 * while the pointer is held. Reset frees the pointer, zeroes the outputs and starts coroutines
 * that fade the textures out and glide the finger back. isResetPreviously stops Reset from
 * repeating on every idle frame.
 */
using UnityEngine; 
using System;
using System.Collections;
using SaveGame;

public class JoystickCircle : MonoBehaviour { 

    /// <summary>
    /// Receives cameraPivotRot when ResetCamera runs after a double tap.
    /// </summary>
    public CameraRelativeControlExt cameraControl;
	
	/// <summary>
	/// Field of view that ResetFieldOfView writes to the main camera.
	/// </summary>
	public float cameraFOV =73f;
	public Vector3 cameraPivotRot = new Vector3(0f,0f,0f);
	
    //Private variable for components
    private Component[] thumbComponents;
    /// <summary>
    /// Start fills these from the first two GUITexture children in the order
    /// GetComponentsInChildren returns them: index 0 is the area and index 1 is the finger.
    /// </summary>
    private GUITexture guiThumbArea;
    private GUITexture guiThumbFinger;
    private GUITexture guiExit;
    private Transform transformThumbArea;
    private Transform transformThumbFinger;
 
	/// <summary>
	/// While either flag is set, a new mouse press inside the area is ignored; only the mouse path
	/// reads them.
	/// </summary>
	public static bool zoomingIn = false;
	public static bool zoomingOut = false;
	
    /// <summary>
    /// Pixel offset subtracted from each pointer position; Start computes it as touchOffsetRatio
    /// times the screen size.
    /// </summary>
    private Vector2 touchOffset;
    /// <summary>
    /// Screen-pixel rectangle in which a press may start the joystick, derived from
    /// areaAvailableRatio by Start and ResizeJoystickArea.
    /// </summary>
    private Rect areaAvailable;
    public bool isDynamicLocation = true;
    public bool isThumbAreaAlwaysVisible = false;
    public bool isThumbFingerAlwaysVisible = false;
    public Vector2 touchOffsetRatio = new Vector2(0f ,0f);
    public Rect areaAvailableRatio = new Rect(0f ,0f ,0.15f ,0.15f);
    /// <summary>
    /// Radius as a fraction of screen width; 0 or less makes Start derive the radius from the area
    /// texture's scale.
    /// </summary>
    public float radiusThumbAreaRatio;
    /// <summary>
    /// Radius in pixels; the finger stops at this distance and outputForce reaches 1 there.
    /// </summary>
    private float radiusThumbArea;
    /// <summary>
    /// Durations in seconds passed to the fade coroutines.
    /// </summary>
    public float timeFadeInThumbArea = 0.4f;
    public float timeFadeOutThumbArea = 0.4f;
    public float timeFadeInThumbFinger = 0.4f;
    public float timeFadeOutThumbFinger = 0.4f;
    public float timeReturnBackOrigin = 0.2f;
    /// <summary>
    /// Center of the thumb area in screen pixels; every distance and angle in showThumbFinger is
    /// measured from here.
    /// </summary>
    private Vector2 positionInitialThumbArea;
 
    //Private display controller
    public int lastFingerId = -1;
    /// <summary>
    /// True once Reset has run for the current release, so idle frames do not restart the fade and
    /// return coroutines.
    /// </summary>
    public bool isResetPreviously  = true;
 
    //Output public variables
    public OutputForceType forceOutputType;
    /// <summary>
    /// Curve from normalized distance d (0..1) to outputForce: Linear gives d, the Cubic branch
    /// computes d*d, and Exponential gives (e^d - 1)/(e - 1).
    /// </summary>
    public enum OutputForceType { Linear, Cubic, Exponential }
    /// <summary>
    /// Computed as Atan2(dx, dy), so 0 points up the screen and pi/2 points right; the range is
    /// -pi..pi.
    /// </summary>
    public float outputAngleRad = 0f;
    public float outputForce = 0f;
    /// <summary>
    /// Alpha each texture had in the scene, read before Start hides it; fade-ins return to these
    /// values.
    /// </summary>
    private float alphaInitialThumbArea;
    private float alphaInitialThumbFinger;
 
    //Handling touch
    private Touch touch;
    private Vector2 touchPositionFinger;
    /// <summary>
    /// Times of the previous and current press inside the area; the touch path compares their
    /// difference with doubleTapTheshold.
    /// </summary>
    public float lastTapTime = -1;
    public float moveTapTime = -1;
    public float tapTime = -1;
    /// <summary>
    /// Start overwrites this with 0.3 seconds.
    /// </summary>
    public float doubleTapTheshold = 0.15f;
    public float movementTheshold = 0.2f;
    private bool isHitOnRect;
	
	//For connecting between SnapView and Joystick
	public static bool hasTouchOnButton = false;
	
	/// <summary>
	/// Time when the mouse button was last up or the component started; the mouse path ignores a
	/// press within 0.25 s of it.
	/// </summary>
	private float touchTime = 0f;
	
    // ================================ START ================================
    public void Start () {
        // Setting this now means the mouse path ignores a press made in the first 0.25 s.
        touchTime = Time.time;
		zoomingIn = false;
		zoomingOut = false;
        // These assignments replace the inspector values: the joystick always appears where the
        // press lands, both textures start hidden, and the hit rectangle is one full screen wide
        // and tall from areaAvailableRatio's origin.
        isDynamicLocation = true;
        isThumbAreaAlwaysVisible = false;
        isThumbFingerAlwaysVisible = false ;
        areaAvailableRatio.width = 1f;
        areaAvailableRatio.height = 1f;
		doubleTapTheshold = 0.3f;
 
        //Get components
        thumbComponents = GetComponentsInChildren(typeof(GUITexture));
        // Depends on child order; with fewer than two GUITexture children, the indexing throws.
        guiThumbArea = (GUITexture) thumbComponents[0];
        guiThumbFinger = (GUITexture) thumbComponents[1];
 
        // The alphas are read before the hide below sets them to 0, so the fade-ins keep a nonzero
        // target.
        alphaInitialThumbArea = guiThumbArea.color.a;
        alphaInitialThumbFinger = guiThumbFinger.color.a;

		Debug.Log("alphaInitialThumbArea: " + alphaInitialThumbArea);
		Debug.Log("alphaInitialThumbFinger: " + alphaInitialThumbFinger);
		
        transformThumbArea = guiThumbArea.transform;
        transformThumbFinger =  guiThumbFinger.transform;
 
        //Adapt ratio to screensize
        areaAvailable.x = areaAvailableRatio.x * Screen.width;
        areaAvailable.y = areaAvailableRatio.y * Screen.height;
        areaAvailable.width = areaAvailableRatio.width * Screen.width;
        areaAvailable.height = areaAvailableRatio.height * Screen.height;
 
        touchOffset = new Vector2(touchOffsetRatio.x * Screen.width, touchOffsetRatio.y * Screen.height);
 
        //If Radius is 0 then auto resizable
        radiusThumbArea = radiusThumbAreaRatio * Screen.width;
        // Fallback: localScale.x is the texture width as a fraction of screen width, so half of it
        // times Screen.width is the radius; a scale of 0.2 on a 1000 px screen gives 100 px.
        if (radiusThumbArea <= 0)
        {
            radiusThumbArea = transformThumbArea.localScale.x * Screen.width/2;
        }
 
        // Converts the viewport position of the area into pixels; when the location is dynamic,
        // showThumbArea replaces this value on each new press.
        positionInitialThumbArea = new Vector2(transformThumbArea.position.x * Screen.width, transformThumbArea.position.y * Screen.height);
 
        //Hide if not visible at start
        if (!isThumbAreaAlwaysVisible)
        {
            // Alpha 0 hides the texture and keeps its RGB, so the fades only change alpha.
            guiThumbArea.color = new Color(guiThumbArea.color.r, guiThumbArea.color.g, guiThumbArea.color.b , 0);
        }
        if (!isThumbFingerAlwaysVisible)
        {
            guiThumbFinger.color = new Color(guiThumbFinger.color.r, guiThumbFinger.color.g, guiThumbFinger.color.b , 0);
        }
    }
   
	/// <summary>
	/// Recomputes the pixel rectangle from the current screen size in the same way as Start;
	/// touchOffset and the radius are not recomputed.
	/// </summary>
	public void ResizeJoystickArea()
	{
		 areaAvailable.x = areaAvailableRatio.x * Screen.width;
        areaAvailable.y = areaAvailableRatio.y * Screen.height;
        areaAvailable.width = areaAvailableRatio.width * Screen.width;
        areaAvailable.height = areaAvailableRatio.height * Screen.height;
	}
    // =============================== DISABLE ===============================
    void Disable()
    {
        // Deactivating the object stops Update and the coroutines of this component.
        gameObject.SetActive(false);
    }
 
    // =============================== RESET ===============================
    void Reset()
    {
        // Releases the joystick: starts the glide back, zeroes both outputs, frees the pointer
        // slot and fades each texture that is hidden by default to alpha 0.
        StartCoroutine( ReturnBackThumbFingerToOrigin(timeReturnBackOrigin) );
 
        outputForce = 0;
        outputAngleRad = 0f;
        lastFingerId = -1;
 
        if (!isThumbAreaAlwaysVisible)
        {
            //Fade OUT and to invisible
            StartCoroutine( FadeOutCoroutine(guiThumbArea, timeFadeOutThumbArea, 0) );
        }
 
        if (!isThumbFingerAlwaysVisible)
        {
            //Fade OUT and to invisible
            StartCoroutine( FadeOutCoroutine(guiThumbFinger, timeFadeOutThumbFinger, 0) );
        }
    }
 
    //Move the thumb finger back to the center
    IEnumerator  ReturnBackThumbFingerToOrigin(float timeToReturnBack)
    {
        // pixelInset is the finger's offset from its transform position, so moving it linearly
        // toward (0,0) brings the finger back to the area center.
        float initialPositionX = guiThumbFinger.pixelInset.x;
        float initialPositionY = guiThumbFinger.pixelInset.y;
 
        float time = 0;
        while (time <= timeToReturnBack)
        {
            time += Time.deltaTime;
            // Clamping keeps the last step from overshooting; with 0.2 s and time 0.21, the
            // percent is 1 and the inset is exactly zero.
            float timePercent = Mathf.Clamp(time/timeToReturnBack, 0f, 1f);
 
            guiThumbFinger.pixelInset = new Rect( initialPositionX + (- initialPositionX) * timePercent,
                                                  initialPositionY + (- initialPositionY) * timePercent,
                                                  guiThumbFinger.pixelInset.width,
                                                  guiThumbFinger.pixelInset.height);
 
            yield return new WaitForSeconds(0.01f);
        }
        yield return null;
    }
 
    //Show Thumb Area at the position of touch for dynamic thumb area
    void showThumbArea(Vector2 centerPositionThumbArea)
    {
        // Converts pixels back to viewport units for the transforms, moves both textures to the
        // press and stores the pixel center for showThumbFinger.
        float thumbPositionGuiX = centerPositionThumbArea.x / Screen.width;
        float thumbPositionGuiY = centerPositionThumbArea.y / Screen.height;
 
        transformThumbArea.position = new Vector3 (thumbPositionGuiX, thumbPositionGuiY, transformThumbArea.position.z);
        transformThumbFinger.position = new Vector3 (thumbPositionGuiX, thumbPositionGuiY, transformThumbFinger.position.z);
 
        positionInitialThumbArea = centerPositionThumbArea;
    }
 
    //Show Thumb Finger at the position of touch and compute the output
    void showThumbFinger(Vector2 touchPositionFinger)
    {
        float distanceFromThumbAreaInitial = Vector2.Distance(touchPositionFinger, positionInitialThumbArea);
 
        // Example: with center (500,300), radius 100 and pointer (530,340), dx is 30, dy is 40 and
        // the distance is 50. The angle is about 0.64 rad, and the force is 0.5 for Linear, 0.25
        // for Cubic and about 0.378 for Exponential.
        outputAngleRad = Mathf.Atan2(touchPositionFinger.x - positionInitialThumbArea.x, touchPositionFinger.y - positionInitialThumbArea.y);
 
        if (distanceFromThumbAreaInitial <= radiusThumbArea)
        {
			 if (forceOutputType == OutputForceType.Linear)
            {
                outputForce = distanceFromThumbAreaInitial / radiusThumbArea;
            }
            else if (forceOutputType == OutputForceType.Cubic)
            {
                //Cubic output
                outputForce = (distanceFromThumbAreaInitial * distanceFromThumbAreaInitial) / (radiusThumbArea * radiusThumbArea);
            }
            else if (forceOutputType == OutputForceType.Exponential)
            {
                //Exponential output
                outputForce = (Mathf.Exp(distanceFromThumbAreaInitial / radiusThumbArea) - 1) / (Mathf.Exp(1) - 1);
            
			}
			else
			{
                // Reached only if the enum field holds a value outside its three named members.
                print("Error - Unknown output force Type " + forceOutputType);
            }
 
            //Inside: show at finger position
            guiThumbFinger.pixelInset = new Rect(    touchPositionFinger.x - positionInitialThumbArea.x,
                                                     touchPositionFinger.y - positionInitialThumbArea.y,
                                                     guiThumbFinger.pixelInset.width,
                                                     guiThumbFinger.pixelInset.height);
        }
        else
        {
            //Outside: Set it at radius edge
            outputForce = 1;
 
            // Sin for x and cos for y match the Atan2(dx, dy) order, so the finger sits on the rim
            // in the pointer's direction. For example, a pointer 300 px to the right with radius
            // 100 gives angle pi/2 and inset (100,0).
            guiThumbFinger.pixelInset = new Rect( radiusThumbArea * Mathf.Sin(outputAngleRad),
                                                  radiusThumbArea  * Mathf.Cos(outputAngleRad),
                                                  guiThumbFinger.pixelInset.width,
                                                  guiThumbFinger.pixelInset.height);
        }
    }
 
    //Fade in the texture
    IEnumerator FadeInCoroutine(GUITexture guiTextureForFadeIn, float timeFadeIn, float alphaAfterFadeIn)
    {
        // Starts from the current alpha rather than 0, so a fade-in that begins during a fade-out
        // continues from where the alpha stands.
        float alphaInitial = guiTextureForFadeIn.color.a;
 
        float time = 0;
        while (time <= timeFadeIn)
        {
            time += Time.deltaTime;
            float timePercent = time/timeFadeIn;
 
            guiTextureForFadeIn.color = new Color(  guiTextureForFadeIn.color.r ,
                                                    guiTextureForFadeIn.color.g ,
                                                    guiTextureForFadeIn.color.b ,
                                                    alphaInitial + (alphaAfterFadeIn - alphaInitial) * timePercent);
            yield return new WaitForSeconds(0.02f);
        }
        // timePercent is not clamped, so the last loop step can pass the target; this assignment
        // sets the exact alpha.
        guiTextureForFadeIn.color = new Color(  guiTextureForFadeIn.color.r ,
                                                guiTextureForFadeIn.color.g ,
                                                guiTextureForFadeIn.color.b ,
                                                alphaAfterFadeIn);
        yield return null;
    }
 
    //Fade out the texture
    IEnumerator FadeOutCoroutine(GUITexture guiTextureForFadeOut, float timeFadeOut, float alphaAfterFadeOut)
    {
		 // Mirror of FadeInCoroutine, moving alpha linearly down to alphaAfterFadeOut and then
		 // setting it exactly.
		 float alphaInitial = guiTextureForFadeOut.color.a;
 
        float time = 0;
        while (time <= timeFadeOut)
        {
            time += Time.deltaTime;
            float timePercent = time/timeFadeOut;
 
            guiTextureForFadeOut.color = new Color(  guiTextureForFadeOut.color.r ,
                                                    guiTextureForFadeOut.color.g ,
                                                    guiTextureForFadeOut.color.b ,
                                                    alphaInitial - (alphaInitial - alphaAfterFadeOut) * timePercent);
            yield return new WaitForSeconds(0.02f);
        }
        guiTextureForFadeOut.color = new Color(  guiTextureForFadeOut.color.r ,
                                                guiTextureForFadeOut.color.g ,
                                                guiTextureForFadeOut.color.b ,
                                                alphaAfterFadeOut);
        yield return null;
    }

	public void ResetFieldOfView()
	{
		Camera.main.fieldOfView = cameraFOV;
	}
	
	public void ResetCamera()
	{
	  cameraControl.ResetCamera(cameraPivotRot);
	}
	
	/// <summary>
	/// Double-tap action: restores both the field of view and the camera pivot to the inspector
	/// values.
	/// </summary>
	public void ProcessDoubleClick()
	{
		ResetFieldOfView();
		ResetCamera();
	}
    // =============================== UPDATE ===============================
    void Update () {
 		
		// No input is handled while the game is not running, so the joystick state stays as it
		// was.
		if (!GameGUI.gamePlaying || GameGUI.gameFinished)
			return;
			
        // While SnapView is active, input is suspended; Reset runs once if a pointer was active or
        // not yet reset, and then Update waits.
        if (SnapView.isSnapView)
        {
            if (isResetPreviously == false || hasTouchOnButton == true) 
            {
                Reset();
                lastFingerId = -1;
                hasTouchOnButton = false;
                isResetPreviously = true;
            }
            return;
        }

		
        // Touches take priority; the mouse is read only when there are no touches.
        if (Input.touchCount > 0)
        {
            TouchControlForJoystick();
        }
        else
        {
			if (Input.GetMouseButton(0) )
            {
				hasTouchOnButton = false;
				isResetPreviously = false;
                //If there is a touch, deal with it in many scenario
                touchPositionFinger = new Vector2(Input.mousePosition.x , Input.mousePosition.y) - touchOffset;
         
                // The mouse path hit-tests the position after touchOffset is subtracted.
                isHitOnRect = areaAvailable.Contains(touchPositionFinger);
               
                // The mouse path records tap times but does not test for a double tap.
                if (isHitOnRect && lastFingerId == -1)
                {
                    lastTapTime = tapTime;
                    tapTime = Time.time;
                    moveTapTime = Time.time;
                }
     
                if ( isHitOnRect && lastFingerId == - 1)
                {
                    // new Touch so set the start position for the finger and show associated GUI
					float touchTimePassed = Time.time - touchTime;
					if (touchTimePassed< 0.25f)	// ignore first touch after reenter gameview
						return;
					if (zoomingIn == true || zoomingOut == true)
						return;
					hasTouchOnButton = true;
                    // The mouse claims the pointer slot as id 0.
                    lastFingerId =  0;
                    
                    if (!isThumbAreaAlwaysVisible)
                    {
                        StartCoroutine( FadeInCoroutine(guiThumbArea, timeFadeInThumbArea, alphaInitialThumbArea)    );
                    }
     
                    if (!isThumbFingerAlwaysVisible)
                    {
                        StartCoroutine( FadeInCoroutine(guiThumbFinger, timeFadeInThumbFinger, alphaInitialThumbFinger)    );
                    }
					
                    // In dynamic mode the first frame only places the area, so the outputs stay
                    // zero until a held frame calls showThumbFinger.
                    if (isDynamicLocation)
                    {
                        showThumbArea(touchPositionFinger);
                    }
                    else
                    {
                        showThumbFinger(touchPositionFinger);
                    }
                }
                else if ( lastFingerId ==  0)
                {
					hasTouchOnButton = true;
                    showThumbFinger(touchPositionFinger);
                }
                else
                {
                    // A press outside the area while nothing is claimed resets on every frame.
                    Reset();
                    isResetPreviously = true;
                }
            }
            else if (!isResetPreviously)
            {   // if there's no input, but this input is reset previously then skip it
                touchTime = Time.time;
                Reset();
                isResetPreviously = true;
            }
			else
			{
				touchTime = Time.time;
			}
			
        }   
    }
 
    // =============================== TouchControlForJoystick ===============================
    void TouchControlForJoystick()
    {
        //If there is a touch, deal with it in many scenario
        int numTouches = Input.touchCount;
       
        if (numTouches > 0 )
        {
        	
            // Only the first touch's Began phase is checked for a double tap, and the hit test
            // uses the raw touch position.
            if ( Input.GetTouch(0).phase == TouchPhase.Began)
            {
                //Record tap
                    touch = Input.GetTouch(0);

                    touchPositionFinger = touch.position - touchOffset;
         
                    isHitOnRect = areaAvailable.Contains(touch.position);
                   
                    if (isHitOnRect && lastFingerId == - 1)
                    {
                        lastTapTime = tapTime;
                        tapTime = Time.time;
                        moveTapTime = Time.time;
                        //Double tap detected?
                        if (tapTime - lastTapTime <= doubleTapTheshold)
                        {
							ProcessDoubleClick();
                            return;
                        }
                    }
            }
			
			 // Both flags are cleared before the scan, so hasTouchOnButton ends true only if a
			 // touch claims or holds the joystick this frame.
			 isResetPreviously = false;
			 hasTouchOnButton = false;

            // A touch that neither starts inside the area with the slot free nor matches
            // lastFingerId calls Reset, which frees the slot and zeroes the outputs.
            for (int iTouch = 0; iTouch < numTouches; iTouch ++)
            {
                //If there is a touch, deal with it in many scenario
                touch = Input.GetTouch(iTouch);
         
                touchPositionFinger = touch.position - touchOffset;
         
                isHitOnRect = areaAvailable.Contains(touch.position);
               
               
                if (isHitOnRect && lastFingerId == - 1)
                {
                    // new Touch so set the start position for the finger and show associated GUI
					hasTouchOnButton = true;
                    // fingerId stays the same for a touch across frames, so it identifies the held
                    // touch.
                    lastFingerId =  touch.fingerId;
         
                    if (!isThumbAreaAlwaysVisible)
                    {
                        StartCoroutine( FadeInCoroutine(guiThumbArea, timeFadeInThumbArea, alphaInitialThumbArea)    );
                    }
     
                    if (!isThumbFingerAlwaysVisible)
                    {
                        StartCoroutine( FadeInCoroutine(guiThumbFinger, timeFadeInThumbFinger, alphaInitialThumbFinger)    );
                    }
					
                    if (isDynamicLocation)
                    {
                        showThumbArea(touchPositionFinger);
                    }
                    else
                    {
                        showThumbFinger(touchPositionFinger);
                    }
                }
                else if ( lastFingerId ==  touch.fingerId)
                {
                    // Same Touch as last frame, so 'hold' the touch
					hasTouchOnButton = true;
                    showThumbFinger(touchPositionFinger);
                }
                else
                {
                    Reset();
                    isResetPreviously = true;
                }
            }

			// If no touch claimed or held the joystick, the joystick is released.
			if (hasTouchOnButton == false)
			{
                Reset();
                isResetPreviously = true;
			}
			else
			{
				
			}
        }
        else if ( !isResetPreviously)
        {   // if there's no input, but this input is reset previously then skip it
            Reset();
            isResetPreviously = true;
			
        }
		else
		{
			
		}
    }

	/// <summary>
	/// Moves both tap times 0.5 s into the past, so the next tap differs from the previous one by
	/// at least 0.5 s, which is more than the 0.3 threshold, and cannot count as a double tap.
	/// </summary>
	public void resetDoubleClickTimer()
	{
		lastTapTime = Time.time - 0.5f;
		tapTime =  Time.time - 0.5f;
	}
}
