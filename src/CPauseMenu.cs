/*
 * Runs the in-game pause menu. A key press (Escape, Pause or Menu), the pause button or a tap on a
 * transparent overlay all go through PauseGame, which flips GameGUI.gamePaused and then shows or
 * hides the button panel. Start sets the level number, the music and sound icons and the localized
 * label sprites. Other handlers replay the level, return to the theme's level list, or toggle
 * music and sound effects. Both toggles persist the new flag through SaveGameManager. The single
 * live instance is kept in a static field and exposed through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using SaveGame;


public class CPauseMenu : MonoBehaviour {

	public GUISkin guiskin;
	/// <summary>
	/// Set true by ShowMenuButtons and false by HideMenuButtons; OnGUI draws the tap-to-resume
	/// overlay only while it is true.
	/// </summary>
	public bool isShow = false;
	
	public static CPauseMenu _instance;
	public GameObject PanelButtons;
	public Button PauseButton;
	public Button MusicButton;
	public Button AudioButton;
	public Text levelText;
	
	public Sprite pauseDisabled;
	
	public Sprite sprMusicOff;
	public SpriteState sstMusicOff;
	public Sprite sprMusicOn;
	public SpriteState sstMusicOn;
	
	public Sprite sprAudioOff;
	public SpriteState sstAudioOff;
	public Sprite sprAudioOn;
	public SpriteState sstAudioOn;
	
	public Image lblTimer;
	public Image lblScore;
	public Image lblLevels;
	public Image lblReplay;
	public Image lblMusic;
	public Image lblSFX;
	public Image lblBonus;
	
	// PAUSE MENU CONTROLLER SUPPORT
	private int currSelection	= 0;
	/// <summary>
	/// Left edge of the overlay, taken when the component is created. For a 1000 px wide screen it
	/// is 200, so the overlay spans x 200 to 1000 and the leftmost fifth stays uncovered.
	/// </summary>
	private float maxLeft = Screen.width/5f;
	private bool bIsFirstUpdate = false;
	
	public static CPauseMenu Instance	
	{	
		get { return _instance; }
	}
	
	// Use this for initialization
	void Awake() 
	{
		if (_instance != null && _instance != this) 
		{
			// Destroy(this) removes only this duplicate component; its GameObject stays in the
			// scene.
			Destroy(this);
			return;
		}
		else 
		{
			_instance = this;
		}
	}
	void Start () {
		// globalLevel is zero-based, so an index of 4 is shown as "5".
		levelText.text = "" + (GameGUI.globalLevel + 1);
		
		// Both the sprite and the SpriteState are swapped so that every button state matches the
		// current mute flag. The toggle handlers below repeat this pairing.
		if(MusicEffect.isMute)
		{
			MusicButton.image.sprite = sprMusicOff;
			MusicButton.spriteState = sstMusicOff;
		}
		
		else
		{
			MusicButton.image.sprite = sprMusicOn;
			MusicButton.spriteState = sstMusicOn;
		}
		
		if(SoundEffect.isMute)
		{
			AudioButton.image.sprite = sprAudioOff;
			AudioButton.spriteState = sstAudioOff;
		}
		
		else
		{
			AudioButton.image.sprite = sprAudioOn;
			AudioButton.spriteState = sstAudioOn;
		}
		
		lblTimer.sprite = Localization.getLocalizedSprite("psLabel_timer");
		lblScore.sprite = Localization.getLocalizedSprite("psLabel_score");
		lblLevels.sprite = Localization.getLocalizedSprite("psLabel_levelsScreen");
		lblReplay.sprite = Localization.getLocalizedSprite("psLabel_replay");
		lblMusic.sprite = Localization.getLocalizedSprite("psLabel_music");
		lblSFX.sprite = Localization.getLocalizedSprite("psLabel_sfx");
		lblBonus.sprite = Localization.getLocalizedSprite("psLabel_matchBonus");
	}
	
	// ==================================================================
	// PAUSE MENU CONTROLLER SUPPORT
	// ==================================================================
	
	#region CONTROLLER_SUPPORT
	void OnAction ()
	{
		// Index 0 is the music button and 1 is the sound button; any other value does nothing.
		switch(currSelection)
		{
			case 0:	MusicButton_Press();	break;
			case 1:	AudioButton_Press();	break;
		}
	}
	
	void OnSelect ()
	{
		switch(currSelection)
		{
		case 0:	MusicButton.Select();	break;
		case 1:	AudioButton.Select();	break;
		}
	}
	#endregion
	
	// Update is called once per frame
	void Update () 
	{
		// Pause keys count only during a running, unfinished game, so the menu cannot open on an
		// end screen.
		if(GameGUI.gamePlaying && !GameGUI.gameFinished)
		{
			if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu))
			{		
				SoundEffect.Play(Sound.click);
				PauseGame();
			}
		}
	}
	
	void OnGUI()
	{
		// In IMGUI, a lower depth draws on top of GUI code that uses a higher depth.
		GUI.depth = -3;
		GUI.skin = guiskin;
		
		if(isShow)
		{
			// Any click inside the overlay calls PauseGame, which resumes the game while the menu
			// is shown.
			if(GUI.Button(new Rect(maxLeft, 0, Screen.width - maxLeft, Screen.height),"" , "trans_button"))
			{
				SoundEffect.Play(Sound.click);
				PauseGame();
			}
		}
	}
	
	public void PauseButton_Press()
	{
		SoundEffect.Play(Sound.click);

		PauseGame();

	}
	
	public void LevelListButton_Press()
	{
		// Each handler that leaves or reloads the level draws a fresh skillzRandomSeed first.
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
		
		SoundEffect.Play(Sound.click);	
			
		HideMenuButtons();
		
		// Clearing gamePlaying disables the pause keys in Update while the next scene loads.
		GameGUI.gamePlaying = false;
		
		MusicEffect.Play(Music.menumusic);
		
		// The stored theme picks the level-list scene variant; any value that is neither theme
		// loads LevelsScene.
		switch(PlayerPrefs.GetInt("CurrentTheme"))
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
	
	/// <summary>
	/// Replays the current level by reloading the theme's game scene, or GameScene3D for the 3D
	/// level; globalLevel is left unchanged.
	/// </summary>
	public void ReplayButton_Press()
	{		
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
				
		SoundEffect.Play(Sound.click);
			
		// The 3D scene is checked first, so the stored theme is ignored there.
		if(SceneManager.GetActiveScene().name == "GameScene3D")
			TransitionManager.Instance.LoadScene("GameScene3D", true);
		else
		switch(PlayerPrefs.GetInt("CurrentTheme"))
		{
			case (int)Theme.Barnyard:
				TransitionManager.Instance.LoadScene("GameSceneBarnyard", true);
				break;
			case (int)Theme.SweetCandy:
				TransitionManager.Instance.LoadScene("GameSceneSweetCandy", true);
				break;
			default:
				TransitionManager.Instance.LoadScene("GameScene", true);
				break;
		}
	}
	
	public void MainMenuButton_Press()
	{
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
				
		SoundEffect.Play(Sound.click);
		
		// Unlike LevelListButton_Press, this leaves the panel, gamePlaying and the music
		// untouched.
		switch(PlayerPrefs.GetInt("CurrentTheme"))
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
	
	public void MusicButton_Press()
	{	

		SoundEffect.Play(Sound.click);

		// The flag is flipped first, and the branch acts on the new value.
		MusicEffect.isMute = !MusicEffect.isMute;		
		if(MusicEffect.isMute)
		{
			MusicEffect.Stop();
			MusicButton.image.sprite = sprMusicOff; 
			MusicButton.spriteState = sstMusicOff;
		}
		
		else 
		{	
			MusicEffect.Play(Music.gamemusic);
			MusicButton.image.sprite = sprMusicOn;
			MusicButton.spriteState = sstMusicOn;
		}
		
		SaveGameManager.SetInt("MusicOn", MusicEffect.isMute ? 1 : 0);
		
		SaveGameManager.Save();
	}
	
	public void AudioButton_Press()
	{

		SoundEffect.Play(Sound.click);

		SoundEffect.isMute = !SoundEffect.isMute;
		if(SoundEffect.isMute)
		{
			AudioButton.image.sprite = sprAudioOff;
			AudioButton.spriteState = sstAudioOff;
			
			SoundEffect.Stop();
		}
		
		else 
		{
			AudioButton.image.sprite = sprAudioOn;
			AudioButton.spriteState = sstAudioOn;
			
			SoundEffect.Play(Sound.click);
		}
		
		SaveGameManager.SetInt("SoundOn", SoundEffect.isMute ? 1 : 0);
		
		SaveGameManager.Save();
	}
	
	public void ShowMenuButtons()
	{
		PanelButtons.SetActive(true);
		lblScore.gameObject.SetActive(true);
		lblTimer.gameObject.SetActive(true);
		
		// The panel is activated before Play because the Animator on an inactive object does not
		// run.
		PanelButtons.GetComponent<Animator>().Play("PauseMenu");
		
		isShow = true;
	}
	
	public void HideMenuButtons()
	{
		lblScore.gameObject.SetActive(false);
		lblTimer.gameObject.SetActive(false);
		
		// PanelButtons stays active; only the hide animation is played.
		PanelButtons.GetComponent<Animator>().Play("PauseMenu_Hide");
		
		isShow = false;
	}
	
	/// <summary>
	/// Flips the paused flag, then shows the menu when it becomes paused and hides it when it
	/// resumes.
	/// </summary>
	public void PauseGame()
	{	

		// One toggle serves every entry point, so the same call both pauses and resumes.
		GameGUI.gamePaused = !GameGUI.gamePaused;
		
		if(GameGUI.gamePaused)
		{
			ShowMenuButtons();
			// Controller selection restarts on the music button each time the menu opens.
			currSelection = 0;
		}
		
		else
		{
			HideMenuButtons();
			
			// Clears the UI selection so that no pause button stays selected after resuming.
			EventSystem.current.SetSelectedGameObject(null);
		}
	}
}
