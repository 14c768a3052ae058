// Stand-in for the EasyTouch package: the gesture handed to its event handlers.
public class Gesture
{
	// How far the fingers moved together or apart since the last event, always positive.
	public float deltaPinch;
	public float twoFingerDistance;
}
