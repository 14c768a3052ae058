using UnityEngine;

/// <summary>
/// Records the camera aspect ratio once at start; later changes are not tracked.
/// </summary>
public class DevicesAspectRatio : MonoBehaviour {
	
	public Camera cam;
	public float aspect;
	// Use this for initialization
	void Start () 
	{
		aspect = cam.aspect;
	}
}
