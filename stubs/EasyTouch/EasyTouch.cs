// Stand-in for the EasyTouch package: two-finger touch and pinch events read from UnityEngine.Input.
using System;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart2Fingers;
	public static event GestureHandler On_PinchIn;
	public static event GestureHandler On_PinchOut;
	public static event GestureHandler On_PinchEnd;
	public static event GestureHandler On_Cancel2Fingers;

	public static EasyTouch instance;

	static bool enablePinch = true;

	bool twoFingers;
	bool pinching;
	float lastDistance;

	public static void SetEnablePinch(bool enable)
	{
		enablePinch = enable;
	}

	// No twist gesture is recognised here.
	public static void SetEnableTwist(bool enable)
	{
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	void Update()
	{
		bool down = Input.touchCount >= 2 && IsDown(Input.GetTouch(0)) && IsDown(Input.GetTouch(1));
		if (down) {
			Vector2 a = Input.GetTouch(0).position;
			Vector2 b = Input.GetTouch(1).position;
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy);
			if (!twoFingers) {
				twoFingers = true;
				pinching = false;
				lastDistance = distance;
				Raise(On_TouchStart2Fingers, 0f, distance);
			} else if (enablePinch && distance != lastDistance) {
				float delta = distance - lastDistance;
				lastDistance = distance;
				pinching = true;
				Raise(delta < 0f ? On_PinchIn : On_PinchOut, Math.Abs(delta), distance);
			}
		} else if (twoFingers) {
			twoFingers = false;
			if (pinching) {
				pinching = false;
				Raise(On_PinchEnd, 0f, lastDistance);
			}
			Raise(On_Cancel2Fingers, 0f, lastDistance);
		}
	}

	static bool IsDown(Touch touch)
	{
		return touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
	}

	static void Raise(GestureHandler handler, float deltaPinch, float distance)
	{
		if (handler != null) {
			handler(new Gesture { deltaPinch = deltaPinch, twoFingerDistance = distance });
		}
	}

	// The gamepad triggers: zooming in is a pinch out, zooming out a pinch in.
	public void zoomInScene(float amount)
	{
		Raise(On_PinchOut, amount, lastDistance);
	}

	public void zoomOutScene(float amount)
	{
		Raise(On_PinchIn, amount, lastDistance);
	}
}
