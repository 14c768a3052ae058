/*
 * Zooms the main camera with two-finger pinch gestures from EasyTouch. Handlers are subscribed
 * while the component is enabled and removed on disable or destroy.
 */
using UnityEngine;

public class Pinch : MonoBehaviour 
{
    public Transform cameraPivot;

    void OnEnable() 
	{ 
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}
	
    void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;        
        EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}

	/// <summary>
	/// 2 fingers detection
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	void On_TouchStart2Fingers (Gesture gesture)
	{
		// Each two-finger touch turns twist off and pinch on, so the gesture is read only as a
		// pinch.
		EasyTouch.SetEnableTwist(false);
		EasyTouch.SetEnablePinch(true);
	}
	
	void On_PinchIn( Gesture gesture)
	{
		// Each event changes the field of view by 1.5. It is bounded by originalFOV + 50 here and
		// originalFOV - 35 below, so with 60 it stays near 25 to 110, and the last step can pass
		// the bound by under 1.5.
		if(Camera.main.fieldOfView < GameGUI.originalFOV + 50)
			Camera.main.fieldOfView += 1.5f;
	}
	
	void On_PinchOut( Gesture gesture)
	{
		if(Camera.main.fieldOfView > GameGUI.originalFOV - 35)
			Camera.main.fieldOfView -= 1.5f;
	}
	
	private void On_PinchEnd( Gesture gesture)
	{
	}
	
	void On_Cancel2Fingers(Gesture gesture)
	{
	}
}
