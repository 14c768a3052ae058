/*
 * A confirmation popup for resetting all scores. Update raycasts from the Main Camera on mouse
 * press and release, looking for ButtonsCollider objects. Yes calls ResetScore.ResetAllScores on
 * the same object; No or Escape only plays a back sound. Either choice closes the popup 0.3
 * seconds later through ClosePopupDialog.
 */
using UnityEngine;

public class PopupResetScore : MonoBehaviour
{
	public SpriteRenderer background;
	public SpriteRenderer borderWindow;
	public SpriteRenderer btnYes;
	public SpriteRenderer btnNo;
	
	public TextMesh textExit;
	
	public GameObject madLevelObject;
	
	public GameObject backButton;
	public GameObject resetButton;
	//********************************************************************
	private ButtonsCollider buttonSelected;
	
	private RaycastHit hit;
	
	private bool enablePopup;

	private bool mouseDown;
	
	// Use this for initialization
	void Start () 
	{
		background.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		
		borderWindow.color = new Color(0.0f, 0.0f, 0.0f, 0.7f);
		
		enableObjects(false);
	}
	
	/// <summary>
	/// Popup parts are toggled opposite to the level object and to the back and reset colliders, so
	/// only one set can be clicked at a time.
	/// </summary>
	void enableObjects(bool enable)
	{

		// The shared isAlertEnabled flag mirrors the popup state, and the Escape branch in Update
		// only acts while it is true.
		ShowAlertButton.isAlertEnabled = enable;
		madLevelObject.SetActive(!enable);
		background.enabled = enable ;
		borderWindow.enabled = enable;
		btnYes.enabled = enable;
		btnYes.GetComponent<BoxCollider>().enabled = enable;
		btnNo.enabled = enable;
		btnNo.GetComponent<BoxCollider>().enabled = enable;
		textExit.GetComponent<Renderer>().enabled = enable; 
		backButton.GetComponent<BoxCollider>().enabled = !enable;
		resetButton.GetComponent<MeshCollider>().enabled = !enable;
	}


	void Update () 
	{
		//mouse down code
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray =  GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit) && (hit.collider.gameObject.GetComponent<ButtonsCollider>()))
			{
				buttonSelected = hit.collider.gameObject.GetComponent<ButtonsCollider>();
				
				// A press only records mouseDown. The release branch acts on whichever Yes or No
				// button is under the pointer at release, whether or not the press started there.
				if(buttonSelected.option == ButtonsCollider.idOption.btnYes)
				{
					mouseDown = true;
				}
				
				else if(buttonSelected.option == ButtonsCollider.idOption.btnNo)
				{
					mouseDown = true;
				}
			}
		}

		//mouse up code
		if (Input.GetMouseButtonUp(0))
		{
			Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit) && (hit.collider.gameObject.GetComponent<ButtonsCollider>()))
			{
				buttonSelected = hit.collider.gameObject.GetComponent<ButtonsCollider>();

				if(buttonSelected.option == ButtonsCollider.idOption.btnYes)
				{
					mouseDown = false;
					SoundEffect.Play(Sound.MenuTap);
					enablePopup = false;
					GetComponent<ResetScore>().ResetAllScores();
					Invoke("ClosePopupDialog", 0.3f);
				}

				else if(buttonSelected.option == ButtonsCollider.idOption.btnNo)
				{
					mouseDown = false;
					enablePopup = false;
					SoundEffect.Play(Sound.MenuBack);
					Invoke("ClosePopupDialog", 0.3f);
				}
			}
		}
		
		//close pop up
		if(Input.GetKeyDown(KeyCode.Escape) && ShowAlertButton.isAlertEnabled)
		{
			enablePopup = false;
			SoundEffect.Play(Sound.MenuBack);
			Invoke("ClosePopupDialog", 0.3f);
		}		
	}
	
	void ClosePopupDialog()
	{
		// enablePopup is set false on every path that schedules this call, so the call hides the
		// popup.
		enableObjects(enablePopup);
	}
}
