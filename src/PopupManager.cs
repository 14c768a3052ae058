/*
 * Holds references to an exit popup's sprites, text and buttons, plus private state for the
 * selected button, the raycast hit and the popup flags. The class declares only fields.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	//************************ refers to GUI plane and buttons ***********************
	
	public GameObject btnExit;
	 
	public SpriteRenderer background;
	public SpriteRenderer borderWindow;
	public SpriteRenderer btnYes;
	public SpriteRenderer btnNo;
	
	public TextMesh textExit;
	
	public GameObject btnPlay;
	public GameObject btnAchievemnents;
	
	//********************************************************************
	private ButtonsCollider buttonSelected;
	
	private RaycastHit hit;
	
	private bool enablePopup;
	
	private bool fromStart;
	
	private bool mouseDown;
}
