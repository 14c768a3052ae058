/*
 * On console builds, reads the connected joystick names in Awake and raises the static
 * IsControllerDetected flag when a controller is recognised. In Start, the component destroys its
 * own GameObject unless the build is a console build and IsWIIU is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleButtonInit : MonoBehaviour {
	
	private JController Controller;
	public static bool IsControllerDetected = false;
	public bool IsPS4 = false;
	public bool IsWIIU = false;
	public bool IsXBOX = false;
	
	enum JController
	{
		None,
		Xbox,
		PlayStation,
		Another,		
	};
	
	void Awake ()
	{
		if(GamePlay.isConsole)
			Controller = GetJoystick ();
		
		// Off console, Controller keeps its default of None. The static flag is only ever set
		// here, never cleared.
		if(Controller != JController.None)
			IsControllerDetected = true;
	}
				
	void Start ()
	{
		if(GamePlay.isConsole)
		{	

			// Only a console object marked IsWIIU survives Start.
			if(!IsWIIU)
			{
				
			enabled = false;
			GetComponent<Renderer>().enabled = false;
			
			Destroy(gameObject);
			}
		}
		
		else
		{
			enabled = false;
			GetComponent<Renderer>().enabled = false;
			
			Destroy(gameObject);
		}
	}
		
	JController GetJoystick ()
	{
		string[] JoyNames = Input.GetJoystickNames();
		
		// The first non-empty name decides the result, and unrecognised names are mapped to Xbox,
		// so Another is never returned. No names, or only empty ones, yield None.
		if(JoyNames.Length > 0)
		{
			for(int i = 0; i < JoyNames.Length; i++)
			{
				if( JoyNames[i] != string.Empty)
				{
					if(JoyNames[i].ToUpper ().IndexOf ("XBOX 360") > 0 || JoyNames[i].ToUpper ().IndexOf ("XBOX ONE") > 0)
					{
						return JController.Xbox;

					}
					
					else if(JoyNames[i] == "Wireless Controller" || JoyNames[i] == "Blue controller")
					{
					    return JController.PlayStation;

					}
					
					else
					{
						// THE MYSTERIOUS DOPE CONTROLLER!
						Debug.Log("Another weird Controller! - (Use Xbox Mapping) --> " + JoyNames[i]);
	
						return JController.Xbox;
					    
						
					}
				}
			}
		}
		
		return JController.None;
		
	}
}
