using UnityEngine;

public class CPanelButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows or hides the whole panel object this script sits on.
	/// </summary>
	public void ShowPanelMenu()
	{
		gameObject.SetActive(true);
	}
	
	public void HidePanelMenu()
	{
		gameObject.SetActive(false);
	}
}
