using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using SaveGame;
using Firebase.Analytics;
using MadLevelManager;

/// <summary>
/// Results screen singleton: counts up score lines, awards stars, saves level progress and routes
/// to the next level, replay or level list.
/// </summary>
public class CResultManager : MonoBehaviour
{
	public int startLevel = -1;
	public bool isShow = false;
	public static CResultManager _instance;
	public GameObject PanelResult;
	public Button ButtonNextLevel;
	public Button ButtonReload;
	public Button ButtonMainMenu;
	public Button ButtonPauseGame;
	public Slider continueSlider;
	public Image ImageStar1;
	public Image ImageStar2;
	public Image ImageStar3;
	public Text textMatchPoints;
	public Text textCompletionBonus;
	public Text textTimeBonus;
	public Text textFinalScore;
	public Image ImageDragon;
	public Image ImageLevelCompleteText;
	public Image sliderContainer;
	public Sprite SpriteLevelCompleteText;
	public Sprite SpriteNoMoreMatchesText;
	public Sprite SpriteTimeRanOutText;
	public Sprite SpriteLevelCompleteHighText;
	public Image ImageMatchPointsText;
	public Image ImageCompletionBonusText;
	public Image ImageTimeBonusText;
	public Image ImageFinalScoreText;
	public ParticleSystem systemOne;
	public ParticleSystem systemTwo;
	public ParticleSystem systemThree;
	public ParticleSystem systemFour;
	
	// RESULT MANAGER CONTROLLER SUPPORT
	private int currSelection	= 0;
	private int countdownTimer	= 200;
	private long startTime = 0;
	private bool bIsFirstUpdate = false;
	/// <summary>
	/// The counters animate over duration seconds; 1.5 s by default.
	/// </summary>
	public float duration = 1.5f;
	/// <summary>
	/// Shared by all four count coroutines, which run together, so each overwrites the others'
	/// value every frame.
	/// </summary>
	private int score;
	
	public static CResultManager Instance	
	{	
		get { return _instance; }
	}
	
	// Use this for initialization
	void Awake() 
	{
		// A duplicate removes only this component, keeping the first instance as Instance.
		if (_instance != null && _instance != this) 
		{
	        Destroy(this);
	        return;
	    }
	    else 
		{
	        _instance = this;
	    }
	}
	// Use this for initialization
	void Start () 
	{
		// Currently on Level
		MadLevelManager.MadLevel.currentLevelName = (GameGUI.globalChapter + 1) + "-" + (GameGUI.globalLevel + 1);

		// TURN STARS OFF
		ImageStar1.gameObject.SetActive(false);
		ImageStar2.gameObject.SetActive(false);
		ImageStar3.gameObject.SetActive(false);
		systemOne.Stop();
		systemTwo.Stop();
		
		// Requests the interstitial early so it can be loaded before it is shown.
		if(GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
			AdsManager.Instance.RequestInterstitial();
		
		// LOCALIZATION

		SpriteLevelCompleteText = Localization.getLocalizedSprite("resultsScreen_03");
		
		SpriteNoMoreMatchesText = Localization.getLocalizedSprite("resultsScreen_03_03");
		
		SpriteTimeRanOutText = Localization.getLocalizedSprite("resultsScreen_03_07");
		
		
		ImageMatchPointsText.sprite = Localization.getLocalizedSprite("resultsScreen_11");
		
		ImageCompletionBonusText.sprite = Localization.getLocalizedSprite("resultsScreen_15");
		
		ImageTimeBonusText.sprite = Localization.getLocalizedSprite("resultsScreen_18");
		
ImageFinalScoreText.sprite = Localization.getLocalizedSprite("resultsScreen_21");
		}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	IEnumerator CountToMP (int points)
	{
		Debug.Log("Match Points: " + points);
		
		// The start value is whatever another counter last left in the shared score, so this count
		// may not begin at zero.
		int startingPoints = score;

		
		for(float timer = 0; timer < duration; timer += Time.deltaTime)
		{
			// Calculate progress for the current time
			float progress = timer / duration;
			// Set the score, lerping from startingPoints to points, using progress
			score = (int)Mathf.Lerp(startingPoints, points, progress);
			// Update the text
			textMatchPoints.text = "" + score;
			// Coroutines are resumed on the line after the yield
			// statement, so that's where this loop will continue
			
			yield return null;
		}
		
		// Once the loop is finished, we're sure the score is currently
		// somewhat less than points, so we set it precisely
		score = points;
		// And push out the update one last time
		textMatchPoints.text = "" + score;
		
		Debug.Log("Counting!" + score);
	}
	
	IEnumerator CountToCB (int points)
	{
		Debug.Log("Completion Bonus: " + points);
		
		// Resets the shared score before counting so this line starts from zero.
		score = 0;
		int startingPoints = score;

		
		for(float timer = 0; timer < duration; timer += Time.deltaTime)
		{
			// Calculate progress for the current time
			float progress = timer / duration;
			// Set the score, lerping from startingPoints to points, using progress
			score = (int)Mathf.Lerp(startingPoints, points, progress);
			// Update the text
			textCompletionBonus.text = "" + score;
			// Coroutines are resumed on the line after the yield
			// statement, so that's where this loop will continue
			
			yield return null;
		}
		
		// Once the loop is finished, we're sure the score is currently
		// somewhat less than points, so we set it precisely
		score = points;
		// And push out the update one last time
		textCompletionBonus.text = "" + score;
		
		Debug.Log("Counting!" + score);
	}
	
	IEnumerator CountToTB (int points)
	{
		Debug.Log("Time Bonus: " + points);
		
		score = 0;
		int startingPoints = score;

		
		for(float timer = 0; timer < duration; timer += Time.deltaTime)
		{
			// Calculate progress for the current time
			float progress = timer / duration;
			// Set the score, lerping from startingPoints to points, using progress
			score = (int)Mathf.Lerp(startingPoints, points, progress);
			// Update the text
			textTimeBonus.text = "" + score;
			// Coroutines are resumed on the line after the yield
			// statement, so that's where this loop will continue
			
			yield return null;
		}
		
		// Once the loop is finished, we're sure the score is currently
		// somewhat less than points, so we set it precisely
		score = points;
		// And push out the update one last time
		textTimeBonus.text = "" + score;
		
		Debug.Log("Counting!" + score);
	}
	
	IEnumerator CountToFS (int points)
	{
		Debug.Log("Final Score: " + points);
		
		score = 0;
		int startingPoints = score;

		
		for(float timer = 0; timer < duration; timer += Time.deltaTime)
		{
			// Calculate progress for the current time
			float progress = timer / duration;
			// Set the score, lerping from startingPoints to points, using progress
			score = (int)Mathf.Lerp(startingPoints, points, progress);
			// Update the text
			textFinalScore.text = "" + score;
			// Coroutines are resumed on the line after the yield
			// statement, so that's where this loop will continue
			
			yield return null;
		}
		
		// Once the loop is finished, we're sure the score is currently
		// somewhat less than points, so we set it precisely
		score = points;
		// And push out the update one last time
		textFinalScore.text = "" + score;
		
		// totalPoints is overwritten with the final score before saving, so star thresholds and
		// the saved best compare against the final score, not match points.
		GameGUI.totalPoints = score;
		
		if(GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
			FirebaseAnalytics.LogEvent("End_Game");

		// Saving and star display happen only after the final score count finishes, about duration
		// seconds after the screen opens.
		SaveScore();
		ShowAd();
	}
	
	
	/// <summary>
	/// numberStars and isHighScore are not used here; stars come from SaveScore once counting ends.
	/// </summary>
	public void ShowResulManagerBox(bool isHighScore, int numberStars)
	{
		isShow = true;
		
		sliderContainer.transform.gameObject.SetActive(false);
		continueSlider.transform.gameObject.SetActive(false);
		
		startTime = System.DateTime.Now.Ticks;
		
		// Stopping by name first keeps a second call from running two counters on the same text.
		StopCoroutine("CountToMP");
		StartCoroutine("CountToMP", GameGUI.totalPoints);
		StopCoroutine("CountToCB");
		StartCoroutine("CountToCB", GameGUI.completedBonus);
		StopCoroutine("CountToTB");
		StartCoroutine("CountToTB", GameGUI.timeBonus);
		StopCoroutine("CountToFS");
		StartCoroutine("CountToFS", GameGUI.finalScore);
		
		
		if(ButtonPauseGame.gameObject.activeSelf)
			ButtonPauseGame.gameObject.SetActive(false);
		
		// No-more-matches takes priority over time-ran-out when both flags are set.
		if(GameGUI.gameEnded_noMoreMatches)
		{
			ImageLevelCompleteText.sprite = SpriteNoMoreMatchesText;
		} 
		else if (GameGUI.gameEnded_timeRanOut)
		{
			ImageLevelCompleteText.sprite = SpriteTimeRanOutText;
		}
		else
			ImageLevelCompleteText.sprite = SpriteLevelCompleteText;
		
		systemOne.gameObject.SetActive(true);
		systemTwo.gameObject.SetActive(true);
		systemThree.gameObject.SetActive(true);
		systemFour.gameObject.SetActive(true);
		
		systemOne.Play();
		systemTwo.Play();
		
		PanelResult.gameObject.SetActive(true);
		
		Debug.Log("Entra Aquí");
	}

	
	public void HideResulManagerBox()
	{
		isShow = false;
		
		// TIME TO FINISH THE LEVEL!
		PanelResult.gameObject.SetActive(false);
	}

	
	public void ButtonNextLevel_Pressed()
	{
		if(PlayerPrefs.GetInt("CurrentTheme") == (int)Theme.Barnyard)
		{
			// Random.Range with ints excludes the upper bound, so 0 to 2 select one of three
			// sounds.
			switch(UnityEngine.Random.Range(0,3))
			{
			case 0: SoundEffect.Play(Sound.reload_01); break;
			case 1: SoundEffect.Play(Sound.reload_02); break;
			case 2:	SoundEffect.Play(Sound.reload_03); break;
			}
		}
		
		else
		{
			switch(UnityEngine.Random.Range(0,3))
			{
			case 0: SoundEffect.Play(Sound.cloudsClick0); break;
			case 1: SoundEffect.Play(Sound.cloudsClick1); break;
			case 2:	SoundEffect.Play(Sound.cloudsClick2); break;
			}
		}
		
		// Increments before saving, so the stored last-played level is the one about to load.
		GameGUI.globalLevel++;
		
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
		
		// The key uses the one-based chapter, for example chapter index 0 gives
		// LastLevelPlayedWorld1.
		PlayerPrefs.SetInt("LastLevelPlayedWorld" + (GameGUI.globalChapter + 1), GameGUI.globalLevel);
		PlayerPrefs.Save();
			
		switch(PlayerPrefs.GetInt("CurrentTheme"))
		{
			case (int)Theme.Barnyard: // BARNYARD
				TransitionManager.Instance.LoadScene("GameSceneBarnyard", true);
				break;
			case (int)Theme.SweetCandy: // SWEET CANDY
				TransitionManager.Instance.LoadScene("GameSceneSweetCandy", true);
				break;
			default: // HARRY POTTER
				TransitionManager.Instance.LoadScene("GameScene", true);
				break;
		}
		
		// Runs after the load request; the panel is hidden while the transition plays.
		PanelResult.gameObject.SetActive(false);
	}
	
	public void ButtonMainMenu_Pressed()
	{
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
		
		switch(UnityEngine.Random.Range(0,3))
		{
		case 0: SoundEffect.Play(Sound.cloudsClick0); break;
		case 1: SoundEffect.Play(Sound.cloudsClick1); break;
		case 2:	SoundEffect.Play(Sound.cloudsClick2); break;
		}
			
		switch(PlayerPrefs.GetInt("CurrentTheme"))
		{
			case (int)Theme.Barnyard: // BARNYARD
				TransitionManager.Instance.LoadScene("LevelsSceneBarnyard", true);
				break;
			case (int)Theme.SweetCandy: // SWEET CANDY
				TransitionManager.Instance.LoadScene("LevelsSceneSweetCandy", true);
				break;
			default: // HARRY POTTER
				TransitionManager.Instance.LoadScene("LevelsScene", true);
				break;
		}
		
		PanelResult.gameObject.SetActive(false);
	}
	
	public void ButtonReload_Pressed()
	{	
		GameGUI.skillzRandomSeed = Random.Range(int.MinValue, int.MaxValue);
		
		if(PlayerPrefs.GetInt("CurrentTheme") == (int)Theme.Barnyard)
		{
			switch(UnityEngine.Random.Range(0,3))
			{
				case 0: SoundEffect.Play(Sound.reload_01); break;
				case 1: SoundEffect.Play(Sound.reload_02); break;
				case 2:	SoundEffect.Play(Sound.reload_03); break;
			}
		}
		
		else
		{
			switch(UnityEngine.Random.Range(0,3))
			{
				case 0: SoundEffect.Play(Sound.cloudsClick0); break;
				case 1: SoundEffect.Play(Sound.cloudsClick1); break;
				case 2:	SoundEffect.Play(Sound.cloudsClick2); break;			
			}
		}
			
		if(SceneManager.GetActiveScene().name == "GameScene3D")
			TransitionManager.Instance.LoadScene("GameScene3D", true);
		else
		switch(PlayerPrefs.GetInt("CurrentTheme"))
		{
			case (int)Theme.Barnyard: // BARNYARD
				TransitionManager.Instance.LoadScene("GameSceneBarnyard", true);
				break;
			case (int)Theme.SweetCandy: // SWEET CANDY
				TransitionManager.Instance.LoadScene("GameSceneSweetCandy", true);
				break;
			default: // HARRY POTTER
				TransitionManager.Instance.LoadScene("GameScene", true);
			break;
		}
	}
	
	
	/// <summary>
	/// Awards 0 to 3 stars from the thresholds, checked highest first, and saves only when the
	/// score beats the stored best.
	/// </summary>
	void SaveScore()
	{
		// The best score is read before starsWon is reset; an equal score is not saved again.
		int scoreLevel = MadLevelProfile.GetLevelInteger(MadLevel.currentLevelName, "score");
		GameGUI.starsWon = 0;
		
		if(GameGUI.totalPoints >= GameGUI.star3Points)
		{
			GameGUI.starsWon = 3;
			if(GameGUI.totalPoints > scoreLevel)
			{
				SetNewScore();
			}
		}
		
		else
		if(GameGUI.totalPoints >= GameGUI.star2Points)
		{
			GameGUI.starsWon = 2;
			if(GameGUI.totalPoints > scoreLevel)
			{
				SetNewScore();
			}
		}
		
		else
		if(GameGUI.totalPoints >= GameGUI.star1Points)
		{
			GameGUI.starsWon = 1;
			if(GameGUI.totalPoints > scoreLevel)
			{
				SetNewScore();
			}
		}

		else
		if(GameGUI.totalPoints > scoreLevel)
		{
			SetNewScore();
		}

		ShowStars(GameGUI.starsWon);
		ButtonNextLevel.gameObject.SetActive(true);
		ButtonReload.gameObject.SetActive(true);
		ButtonMainMenu.gameObject.SetActive(true);
		
		// Index 79 is the last 2D level, 80 in one-based numbering, and the 3D level comes after it,
		// so neither has a next level to offer.
		if(GameGUI.globalLevel >= 79)
		{
			ButtonNextLevel.gameObject.SetActive(false);
        }
	}
	
	public void ShowStars(int numberStars)
	{
		// Exactly one matching branch runs; 0 or values above 3 show no stars.
		if (numberStars == 1)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar1.GetComponent<Animator>().Play("Star1");
		}
		if (numberStars == 2)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar2.gameObject.SetActive(true);
			ImageStar1.GetComponent<Animator>().Play("Star1");
			ImageStar2.GetComponent<Animator>().Play("Star2");
		}
		if (numberStars == 3)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar2.gameObject.SetActive(true);
			ImageStar3.gameObject.SetActive(true);
			ImageStar1.GetComponent<Animator>().Play("Star1");
			ImageStar2.GetComponent<Animator>().Play("Star2");
			ImageStar3.GetComponent<Animator>().Play("Star3");
		}
	}
	
	void SetNewScore() {
		// Clears all three stored stars first so a better score with fewer stars does not keep old
		// star flags.
		resetStars();
		for (int i = 1; i <= GameGUI.starsWon; i++)
		{
			string starString = "star_"+i;
			MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, starString, true);
		}
		
		// Saving any new best marks the level completed, even with zero stars.
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		MadLevelProfile.SetLevelInteger(MadLevelManager.MadLevel.currentLevelName, "score", GameGUI.totalPoints);
		MadLevelProfile.Save();
	}
	
	void resetStars()
	{
		for (int i = 1; i <= 3; i++)
		{
			string starString = "star_"+i;
			MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, starString, false);
		}
	}
	
	void ShowAd()
	{
		if(GamePlay.isTesting)
		{
			if(GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
				AdsManager.Instance.ShowAd();
			
			return;
		}
		
		// Shows an ad at most once per 180 s, and never after level index 0.
		if(GameGUI.SecondsSinceLastInterstitial() > 179 && GameGUI.globalLevel != 0)
		{
			AdsManager.Instance.ShowAd();
			GameGUI.lastInterstitialTime = GameGUI.GetCurrentTime();
		}
	}
}
