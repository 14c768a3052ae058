/*
 * Each frame it checks the GameGUI win and lose flags. When either is set, it hides the game
 * cameras and score display, marks play as finished, and clears that flag so the branch runs only
 * once. It then opens the result box and plays a win or fail sound.
 */
using UnityEngine;

public class PauseResetScript : MonoBehaviour
{
	public GameObject gameCamera;
	public GameObject effectsCamera;
	public GameObject scoreCanvas;
	public GameObject scoreTimerText;
	bool isHighScore = false;
	
	// Use this for initialization
	void Start () 
	{
	}
	 
	void Update()
	{		
		if(GameGUI.showWin){
			gameCamera.SetActive (false);
			effectsCamera.SetActive (false);
			scoreCanvas.SetActive(false);
			scoreTimerText.SetActive (false);
			// Stars are zeroed before the call below, so the result box always receives 0.
			GameGUI.starsWon = 0;
			GameGUI.gamePlaying = false;
			GameGUI.gameFinished = true;
			GameGUI.showWin = false;
			CResultManager.Instance.ShowResulManagerBox (isHighScore, GameGUI.starsWon);
			SoundEffect.Play (Sound.win1);
		}
	
		if(GameGUI.showLose){
			gameCamera.SetActive (false);
			effectsCamera.SetActive (false);
			scoreCanvas.SetActive(false);
			scoreTimerText.SetActive (false);
			GameGUI.starsWon = 0;
			GameGUI.gamePlaying = false;
			GameGUI.gameFinished = true;
			GameGUI.showLose = false;
			CResultManager.Instance.ShowResulManagerBox (isHighScore, GameGUI.starsWon);
			SoundEffect.Play (Sound.fail1);
		}
	}
}
