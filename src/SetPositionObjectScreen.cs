using UnityEngine;

public class SetPositionObjectScreen : MonoBehaviour {
    private Camera menuCamera;
    public float valueX;
    public float valueY;
    private int lastScreenWidth = -1;

	// Use this for initialization
	void Start () {

		if(GamePlay.androidversion == AndroidVersion.GooglePlayVersion){

			menuCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

	        Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);

            // Zero or negative means use the object's current screen position instead.
            if (valueX <= 0) {
                valueX = startPoint.x;
            }

            if (valueY <= 0) {
                valueY = startPoint.y;
            }

            // x is width minus width/valueX, e.g. width 1000 and valueX 10 give 900.
            Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width / valueX, startPoint.y , startPoint.z));

            
	        this.lastScreenWidth = Screen.width;

	        this.gameObject.transform.position = screenLimit;
		}else{
			// Outside the Google build the object is removed entirely, and its Update does not run
			// in the frame before it goes.
			this.enabled = false;
			Destroy(this.gameObject);
		}
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Screen.width != this.lastScreenWidth) {
			Vector3 startPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
			Vector3 screenLimit = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width/valueX, startPoint.y, startPoint.z));
			this.lastScreenWidth = Screen.width;
			this.gameObject.transform.position = screenLimit;    
		}
	
	}
}
