/*
 * A start-screen play button that pulses in size. When pressed by mouse or Return, it plays a
 * random sound for the saved theme, resets the chapter and level, picks a random seed and loads
 * that theme's level-select scene. Mouse presses are ignored for the first 2.7 seconds, and Escape
 * quits the application.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
	public Material[] materials = new Material[3];
	public int startLevel = -1;
	
	bool growing = true;
	float scaleFactor = 0.005f;
	
	bool once = true;
	
	bool wasClicked = false;
	
	int scaleCounter;
	bool enableMouse;
	
	// Use this for initialization
	void Start () 
	{
		// ScaleMe runs every 0.035 s. It grows the scale by 0.005 per axis for 10 ticks and then
		// shrinks it for 10, swinging between the start size and +0.05 in a 0.7 s cycle.
		InvokeRepeating("ScaleMe", 0.035f, 0.035f);
		Invoke("enableMouseOptions", 2.7f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Return)) {
			transform.gameObject.GetComponent<Renderer>().material = materials[2];
		}
		
		// Return skips the enableMouse check, so the keyboard can start the game before the mouse
		// delay ends.
		if (Input.GetKeyUp(KeyCode.Return)) {
			transform.gameObject.GetComponent<Renderer>().material = materials[0];
			StartGame();
		}
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	void OnMouseDown() 
	{ 
		if(enableMouse)
		{
			wasClicked = true;
			transform.gameObject.GetComponent<Renderer>().material = materials[2];
			Activate();
		}
	} 
	
	void OnMouseUp() 
	{ 
		if(enableMouse == true)
		{
			if(wasClicked)
			{
				wasClicked = false;
				StartGame();
			}
		}
	}
	
	void Activate()
	{
	
	}
	
	void Deactivate()
	{
	
	}
	
	void StartGame()
	{
		// Both the sound and the scene choice read CurrentTheme, which defaults to 0 when unset.
		// Any theme other than Barnyard or SweetCandy loads LevelsScene.
		int theme = PlayerPrefs.GetInt("CurrentTheme",0);
		if(theme == (int)Theme.Barnyard)
		{
			// Integer Random.Range excludes its upper bound, so this picks case 0, 1 or 2.
			switch(Random.Range(0, 3))
			{
				case 0:
					SoundEffect.Play(Sound.LevelBarnyard);
					break;
				case 1:
					SoundEffect.Play(Sound.LevelBarnyard1);
					break;
				case 2:
					SoundEffect.Play(Sound.LevelBarnyard2);
					break;
			}
		}
		else
		{
			switch(Random.Range(0, 3))
			{
				case 0:
					SoundEffect.Play(Sound.Level1);
					break;
				case 1:
					SoundEffect.Play(Sound.Level2);
					break;
				case 2:
					SoundEffect.Play(Sound.Level3);
					break;
			}		
		}

		GameGUI.globalChapter = 0;
		GameGUI.globalLevel = 0;
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);

		switch(PlayerPrefs.GetInt("CurrentTheme", 0))
		{
		case (int)Theme.Barnyard:
			TransitionManager.Instance.LoadScene("LevelsSceneBarnyard", true);
			break;
		case (int)Theme.SweetCandy:
			TransitionManager.Instance.LoadScene("LevelsSceneSweetCandy", true);
			break;
		default:
			TransitionManager.Instance.LoadScene("LevelsScene", true);
			break;
		}		
	}
	
	void ScaleMe()
	{
		if(growing == true)
		{ 
			gameObject.transform.localScale += new Vector3(scaleFactor, scaleFactor, scaleFactor);
			
			scaleCounter ++;
			if(scaleCounter == 10)
			{
				growing = false;
			}
		}
		
		else
		{
			gameObject.transform.localScale -= new Vector3(scaleFactor, scaleFactor, scaleFactor);
			
			scaleCounter --;
			if(scaleCounter ==0)
			{
				growing = true;
			}
		}
	}
	
	void enableMouseOptions()
	{
		enableMouse = true;
	}
}
