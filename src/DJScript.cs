using UnityEngine;
using UnityEngine.UI;


public class DJScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	} 
	
	// Update is called once per frame
	void Update ()
	{
		// Shows the current horizontal axis value each frame, for checking controller input.
		gameObject.GetComponent<Text>().text = Input.GetAxis("Horizontal").ToString();
	}
}
