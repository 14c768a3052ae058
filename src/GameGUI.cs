/*
 * Runs one round of a tile-matching puzzle in a Unity scene and keeps most round state in static
 * fields that other scripts read and write. Awake either sends the player back to the start scene
 * or builds the level from a text resource under Puzzles/: the 3D path clones named template cubes
 * placed by coordinates, and the 2D path clones prefabs on a row, column and depth grid and
 * reshuffles them, for larger boards up to 50 times, looking for a layout with an open matching
 * pair. Update drives the streak countdown, the match timer, effect hiding, pause keys and camera
 * toggling each frame. updateScore and the check and fail methods set the score and end state, and
 * Start saves the chapter and level when the round begins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System;

/// <summary>
/// Static fields outlive scene loads, so Start and createPuzzleFromFile2d reset them for each
/// round, and gameGui points at the newest instance.
/// </summary>
public class GameGUI : MonoBehaviour
{
	/// <summary>
	/// Seed given to UnityEngine.Random.InitState before the 2D board is shuffled, so one seed and
	/// one puzzle file produce the same layout.
	/// </summary>
	public static int skillzRandomSeed;

	/// <summary>
	/// Seconds of unpaused, unfinished play; the countdown and the clear-time bonus both subtract
	/// it from matchTimer.
	/// </summary>
	private float timePlayed = 0.0f;
	/// <summary>
	/// Seconds since the last match; updateScore sets it to zero and Update turns it into the
	/// decaying streak counter.
	/// </summary>
	private float timeSinceMatch = 0.0f;

	/// <summary>
	/// Set to false in Awake and to true only after createPuzzleFromFile2d has built the 2D tiles;
	/// the 3D path in this class never sets it.
	/// </summary>
	public static bool tilesReady = false;
	/// <summary>
	/// Unix time in seconds of the last interstitial, read by SecondsSinceLastInterstitial; at its
	/// default of 0 the gap equals the whole current Unix time.
	/// </summary>
	public static int lastInterstitialTime = 0;

	/// <summary>
	/// When ticked in the inspector, the 2D build ends by fitting the camera to the span of columns
	/// through getPuzzleWidth.
	/// </summary>
	public bool activateChangeCameraSizeMethod;

	//-*****Matching-Puzzle-Mode*****-//

	//The timer for matching type puzzles
	public static int matchTimer = 180; //must be 180 seconds = 3 minutes !!!

	/// <summary>
	/// Becomes completedBonus when checkPuzzleTilesWon2d finds every tile gone.
	/// </summary>
	public static int puzzleClearedBonus = 1000;

	//The streak bonus awarded on top of each match, it falls the longer the player takes
	public static int puzzleStreakBonus = 100;

	//The decay rate for the streak bonus
	public static int puzzleStreakDecay = 25; 

	//Points awarded for finding a match
	public static int puzzleTileAward = 100; 

	//Bonus for each second left at the end of the puzzle
	public static int puzzleTimeBonus = 10; 



	/// <summary>
	/// The time-out branch in Update, checkPuzzleTilesWon2d and timedFailNoMatches each set one of
	/// these true and the other two false; Awake clears all three.
	/// </summary>
	public static bool gameEnded_levelCompleted = false;
	public static bool gameEnded_timeRanOut = false;
	public static bool gameEnded_noMoreMatches = false;
	/// <summary>
	/// Both bonuses stay zero on the time-out and no-match endings; only checkPuzzleTilesWon2d
	/// fills them in.
	/// </summary>
	public static int completedBonus = 0;
	public static int timeBonus = 0;
	public static int finalScore = 0; // completedBonus + timeBonus + playerscore

	/// <summary>
	/// Prefabs for the 2D path, indexed by the fourth field of each tile line; each needs a
	/// TilesScript, since processPuzzleLine2d reads one without adding it.
	/// </summary>
	public GameObject[] tiles;
	private static int SCORE_OFFSET_Y = 25;

	/// <summary>
	/// Set back to 0 when Escape leaves a finished round for MainMenu.
	/// </summary>
	public static int currentChoose = 0;
	/// <summary>
	/// Both start at -1; globalLevel picks the puzzle resource (level 0 loads Puzzles/1), and
	/// globalChapter enables the hide effects above 5 and keys the saved progress.
	/// </summary>
	public static int globalChapter = -1;
	public static int globalLevel = -1;

	/// <summary>
	/// While false, Awake builds nothing and loads the startGame scene on the next frame.
	/// </summary>
	public static bool started = false;

	public static bool isFree = false;

	//Room for all tiles
	public static GameObject[] arrayTiles = new GameObject[500];
	/// <summary>
	/// Number of template slots addTilesToArrayAndScriptToTiles fills in arrayTiles: 54 bamboo, 54
	/// circle, 18 dragon and 54 character cubes at indexes 0 to 179.
	/// </summary>
	public static int totaltiles = 2*90; //must be 180 !!!

	/// <summary>
	/// The first puzzletiles slots hold the current level's tiles; the fixed size of 500 caps how
	/// many tile lines one puzzle file can add.
	/// </summary>
	public static GameObject[] arrayTilesInPuzzle = new GameObject[500];
	/// <summary>
	/// Only an initial value; both puzzle builders set it to 0 and count up as tile lines are read.
	/// </summary>
	public static int puzzletiles = totaltiles; // must be 180 !!!

	/// <summary>
	/// Cleared, with both selection effects hidden, whenever reshuffleTilePositions2d moves tiles.
	/// </summary>
	public static GameObject selectedtile = null;

	// Game specific

	public static bool playedTimeOutSound = false;
	/// <summary>
	/// timedOut and playedTimeOutSound go back to false on every match in updateScore.
	/// </summary>
	public static bool timedOut = false; 
	public static bool gamePlaying = false;
	public static bool gameFinished = false;
	/// <summary>
	/// While gamePaused is set, the clocks and streak stop and Update keeps both cameras switched
	/// off; escPaused is raised here only by the pause keys or by the app going to the background.
	/// </summary>
	public static bool gamePaused = false;
	public static bool escPaused = false;

	/// <summary>
	/// Raised by the ending paths and lowered again by Start and createPuzzleFromFile2d.
	/// </summary>
	public static bool showWin = false;
	public static bool showLose = false;

	public static int totalPoints = 0;
	/// <summary>
	/// Current streak bonus; the 3000 here is replaced by puzzleStreakBonus in Start and then
	/// recomputed on every unpaused frame.
	/// </summary>
	public static int counter = 3000;
	/// <summary>
	/// activetiles counts the filled slots of arrayActiveTilesInPuzzle and is nonzero only inside
	/// reshuffleTilePositions2d; opentiles counts the filled slots of arrayOpenTilesInPuzzle.
	/// </summary>
	private int activetiles = 0;
	private int opentiles = 0;
	/// <summary>
	/// Every ending draws Random.Range(1, 4), whose integer upper bound is exclusive, giving 1, 2
	/// or 3.
	/// </summary>
	public static int starsWon = 0;
	public static float showAdsTime = -1.0f;

	/// <summary>
	/// Read in Awake from the saved timerStateOn value, where 1, also the default, means on.
	/// </summary>
	public static bool enabledTimer;

	/// <summary>
	/// Grid extents: the 2D first pass stores the largest row, column and depth in the file to
	/// centre the tiles, and rearrangeToCenter2d overwrites row and column for small boards.
	/// </summary>
	private int maxTileRow = 0;
	private int maxTileColumn = 0;
	private int maxTileDepth = 0;

	/// <summary>
	/// The hide effects are looked up only when globalChapter is above 5, so for lower chapters
	/// these fields keep whatever they held before.
	/// </summary>
	public static GameObject selectedeffect;
	public static GameObject selectedeffect2;
	public static GameObject circlehideeffect1;
	public static GameObject circlehideeffect2;
	public static GameObject dragonhideeffect1;
	public static GameObject dragonhideeffect2;
	public static GameObject bamboohideeffect1;
	public static GameObject bamboohideeffect2;
	public static GameObject characterhideeffect1;
	public static GameObject characterhideeffect2;
	public static GameObject surprise5effect;
	public static GameObject christmaseffect;
	public static GameObject enchantedeffect;
	public static GameObject dragonringeffect;
	public static GameObject fountaineffect;
	public static GameObject scoreSphere;
	/// <summary>
	/// Each effect group has a showing flag, a delay in seconds and an elapsed time; Update adds
	/// frame time to the elapsed value and hides both objects once it passes the delay, without
	/// clearing the elapsed value itself.
	/// </summary>
	public static bool showingCircleEffect = false;
	public static float hideCircleDelay = 1.0f;
	public static float hideCircleDelayTime = 0.0f;
	public static bool showingDragonEffect = false;
	public static float hideDragonDelay = 1.0f;
	public static float hideDragonDelayTime = 0.0f;
	public static bool showingBambooEffect = false;
	public static float hideBambooDelay = 0.8f;
	public static float hideBambooDelayTime = 0.0f;
	public static bool showingCharacterEffect = false;
	public static float hideCharacterDelay = 1.0f;
	public static float hideCharacterDelayTime = 0.0f;
	/// <summary>
	/// Star thresholds from the puzzle file: star2 and star3 lines store fixed values of 12500 and
	/// 15000 whatever follows the equals sign, while star1 takes the parsed number.
	/// </summary>
	public static int star1Points = 0;
	public static int star2Points = 0;
	public static int star3Points = 0;

	/// <summary>
	/// Field of view read from the last 3D puzzle file, or 73 when the file sets none.
	/// </summary>
	public static float originalFOV = 73.0f;

	//Achievements
	public static int bambooCounter = 1;
	/// <summary>
	/// Achievement counters are reset in Start, bamboo and circle to 1 and the others to 0.
	/// </summary>
	public static int circleCounter = 1;
	public static int redDragonCounter = 0;
	public static int greenDragonCounter = 0;
	public static int blackDragonCounter = 0;
	public static string lastTileMatched = string.Empty;
	public static int sleepingCounter = 0;
	public static bool circleFlushAchieve = false;
	public static bool bambooFlushAchieve = false;
	public static bool showGoogleAchievements = false;

	/// <summary>
	/// Camera controller for the 3D path; cameraFOV and cameraPivotRot lines write into it and
	/// reset its camera, so it must be assigned for any file with those lines.
	/// </summary>
	public JoystickCircle joystickSingle;

	public GameObject joystick;
	public GameObject centroCamera;

	public GUISkin skinIPhone3;
	public GUISkin skinIPhone4;
	/// <summary>
	/// Set in Awake when the screen is wider than 500 pixels; OnGUI uses it to choose between the
	/// two skins.
	/// </summary>
	private bool isIPhone4;

	public static GameGUI gameGui;

	//-- Phone game -- //
	public GameObject scoreCanvas;
	public Text timerText;
	public Text scoreText;
	public Text counterText;
	public Slider streakSlider;
	public SpriteText spriteText;

	public GameObject bambooEffect;
	public GameObject circleEffect;
	public GameObject characterEffect;
	public GameObject dragonEffect;
	public GameObject sleepEffect;

	public GameObject refreshEffect;

	/// <summary>
	/// Looked up by name in Start; Update switches them off during a pause.
	/// </summary>
	GameObject gameCamera;
	GameObject effectCamera;

	/// <summary>
	/// Offsets added to parsed coordinates. The adjustg keys are read only from 3D files, and the
	/// 2D layout uses only adjustX and adjustY.
	/// </summary>
	private float adjustGX = 0.0f;
	private float adjustGY = 0.0f;
	private float adjustGZ = 0.0f;

	private float adjustX = 0.0f;
	private float adjustY = 0.0f;
	private float adjustZ = 0.0f;
	/// <summary>
	/// Resource path of the 2D puzzle, such as Puzzles/12, which changeCameraSize checks to pick a
	/// per-level camera shift.
	/// </summary>
	private string puzzleName = string.Empty;

	/// <summary>
	/// Rotation table for getQuaternionEuler: the letter codes give fixed orientations, and each
	/// angle code sets the X rotation with Y at 180 for the x set or at 90 for the y set.
	/// </summary>
	private Vector3 rotLeftV = new Vector3(0f, 270f, 0f);
	private Vector3 rotRightV = new Vector3(0f, 90f, 0f);
	private Vector3 rotUpV = new Vector3(270f, 0f, 0f);
	private Vector3 rotFrontV = new Vector3(0f, 180f, 0f);
	private Vector3 rotBackV = new Vector3(0f, 0f, 0f);
	private Vector3 rotDownV = new Vector3(90f, 270f, 0f);

	private Vector3 rotAngulom15xV = new Vector3(-15f, 180f, 0f);
	private Vector3 rotAngulom30xV = new Vector3(-30f, 180f, 0f);
	private Vector3 rotAngulom45xV = new Vector3(-45f, 180f, 0f);
	private Vector3 rotAngulom60xV = new Vector3(-60f, 180f, 0f);
	private Vector3 rotAngulom75xV = new Vector3(-75f, 180f, 0f);
	private Vector3 rotAngulom90xV = new Vector3(-90f, 180f, 0f);
	private Vector3 rotAngulom105xV = new Vector3(-105f, 180f, 0f);
	private Vector3 rotAngulom120xV = new Vector3(-120f, 180f, 0f);
	private Vector3 rotAngulom135xV = new Vector3(-135f, 180f, 0f);
	private Vector3 rotAngulom150xV = new Vector3(-150f, 180f, 0f);
	private Vector3 rotAngulom165xV = new Vector3(-165f, 180f, 0f);
	private Vector3 rotAngulom180xV = new Vector3(-180f, 180f, 0f);

	private Vector3 rotAngulo165xV = new Vector3(165f, 180f, 0f);
	private Vector3 rotAngulo150xV = new Vector3(150f, 180f, 0f);
	private Vector3 rotAngulo135xV = new Vector3(135f, 180f, 0f);
	private Vector3 rotAngulo120xV = new Vector3(120f, 180f, 0f);
	private Vector3 rotAngulo105xV = new Vector3(105f, 180f, 0f);
	private Vector3 rotAngulo90xV = new Vector3(90f, 180f, 0f);
	private Vector3 rotAngulo75xV = new Vector3(75f, 180f, 0f);
	private Vector3 rotAngulo60xV = new Vector3(60f, 180f, 0f);
	private Vector3 rotAngulo45xV = new Vector3(45f, 180f, 0f);
	private Vector3 rotAngulo30xV = new Vector3(30f, 180f, 0f);
	private Vector3 rotAngulo15xV = new Vector3(15f, 180f, 0f);
	private Vector3 rotAngulo0xV = new Vector3(0f, 180f, 0f);

	private Vector3 rotAngulom15yV = new Vector3(-15f, 90f, 0f);
	private Vector3 rotAngulom30yV = new Vector3(-30f, 90f, 0f);
	private Vector3 rotAngulom45yV = new Vector3(-45f, 90f, 0f);
	private Vector3 rotAngulom60yV = new Vector3(-60f, 90f, 0f);
	private Vector3 rotAngulom75yV = new Vector3(-75f, 90f, 0f);
	private Vector3 rotAngulom90yV = new Vector3(-90f, 90f, 0f);
	private Vector3 rotAngulom105yV = new Vector3(-105f, 90f, 0f);
	private Vector3 rotAngulom120yV = new Vector3(-120f, 90f, 0f);
	private Vector3 rotAngulom135yV = new Vector3(-135f, 90f, 0f);
	private Vector3 rotAngulom150yV = new Vector3(-150f, 90f, 0f);
	private Vector3 rotAngulom165yV = new Vector3(-165f, 90f, 0f);
	private Vector3 rotAngulom180yV = new Vector3(-180f, 90f, 0f);

	private Vector3 rotAngulo165yV = new Vector3(165f, 90f, 0f);
	private Vector3 rotAngulo150yV = new Vector3(150f, 90f, 0f);
	private Vector3 rotAngulo135yV = new Vector3(135f, 90f, 0f);
	private Vector3 rotAngulo120yV = new Vector3(120f, 90f, 0f);
	private Vector3 rotAngulo105yV = new Vector3(105f, 90f, 0f);
	private Vector3 rotAngulo90yV = new Vector3(90f, 90f, 0f);
	private Vector3 rotAngulo75yV = new Vector3(75f, 90f, 0f);
	private Vector3 rotAngulo60yV = new Vector3(60f, 90f, 0f);
	private Vector3 rotAngulo45yV = new Vector3(45f, 90f, 0f);
	private Vector3 rotAngulo30yV = new Vector3(30f, 90f, 0f);
	private Vector3 rotAngulo15yV = new Vector3(15f, 90f, 0f);
	private Vector3 rotAngulo0yV = new Vector3(0f, 90f, 0f);

	//-- Camera settings --//
	private float cameraFOV = 73.0f;
	/// <summary>
	/// Camera values from 3D puzzle files, passed on to joystickSingle as each line is read.
	/// </summary>
	private Vector3 cameraPivotRot = new Vector3(0f, 0f, 0f);

	//-*****Matching-Puzzle-Mode*****-//
	private GameObject[] arrayActiveTilesInPuzzle = new GameObject[500];
	/// <summary>
	/// arrayActiveTilesInPuzzle is scratch space filled and cleared inside
	/// reshuffleTilePositions2d; arrayOpenTilesInPuzzle holds the open tiles as last collected by
	/// setupOpenTilesArray2d, and the match checks read only that snapshot.
	/// </summary>
	private GameObject[] arrayOpenTilesInPuzzle = new GameObject[500];

	/// <summary>
	/// Builds the level before Start runs. Without started set it only schedules the jump to
	/// startGame; otherwise it caches and hides the effect objects, clears last round's results,
	/// reads the timer setting and builds a 3D or 2D puzzle depending on the active scene name.
	/// </summary>
	public void Awake() {
		isIPhone4 = Screen.width > 500;

		gameGui = this;

		tilesReady = false;
		joystick = GameObject.Find("GuiMenu");
		if (!started) {
			StartCoroutine(LoadStartScene());
		} else {
			if (centroCamera != null) {
				CharacterController cc = (CharacterController)centroCamera.GetComponent(typeof(CharacterController));
				cc.radius = 0.005f;
			}
			
			// GameObject.Find only returns active objects, so each effect is found while still
			// active and switched off right after; from then on only the cached static reference
			// can reach it.
			selectedeffect = GameObject.Find("selectedEffect");
			selectedeffect.SetActive(false);
			
			selectedeffect2 = GameObject.Find("selectedEffect2");
			selectedeffect2.SetActive(false);

			if (globalChapter > 5) {
				characterhideeffect1 = GameObject.Find("characterHideEffect1");
				characterhideeffect1.SetActive(false);
				
				characterhideeffect2 = GameObject.Find("characterHideEffect2");
				characterhideeffect2.SetActive(false);
				
				circlehideeffect1 = GameObject.Find("circleHideEffect1");
				circlehideeffect1.SetActive(false);
				
				circlehideeffect2 = GameObject.Find("circleHideEffect2");
				circlehideeffect2.SetActive(false);
				
				dragonhideeffect1 = GameObject.Find("dragonHideEffect1");
				dragonhideeffect1.SetActive(false);
				
				dragonhideeffect2 = GameObject.Find("dragonHideEffect2");
				dragonhideeffect2.SetActive(false);
				
				bamboohideeffect1 = GameObject.Find("bambooHideEffect1");
				bamboohideeffect1.SetActive(false);
				
				bamboohideeffect2 = GameObject.Find("bambooHideEffect2");
				bamboohideeffect2.SetActive(false);
				
				bamboohideeffect1 = GameObject.Find("bambooHideEffect1s");
				bamboohideeffect1.SetActive(false);
				
				bamboohideeffect2 = GameObject.Find("bambooHideEffect2s");
				bamboohideeffect2.SetActive(false);
			}
			
			// ScoreSphere is optional; when it is absent the field stays null and nothing is
			// hidden.
			scoreSphere = GameObject.Find("ScoreSphere");
			if (scoreSphere != null) {
				scoreSphere.SetActive(false);
			}
			
			// Static results from an earlier round would otherwise carry into this scene.
			gameEnded_levelCompleted = false;
			gameEnded_timeRanOut = false;
			gameEnded_noMoreMatches = false;
			completedBonus = 0;
			timeBonus = 0;
			finalScore = 0;
			star3Points = 0;
			star2Points = 0;

			enabledTimer = SaveGame.SaveGameManager.GetInt("timerStateOn", 1) == 1;


			// Only a scene named GameScene3D gets the 3D build, and any other scene builds the 2D
			// grid. The 3D order matters: the templates must be collected before the file can
			// clone them, and the shuffle then works on those clones.
			if (SceneManager.GetActiveScene().name == "GameScene3D") {
				addTilesToArrayAndScriptToTiles();
				createPuzzleFromFile();
				randomlyRearrangeAllPuzzleTiles();
			} else
			createPuzzleFromFile2d();

			// On screens smaller than 500 by 350 pixels the streak number is drawn at half scale.
			if (Screen.height < 350 && Screen.width < 500) {
				spriteText.customScale = 0.5f;
			}
		}
	}

	IEnumerator LoadStartScene() {
		yield return null;
		SceneManager.LoadScene("startGame");
	}
	
	// Use this for initialization
	public void Start () {
		// Runs after Awake has built the puzzle: starts the music, resets the per-round statics,
		// finds the cameras, saves progress, hides the streak number and shows the starting time,
		// or hides the timer and counter labels when matchTimer is 0.
		MusicEffect.Play (Music.gamemusic);
		playedTimeOutSound = false;
		timedOut = false; 
		gamePlaying = true;
		gameFinished = false;
		gamePaused = false;
		escPaused = false;
		showWin = false;
		showLose = false;
		totalPoints = 0;
		// Starting at the full bonus means a match made right away earns the whole streak bonus.
		counter = GameGUI.puzzleStreakBonus;
		starsWon = 0;
		selectedtile = null;
		bambooCounter = 1;
		circleCounter = 1;
		lastTileMatched = string.Empty;
		redDragonCounter = 0;
		greenDragonCounter = 0;
		blackDragonCounter = 0;
		sleepingCounter = 0;
		bambooFlushAchieve = false;
		circleFlushAchieve = false;
		gameCamera = GameObject.Find("GameCamera");
		effectCamera = GameObject.Find("EffectCamera");
		SaveLastChapterLevel();

		spriteText.gameObject.SetActive (false);

		if (matchTimer == 0) {
			timerText.gameObject.SetActive (false); 
			counterText.gameObject.SetActive (false);
		} else {
			// With matchTimer 180, minutes is 3 and seconds is 180 - 180 = 0, so the label reads
			// 3:00.
			int minutes = Mathf.FloorToInt(matchTimer / 60F);
			int seconds = Mathf.FloorToInt(matchTimer - minutes * 60);
			timerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);
		}
	}

	/// <summary>
	/// Credits one match: adds the current streak counter plus puzzleTileAward, restarts the streak
	/// at full bonus by zeroing timeSinceMatch and clears the time-out flags. Example: a match 1 s
	/// after the previous one, with counter at 75, adds 175 points.
	/// </summary>
	public void updateScore()
	{
		timeSinceMatch = 0.0f;
		totalPoints += counter + puzzleTileAward;
		counter = puzzleStreakBonus;
		timedOut = false;
		playedTimeOutSound = false;
		scoreText.text = totalPoints.ToString();
	}

	public void resetDoubleClickTimer ()
	{
		if (joystickSingle != null)
		{
			joystickSingle.resetDoubleClickTimer ();
		}
	}

	/// <summary>
	/// Colours the slider fill from red to green by fill ratio: red is 1 - value/max and green is
	/// value/max, so 100 of 100 is pure green, 50 gives equal red and green, and 0 is pure red. The
	/// fill is reached as child 0 of child 1, the Fill Area in Unity's default slider layout, so
	/// the slider's hierarchy must keep that order.
	/// </summary>
	public void UpdateSliderColor()
	{
				GameObject fill = streakSlider.transform.GetChild (1).GetChild (0).gameObject;
				Image image = fill.GetComponent<Image> ();

				image.color = new Color (1 - (streakSlider.value / streakSlider.maxValue), streakSlider.value / streakSlider.maxValue, 0);
	}

	/// <summary>
	/// Each frame it advances the clocks, streak and countdown only while the round is neither
	/// finished nor paused, then hides effects whose delay has passed, watches the pause keys,
	/// keeps both cameras off during a pause and returns to MainMenu on Escape once the round is
	/// over.
	/// </summary>
	public void Update()
	{
		//-- Functionality to update timers and counters based on time played --//
		if (!gameFinished && !gamePaused) {
			// Both clocks stop while paused or finished, so paused time counts neither against the
			// countdown nor against the streak.
			timePlayed += Time.deltaTime;
			timeSinceMatch += Time.deltaTime;

			//-- Time --//
			// Gameplay 

			// The streak decay: integer division gives how many seconds the bonus lasts. With
			// bonus 100 and decay 25 that is 4, so the counter falls by 25 points per second.
						float streakSeconds = puzzleStreakBonus / puzzleStreakDecay;

			// percentage is the share of the streak window already used. Example: 2 s after a
			// match with streakSeconds 4, 2 * 100 / 4 = 50 percent. If the decay is larger than the
			// bonus, streakSeconds is 0 and the float division gives infinity, which the clamp below
			// turns into 100.
			float percentage = timeSinceMatch * 100 / streakSeconds;

			if(percentage > 100)
				percentage = 100;

			// The counter is the bonus minus the clamped percentage: with bonus 100, 1 s after a
			// match the percentage is 25 and the counter 75, and from 4 s on it stays at 0.
			counter = puzzleStreakBonus - (int)percentage;

			//-- Updates values textually --//
			spriteText.text = counter.ToString();
			// The slider follows the counter, and UpdateSliderColor then recolours the fill from
			// that value.
			streakSlider.value = counter;
			UpdateSliderColor ();

			// Match timer
			if (matchTimer > 0) {
				// Time left, for example 180 - 104.6 = 75.4 seconds, which the else branch shows
				// as 1:15 (one whole minute, then floor of 15.4).
				float playTimeLeft = matchTimer - timePlayed;

				// Case of the timer hitting zero (end of round/level)
				if (playTimeLeft < 0) {
					// This branch runs on every frame in which gameFinished is still false,
					// writing the same values again; finalScore is just totalPoints because both
					// bonuses are zero.
					gameEnded_levelCompleted = false;
					gameEnded_timeRanOut = true;
					gameEnded_noMoreMatches = false;
					completedBonus = 0;
					timeBonus = 0;
					finalScore = totalPoints + completedBonus + timeBonus;
					starsWon = UnityEngine.Random.Range (1, 4); //1, 2 or 3 stars
					showLose = true;
					timerText.text = "0:00";
				} else {
					// Convert playTimeLeft floats into current minutes,seconds
					var minutes = Mathf.FloorToInt (playTimeLeft / 60F);
					var seconds = Mathf.FloorToInt (playTimeLeft - minutes * 60);
					timerText.text = string.Format ("{0:0}:{1:00}", minutes, seconds);
				}
			}
		}
					
		//Hide character effect when delay passes
		if (showingCharacterEffect) {
			// These delay timers sit outside the pause check, so an effect can still disappear
			// while the game is paused.
			hideCharacterDelayTime += Time.deltaTime;
			if (hideCharacterDelayTime > hideCharacterDelay) {
				showingCharacterEffect = false;
				characterhideeffect1.SetActive(false);
				characterhideeffect2.SetActive(false);
			}
		}
		
		//Hide circle effect when delay passes
		if (showingCircleEffect) {
			hideCircleDelayTime += Time.deltaTime;
			if (hideCircleDelayTime > hideCircleDelay) {
				showingCircleEffect = false;
				circlehideeffect1.SetActive(false);
				circlehideeffect2.SetActive(false);
			}
		}

		//Hide dragon effect when delay passes
		if (showingDragonEffect) {
			hideDragonDelayTime += Time.deltaTime;
			if (hideDragonDelayTime > hideDragonDelay) {
				showingDragonEffect = false;
				dragonhideeffect1.SetActive(false);
				dragonhideeffect2.SetActive(false);
			}
		}
		
		//Hide bamboo effect when delay passes
		if (showingBambooEffect) {
			hideBambooDelayTime += Time.deltaTime;
			if (hideBambooDelayTime > hideBambooDelay) {
				showingBambooEffect = false;
				bamboohideeffect1.SetActive(false);
				bamboohideeffect2.SetActive(false);
			}
		}

		// x is a 20-pixel margin and z is zero, so the test compares Screen.width - 20 with the
		// streak text's x position.
		float x = 20;
		float z = 0;
		
		// Shows counter + 100; with the default tile award of 100 that equals what updateScore
		// would add for a match now, e.g. a counter of 75 shows 175.
		if (Screen.width - x - z != spriteText.position.x) {
			counterText.text = (counter + 100).ToString();
		}

		// Key-up of Escape, Pause or Menu raises escPaused both during play and while gamePaused
		// is set; Update itself never lowers it.
		if (gamePlaying) {
			if (!gamePaused && !escPaused) {
				if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu)) {
					escPaused = true;
				}
			} else {
				if (gamePaused) {
					if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu)) {
						escPaused = true;
					}
				}
			}
		}

		//-- Pause game when not in focus --//
		if (!gameFinished) {
			// Each camera is toggled only when its state differs from the pause state, so
			// SetActive is not called every frame; the null checks cover scenes without these
			// objects.
			if (gameCamera != null) {
				if (gamePaused && gameCamera.activeSelf) {
					gameCamera.SetActive (false);
				} else if (!gamePaused && !gameCamera.activeSelf) {
					gameCamera.SetActive (true);
				}
			}
			
			if (effectCamera != null) {
				if (gamePaused && effectCamera.activeSelf) {
					effectCamera.SetActive (false);
				} else if (!gamePaused && !effectCamera.activeSelf) {
					effectCamera.SetActive (true);
				}
			}
		}

		if (gameFinished) {
			counterText.enabled = false;
		}

		// Leaving uses key-down of Escape here, while pausing reacts to key-up.
		if (gameFinished && Input.GetKeyDown (KeyCode.Escape)) {
			currentChoose = 0;
			SceneManager.LoadScene("MainMenu");
		}
	}

	public void OnApplicationPause(bool paused) {
		// When the app goes to the background mid-game, the pause screen comes up so play does
		// not run on unattended. Coming back leaves the pause screen for the player to close.
		if (paused && gamePlaying && !gamePaused) {
				escPaused = true;
				CPauseMenu.Instance.PauseGame();
		}
	}
	
	/// <summary>
	/// Fills arrayTiles with the 180 named template cubes in a fixed order, bamboo at 0-53, circle
	/// at 54-107, dragons at 108-125 and characters at 126-179, and gives each a TilesScript. The
	/// index in every tile and tilex line of a 3D puzzle file refers to this order, so reordering
	/// these lines changes every 3D level.
	/// </summary>
	public void addTilesToArrayAndScriptToTiles() {
		//Bamboo
		arrayTiles[0] = GameObject.Find("cube_bamboo_1_1"); 
		arrayTiles[1] = GameObject.Find("cube_bamboo_1_2"); 
		arrayTiles[2] = GameObject.Find("cube_bamboo_1_3"); 
		arrayTiles[3] = GameObject.Find("cube_bamboo_1_4"); 
		arrayTiles[4] = GameObject.Find("cube_bamboo_1_5");  
		arrayTiles[5] = GameObject.Find("cube_bamboo_1_6");  
		arrayTiles[6] = GameObject.Find("cube_bamboo_2_1"); 
		arrayTiles[7] = GameObject.Find("cube_bamboo_2_2"); 
		arrayTiles[8] = GameObject.Find("cube_bamboo_2_3"); 
		arrayTiles[9] = GameObject.Find("cube_bamboo_2_4"); 
		arrayTiles[10] = GameObject.Find("cube_bamboo_2_5");  
		arrayTiles[11] = GameObject.Find("cube_bamboo_2_6");  
		arrayTiles[12] = GameObject.Find("cube_bamboo_3_1"); 
		arrayTiles[13] = GameObject.Find("cube_bamboo_3_2"); 
		arrayTiles[14] = GameObject.Find("cube_bamboo_3_3"); 
		arrayTiles[15] = GameObject.Find("cube_bamboo_3_4"); 
		arrayTiles[16] = GameObject.Find("cube_bamboo_3_5");  
		arrayTiles[17] = GameObject.Find("cube_bamboo_3_6"); 
		arrayTiles[18] = GameObject.Find("cube_bamboo_4_1"); 
		arrayTiles[19] = GameObject.Find("cube_bamboo_4_2"); 
		arrayTiles[20] = GameObject.Find("cube_bamboo_4_3"); 
		arrayTiles[21] = GameObject.Find("cube_bamboo_4_4"); 
		arrayTiles[22] = GameObject.Find("cube_bamboo_4_5");  
		arrayTiles[23] = GameObject.Find("cube_bamboo_4_6"); 
		arrayTiles[24] = GameObject.Find("cube_bamboo_5_1"); 
		arrayTiles[25] = GameObject.Find("cube_bamboo_5_2"); 
		arrayTiles[26] = GameObject.Find("cube_bamboo_5_3"); 
		arrayTiles[27] = GameObject.Find("cube_bamboo_5_4"); 
		arrayTiles[28] = GameObject.Find("cube_bamboo_5_5");  
		arrayTiles[29] = GameObject.Find("cube_bamboo_5_6"); 
		arrayTiles[30] = GameObject.Find("cube_bamboo_6_1"); 
		arrayTiles[31] = GameObject.Find("cube_bamboo_6_2"); 
		arrayTiles[32] = GameObject.Find("cube_bamboo_6_3"); 
		arrayTiles[33] = GameObject.Find("cube_bamboo_6_4"); 
		arrayTiles[34] = GameObject.Find("cube_bamboo_6_5");  
		arrayTiles[35] = GameObject.Find("cube_bamboo_6_6"); 
		arrayTiles[36] = GameObject.Find("cube_bamboo_7_1"); 
		arrayTiles[37] = GameObject.Find("cube_bamboo_7_2"); 
		arrayTiles[38] = GameObject.Find("cube_bamboo_7_3"); 
		arrayTiles[39] = GameObject.Find("cube_bamboo_7_4"); 
		arrayTiles[40] = GameObject.Find("cube_bamboo_7_5");  
		arrayTiles[41] = GameObject.Find("cube_bamboo_7_6"); 
		arrayTiles[42] = GameObject.Find("cube_bamboo_8_1"); 
		arrayTiles[43] = GameObject.Find("cube_bamboo_8_2"); 
		arrayTiles[44] = GameObject.Find("cube_bamboo_8_3"); 
		arrayTiles[45] = GameObject.Find("cube_bamboo_8_4"); 
		arrayTiles[46] = GameObject.Find("cube_bamboo_8_5");  
		arrayTiles[47] = GameObject.Find("cube_bamboo_8_6"); 
		arrayTiles[48] = GameObject.Find("cube_bamboo_9_1"); 
		arrayTiles[49] = GameObject.Find("cube_bamboo_9_2"); 
		arrayTiles[50] = GameObject.Find("cube_bamboo_9_3"); 
		arrayTiles[51] = GameObject.Find("cube_bamboo_9_4"); 
		arrayTiles[52] = GameObject.Find("cube_bamboo_9_5");  
		arrayTiles[53] = GameObject.Find("cube_bamboo_9_6"); 
		
		//Circle
		arrayTiles[54] = GameObject.Find("cube_circle_1_1"); 
		arrayTiles[55] = GameObject.Find("cube_circle_1_2"); 
		arrayTiles[56] = GameObject.Find("cube_circle_1_3"); 
		arrayTiles[57] = GameObject.Find("cube_circle_1_4"); 
		arrayTiles[58] = GameObject.Find("cube_circle_1_5");  
		arrayTiles[59] = GameObject.Find("cube_circle_1_6");  
		arrayTiles[60] = GameObject.Find("cube_circle_2_1"); 
		arrayTiles[61] = GameObject.Find("cube_circle_2_2"); 
		arrayTiles[62] = GameObject.Find("cube_circle_2_3"); 
		arrayTiles[63] = GameObject.Find("cube_circle_2_4"); 
		arrayTiles[64] = GameObject.Find("cube_circle_2_5");  
		arrayTiles[65] = GameObject.Find("cube_circle_2_6");  
		arrayTiles[66] = GameObject.Find("cube_circle_3_1"); 
		arrayTiles[67] = GameObject.Find("cube_circle_3_2"); 
		arrayTiles[68] = GameObject.Find("cube_circle_3_3"); 
		arrayTiles[69] = GameObject.Find("cube_circle_3_4"); 
		arrayTiles[70] = GameObject.Find("cube_circle_3_5");  
		arrayTiles[71] = GameObject.Find("cube_circle_3_6");  
		arrayTiles[72] = GameObject.Find("cube_circle_4_1"); 
		arrayTiles[73] = GameObject.Find("cube_circle_4_2"); 
		arrayTiles[74] = GameObject.Find("cube_circle_4_3"); 
		arrayTiles[75] = GameObject.Find("cube_circle_4_4"); 
		arrayTiles[76] = GameObject.Find("cube_circle_4_5");  
		arrayTiles[77] = GameObject.Find("cube_circle_4_6");  
		arrayTiles[78] = GameObject.Find("cube_circle_5_1"); 
		arrayTiles[79] = GameObject.Find("cube_circle_5_2"); 
		arrayTiles[80] = GameObject.Find("cube_circle_5_3"); 
		arrayTiles[81] = GameObject.Find("cube_circle_5_4"); 
		arrayTiles[82] = GameObject.Find("cube_circle_5_5");  
		arrayTiles[83] = GameObject.Find("cube_circle_5_6");  
		arrayTiles[84] = GameObject.Find("cube_circle_6_1"); 
		arrayTiles[85] = GameObject.Find("cube_circle_6_2"); 
		arrayTiles[86] = GameObject.Find("cube_circle_6_3"); 
		arrayTiles[87] = GameObject.Find("cube_circle_6_4"); 
		arrayTiles[88] = GameObject.Find("cube_circle_6_5");  
		arrayTiles[89] = GameObject.Find("cube_circle_6_6");  
		arrayTiles[90] = GameObject.Find("cube_circle_7_1"); 
		arrayTiles[91] = GameObject.Find("cube_circle_7_2"); 
		arrayTiles[92] = GameObject.Find("cube_circle_7_3"); 
		arrayTiles[93] = GameObject.Find("cube_circle_7_4"); 
		arrayTiles[94] = GameObject.Find("cube_circle_7_5");  
		arrayTiles[95] = GameObject.Find("cube_circle_7_6"); 
		arrayTiles[96] = GameObject.Find("cube_circle_8_1"); 
		arrayTiles[97] = GameObject.Find("cube_circle_8_2"); 
		arrayTiles[98] = GameObject.Find("cube_circle_8_3"); 
		arrayTiles[99] = GameObject.Find("cube_circle_8_4"); 
		arrayTiles[100] = GameObject.Find("cube_circle_8_5");  
		arrayTiles[101] = GameObject.Find("cube_circle_8_6"); 
		arrayTiles[102] = GameObject.Find("cube_circle_9_1"); 
		arrayTiles[103] = GameObject.Find("cube_circle_9_2"); 
		arrayTiles[104] = GameObject.Find("cube_circle_9_3"); 
		arrayTiles[105] = GameObject.Find("cube_circle_9_4"); 
		arrayTiles[106] = GameObject.Find("cube_circle_9_5");  
		arrayTiles[107] = GameObject.Find("cube_circle_9_6");  
		
		//Dragon
		arrayTiles[108] = GameObject.Find("cube_dragons_1_1"); 
		arrayTiles[109] = GameObject.Find("cube_dragons_1_2"); 
		arrayTiles[110] = GameObject.Find("cube_dragons_1_3"); 
		arrayTiles[111] = GameObject.Find("cube_dragons_1_4"); 
		arrayTiles[112] = GameObject.Find("cube_dragons_1_5");  
		arrayTiles[113] = GameObject.Find("cube_dragons_1_6");  
		arrayTiles[114] = GameObject.Find("cube_dragons_2_1"); 
		arrayTiles[115] = GameObject.Find("cube_dragons_2_2"); 
		arrayTiles[116] = GameObject.Find("cube_dragons_2_3"); 
		arrayTiles[117] = GameObject.Find("cube_dragons_2_4"); 
		arrayTiles[118] = GameObject.Find("cube_dragons_2_5");  
		arrayTiles[119] = GameObject.Find("cube_dragons_2_6");  
		arrayTiles[120] = GameObject.Find("cube_dragons_3_1"); 
		arrayTiles[121] = GameObject.Find("cube_dragons_3_2"); 
		arrayTiles[122] = GameObject.Find("cube_dragons_3_3"); 
		arrayTiles[123] = GameObject.Find("cube_dragons_3_4"); 
		arrayTiles[124] = GameObject.Find("cube_dragons_3_5");  
		arrayTiles[125] = GameObject.Find("cube_dragons_3_6");  
		
		//Chinese Character
		arrayTiles[126] = GameObject.Find("cube_character_1_1"); 
		arrayTiles[127] = GameObject.Find("cube_character_1_2"); 
		arrayTiles[128] = GameObject.Find("cube_character_1_3"); 
		arrayTiles[129] = GameObject.Find("cube_character_1_4"); 
		arrayTiles[130] = GameObject.Find("cube_character_1_5");  
		arrayTiles[131] = GameObject.Find("cube_character_1_6"); 
		arrayTiles[132] = GameObject.Find("cube_character_2_1"); 
		arrayTiles[133] = GameObject.Find("cube_character_2_2"); 
		arrayTiles[134] = GameObject.Find("cube_character_2_3"); 
		arrayTiles[135] = GameObject.Find("cube_character_2_4"); 
		arrayTiles[136] = GameObject.Find("cube_character_2_5");  
		arrayTiles[137] = GameObject.Find("cube_character_2_6");  
		arrayTiles[138] = GameObject.Find("cube_character_3_1"); 
		arrayTiles[139] = GameObject.Find("cube_character_3_2"); 
		arrayTiles[140] = GameObject.Find("cube_character_3_3"); 
		arrayTiles[141] = GameObject.Find("cube_character_3_4"); 
		arrayTiles[142] = GameObject.Find("cube_character_3_5");  
		arrayTiles[143] = GameObject.Find("cube_character_3_6");  
		arrayTiles[144] = GameObject.Find("cube_character_4_1"); 
		arrayTiles[145] = GameObject.Find("cube_character_4_2"); 
		arrayTiles[146] = GameObject.Find("cube_character_4_3"); 
		arrayTiles[147] = GameObject.Find("cube_character_4_4"); 
		arrayTiles[148] = GameObject.Find("cube_character_4_5");  
		arrayTiles[149] = GameObject.Find("cube_character_4_6"); 
		arrayTiles[150] = GameObject.Find("cube_character_5_1"); 
		arrayTiles[151] = GameObject.Find("cube_character_5_2"); 
		arrayTiles[152] = GameObject.Find("cube_character_5_3"); 
		arrayTiles[153] = GameObject.Find("cube_character_5_4"); 
		arrayTiles[154] = GameObject.Find("cube_character_5_5");  
		arrayTiles[155] = GameObject.Find("cube_character_5_6"); 
		arrayTiles[156] = GameObject.Find("cube_character_6_1"); 
		arrayTiles[157] = GameObject.Find("cube_character_6_2"); 
		arrayTiles[158] = GameObject.Find("cube_character_6_3"); 
		arrayTiles[159] = GameObject.Find("cube_character_6_4"); 
		arrayTiles[160] = GameObject.Find("cube_character_6_5");  
		arrayTiles[161] = GameObject.Find("cube_character_6_6"); 
		arrayTiles[162] = GameObject.Find("cube_character_7_1"); 
		arrayTiles[163] = GameObject.Find("cube_character_7_2"); 
		arrayTiles[164] = GameObject.Find("cube_character_7_3"); 
		arrayTiles[165] = GameObject.Find("cube_character_7_4"); 
		arrayTiles[166] = GameObject.Find("cube_character_7_5");  
		arrayTiles[167] = GameObject.Find("cube_character_7_6"); 
		arrayTiles[168] = GameObject.Find("cube_character_8_1"); 
		arrayTiles[169] = GameObject.Find("cube_character_8_2"); 
		arrayTiles[170] = GameObject.Find("cube_character_8_3"); 
		arrayTiles[171] = GameObject.Find("cube_character_8_4"); 
		arrayTiles[172] = GameObject.Find("cube_character_8_5");  
		arrayTiles[173] = GameObject.Find("cube_character_8_6"); 
		arrayTiles[174] = GameObject.Find("cube_character_9_1"); 
		arrayTiles[175] = GameObject.Find("cube_character_9_2"); 
		arrayTiles[176] = GameObject.Find("cube_character_9_3"); 
		arrayTiles[177] = GameObject.Find("cube_character_9_4"); 
		arrayTiles[178] = GameObject.Find("cube_character_9_5");  
		arrayTiles[179] = GameObject.Find("cube_character_9_6");  
		
		// GameObject.Find returns null for a missing or inactive name and AddComponent on null
		// throws, so all 180 names must exist and be active when Awake runs.
		for (int i = 0; i < totaltiles; i++) {
			GameObject currentTile = arrayTiles[i];
			
			//Tile script
			currentTile.AddComponent<TilesScript>();
		}

		// Chapter 1, level 19 swaps the material of every template before any clone is made, so
		// the clones are created with it.
		if (globalChapter == 1 && globalLevel == 19) {
			changeToChristmasShader();
		}
	}

	/// <summary>
	/// Loads Materials/Tile_Arcoiris from Resources and assigns it to each of the 180 templates.
	/// </summary>
	public void changeToChristmasShader() {
		Material enchantedMat = (Material)Resources.Load("Materials/Tile_Arcoiris");
		for (int i = 0; i < totaltiles; i++) {
			GameObject snowmanTile = arrayTiles[i];
			snowmanTile.GetComponent<Renderer>().material = enchantedMat;
		}
	}

	/// <summary>
	/// Deactivates the 180 templates; Instantiate copies that inactive state, which is why clones
	/// are switched on afterwards.
	/// </summary>
	public void hideAllTiles() {
		for (int i = 0; i < totaltiles; i++)
		{
			GameObject currentTile = arrayTiles[i];
			currentTile.SetActive(false);
		}
	}

	//-*****Matching-Puzzle-Mode*****-//
	public void addAllTilesToPuzzle() {
		// Puts every template directly into the puzzle list, overwriting the first 180 slots, and
		// sets puzzletiles to 180.
		for(int i = 0; i < totaltiles; i++)
		{
			GameObject currentTile = arrayTiles[i];
			
			arrayTilesInPuzzle[i] = currentTile;
		}
		
		puzzletiles = totaltiles;
	}

	//-*****Matching-Puzzle-Mode*****-//
	public void randomlyRearrangeAllPuzzleTiles() {
		//Loop through puzzle tiles and swap positions (we can reshuffle by 
		//randomly swapping locations)
		for(int i = 0; i < puzzletiles; i++)
		{
			// Runs puzzletiles random swaps of position and rotation; both indexes may be equal,
			// which leaves that pass unchanged. TilesScript fields are not touched here.
			int randomTile1 = UnityEngine.Random.Range(0, puzzletiles);
			int randomTile2 = UnityEngine.Random.Range(0, puzzletiles);
			
			GameObject go1 = arrayTilesInPuzzle[randomTile1];
			GameObject go2 = arrayTilesInPuzzle[randomTile2];
			
			Vector3 tempVector;
			Quaternion tempRuaternion;
			
			//Save current pos/rot
			tempVector = go1.transform.position;
			tempRuaternion = go1.transform.rotation;
			
			//Make go1 = go2 pos/rot
			go1.transform.position = go2.transform.position;
			go1.transform.rotation = go2.transform.rotation;
			
			//Make go2 = previous pos/rot
			go2.transform.position = tempVector;
			go2.transform.rotation = tempRuaternion;
		}
	}

	/// <summary>
	/// Linear search by reference over the current puzzle tiles, so its cost grows with
	/// puzzletiles.
	/// </summary>
	public bool puzzleHasGameObject(GameObject go)
	{
		for(int i = 0; i < puzzletiles; i++)
		{
			if(go.Equals(arrayTilesInPuzzle[i]))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Deactivates templates that are not in the puzzle list and adds a TilesScript to those that
	/// are; with the membership search inside the loop the work is quadratic in tile count.
	/// </summary>
	public void hideAllUnusedTiles()
	{
		for(int i = 0; i < totaltiles; i++)
		{
			//Hide all tiles in the larger array arrayTiles
			//except the tiles in the puzzle
			GameObject currentTile = arrayTiles[i];
			
			if(!puzzleHasGameObject(currentTile))
			{
				currentTile.SetActive(false);
			} else {
				currentTile.AddComponent<TilesScript>();
			}
		}
	}

	//-*****Matching-Puzzle-Mode*****-//
	public void hideAllPuzzleTiles() {
		// Deactivates each tile of the current puzzle; templates outside the list are left alone.
		for(int i = 0; i < puzzletiles; i++)
		{
			GameObject currentTile = arrayTilesInPuzzle[i];
			currentTile.SetActive(false);
		}
	}

	public void showAllPuzzleTiles() {
		for(int i = 0; i < puzzletiles; i++)
		{
			GameObject currentTile = arrayTilesInPuzzle[i];
			currentTile.SetActive(true);
		}
	}

	/// <summary>
	/// Switches on the clones made by processPuzzleLine and cuts each name at its first '(' so
	/// "cube_bamboo_1_1(Clone)" becomes "cube_bamboo_1_1" again. Each name must contain '(':
	/// IndexOf gives -1 otherwise and Substring throws.
	/// </summary>
	public void removeCloneAndShowAllPuzzleTiles() {
		for(int i = 0; i < puzzletiles; i++)
		{
			GameObject currentTile = arrayTilesInPuzzle[i];
			//Remove "(Clone)" from tile name
			currentTile.name = currentTile.name.Substring (0, currentTile.name.IndexOf ("("));
			currentTile.SetActive (true);
		}
	}
	
	/// <summary>
	/// Returns as soon as any puzzle tile is still active; only when all are inactive are the stars
	/// drawn and showWin raised. Unlike checkPuzzleTilesWon2d it sets no bonus, final score or end
	/// flag.
	/// </summary>
	public void checkPuzzleTilesWon()
	{
		for(int i = 0; i < puzzletiles; i++)
		{
			GameObject go = arrayTilesInPuzzle[i];
			
			if(go.activeSelf)
			{
				return;
			}
		}

		starsWon = UnityEngine.Random.Range (1, 4); //1, 2 or 3 stars
		showWin = true;
	}

	/// <summary>
	/// Runs for every GUI event and applies the skin chosen in Awake.
	/// </summary>
	public void OnGUI(){
		GUI.skin = isIPhone4 ? skinIPhone4 : skinIPhone3;
	}
	
	//-****-//
	public Quaternion getQuaternionEuler(string r) {
		// Maps the rotation code of a 3D tile line to a rotation: "-45x" gives Euler(-45, 180, 0)
		// and "90y" gives Euler(90, 90, 0). Codes must match exactly, case included; anything else
		// returns the identity rotation.
		switch (r) {
		case "L":
			return Quaternion.Euler(rotLeftV.x, rotLeftV.y, rotLeftV.z);
		case "R":
			return Quaternion.Euler(rotRightV.x, rotRightV.y, rotRightV.z);
		case "F":
			return Quaternion.Euler(rotFrontV.x, rotFrontV.y, rotFrontV.z);
		case "B":
			return Quaternion.Euler(rotBackV.x, rotBackV.y, rotBackV.z);
		case "U":
			return Quaternion.Euler(rotUpV.x, rotUpV.y, rotUpV.z);
		case "D":
			return Quaternion.Euler(rotDownV.x, rotDownV.y, rotDownV.z);
			
		case "-15x":
			return Quaternion.Euler(rotAngulom15xV.x, rotAngulom15xV.y, rotAngulom15xV.z);
		case "-30x":
			return Quaternion.Euler(rotAngulom30xV.x, rotAngulom30xV.y, rotAngulom30xV.z);
		case "-45x":
			return Quaternion.Euler(rotAngulom45xV.x, rotAngulom45xV.y, rotAngulom45xV.z);
		case "-60x":
			return Quaternion.Euler(rotAngulom60xV.x, rotAngulom60xV.y, rotAngulom60xV.z);
		case "-75x":
			return Quaternion.Euler(rotAngulom75xV.x, rotAngulom75xV.y, rotAngulom75xV.z);
		case "-90x":
			return Quaternion.Euler(rotAngulom90xV.x, rotAngulom90xV.y, rotAngulom90xV.z);
		case "-105x":
			return Quaternion.Euler(rotAngulom105xV.x, rotAngulom105xV.y, rotAngulom105xV.z);
		case "-120x":
			return Quaternion.Euler(rotAngulom120xV.x, rotAngulom120xV.y, rotAngulom120xV.z);
		case "-135x":
			return Quaternion.Euler(rotAngulom135xV.x, rotAngulom135xV.y, rotAngulom135xV.z);
		case "-150x":
			return Quaternion.Euler(rotAngulom150xV.x, rotAngulom150xV.y, rotAngulom150xV.z);
		case "-165x":
			return Quaternion.Euler(rotAngulom165xV.x, rotAngulom165xV.y, rotAngulom165xV.z);
		case "-180x":
			return Quaternion.Euler(rotAngulom180xV.x, rotAngulom180xV.y, rotAngulom180xV.z);
			
		case "165x":
			return Quaternion.Euler(rotAngulo165xV.x, rotAngulo165xV.y, rotAngulo165xV.z);
		case "150x":
			return Quaternion.Euler(rotAngulo150xV.x, rotAngulo150xV.y, rotAngulo150xV.z);
		case "135x":
			return Quaternion.Euler(rotAngulo135xV.x, rotAngulo135xV.y, rotAngulo135xV.z);
		case "120x":
			return Quaternion.Euler(rotAngulo120xV.x, rotAngulo120xV.y, rotAngulo120xV.z);
		case "105x":
			return Quaternion.Euler(rotAngulo105xV.x, rotAngulo105xV.y, rotAngulo105xV.z);
		case "90x":
			return Quaternion.Euler(rotAngulo90xV.x, rotAngulo90xV.y, rotAngulo90xV.z);
		case "75x":
			return Quaternion.Euler(rotAngulo75xV.x, rotAngulo75xV.y, rotAngulo75xV.z);
		case "60x":
			return Quaternion.Euler(rotAngulo60xV.x, rotAngulo60xV.y, rotAngulo60xV.z);
		case "45x":
			return Quaternion.Euler(rotAngulo45xV.x, rotAngulo45xV.y, rotAngulo45xV.z);
		case "30x":
			return Quaternion.Euler(rotAngulo30xV.x, rotAngulo30xV.y, rotAngulo30xV.z);
		case "15x":
			return Quaternion.Euler(rotAngulo15xV.x, rotAngulo15xV.y, rotAngulo15xV.z);
		case "0x":
			return Quaternion.Euler(rotAngulo0xV.x, rotAngulo0xV.y, rotAngulo0xV.z);
			
		case "-15y":
			return Quaternion.Euler(rotAngulom15yV.x, rotAngulom15yV.y, rotAngulom15yV.z);
		case "-30y":
			return Quaternion.Euler(rotAngulom30yV.x, rotAngulom30yV.y, rotAngulom30yV.z);
		case "-45y":
			return Quaternion.Euler(rotAngulom45yV.x, rotAngulom45yV.y, rotAngulom45yV.z);
		case "-60y":
			return Quaternion.Euler(rotAngulom60yV.x, rotAngulom60yV.y, rotAngulom60yV.z);
		case "-75y":
			return Quaternion.Euler(rotAngulom75yV.x, rotAngulom75yV.y, rotAngulom75yV.z);
		case "-90y":
			return Quaternion.Euler(rotAngulom90yV.x, rotAngulom90yV.y, rotAngulom90yV.z);
		case "-105y":
			return Quaternion.Euler(rotAngulom105yV.x, rotAngulom105yV.y, rotAngulom105yV.z);
		case "-120y":
			return Quaternion.Euler(rotAngulom120yV.x, rotAngulom120yV.y, rotAngulom120yV.z);
		case "-135y":
			return Quaternion.Euler(rotAngulom135yV.x, rotAngulom135yV.y, rotAngulom135yV.z);
		case "-150y":
			return Quaternion.Euler(rotAngulom150yV.x, rotAngulom150yV.y, rotAngulom150yV.z);
		case "-165y":
			return Quaternion.Euler(rotAngulom165yV.x, rotAngulom165yV.y, rotAngulom165yV.z);
		case "-180y":
			return Quaternion.Euler(rotAngulom180yV.x, rotAngulom180yV.y, rotAngulom180yV.z);
			
		case "165y":
			return Quaternion.Euler(rotAngulo165yV.x, rotAngulo165yV.y, rotAngulo165yV.z);
		case "150y":
			return Quaternion.Euler(rotAngulo150yV.x, rotAngulo150yV.y, rotAngulo150yV.z);
		case "135y":
			return Quaternion.Euler(rotAngulo135yV.x, rotAngulo135yV.y, rotAngulo135yV.z);
		case "120y":
			return Quaternion.Euler(rotAngulo120yV.x, rotAngulo120yV.y, rotAngulo120yV.z);
		case "105y":
			return Quaternion.Euler(rotAngulo105yV.x, rotAngulo105yV.y, rotAngulo105yV.z);
		case "90y":
			return Quaternion.Euler(rotAngulo90yV.x, rotAngulo90yV.y, rotAngulo90yV.z);
		case "75y":
			return Quaternion.Euler(rotAngulo75yV.x, rotAngulo75yV.y, rotAngulo75yV.z);
		case "60y":
			return Quaternion.Euler(rotAngulo60yV.x, rotAngulo60yV.y, rotAngulo60yV.z);
		case "45y":
			return Quaternion.Euler(rotAngulo45yV.x, rotAngulo45yV.y, rotAngulo45yV.z);
		case "30y":
			return Quaternion.Euler(rotAngulo30yV.x, rotAngulo30yV.y, rotAngulo30yV.z);
		case "15y":
			return Quaternion.Euler(rotAngulo15yV.x, rotAngulo15yV.y, rotAngulo15yV.z);
		case "0y":
			return Quaternion.Euler(rotAngulo0yV.x, rotAngulo0yV.y, rotAngulo0yV.z);
		default:
			return Quaternion.Euler(0f, 0f, 0f);
		}
	}
	
	public void setPuzzleTileRotation(GameObject go, string r) {
		go.transform.rotation = getQuaternionEuler(r);
	}
	
	/// <summary>
	/// Expects a bracketed triple such as "(10,20,30)": the first and last characters are cut off,
	/// the rest is split on commas and parsed with the invariant culture, so '.' is the decimal
	/// mark on any device locale. Fewer than three parts throws IndexOutOfRangeException, and a
	/// string shorter than two characters makes Substring throw.
	/// </summary>
	public Quaternion parseQuaternionFromEulerString(string sourceString) {
		string temp = sourceString.Substring(1, sourceString.Length - 2);
		Vector3 vector;
		
		string[] items = temp.Split(","[0]);
		
		vector.x = float.Parse(items[0], System.Globalization.CultureInfo.InvariantCulture);
		vector.y = float.Parse(items[1], System.Globalization.CultureInfo.InvariantCulture);
		vector.z = float.Parse(items[2], System.Globalization.CultureInfo.InvariantCulture);
		
		return Quaternion.Euler(vector.x, vector.y, vector.z);
	}
	
	/// <summary>
	/// Same bracket format, but each coordinate gets its adjust and adjustG offsets added before
	/// the 0.179 scale, so offsets are in file units. Example: "(10,0,5)" with adjustX 1 and
	/// adjustGX 0 gives x = 11 * 0.179 = 1.969.
	/// </summary>
	public Vector3 parseVector3FromString(string sourceString) {
		string temp = sourceString.Substring(1, sourceString.Length - 2);
		Vector3 vector;
		
		float multiplier = 0.179f;

		string[] items = temp.Split(","[0]);
		
		vector.x = float.Parse(items[0], System.Globalization.CultureInfo.InvariantCulture) + adjustX + adjustGX;
		vector.y = float.Parse(items[1], System.Globalization.CultureInfo.InvariantCulture) + adjustY + adjustGY;
		vector.z = float.Parse(items[2], System.Globalization.CultureInfo.InvariantCulture) + adjustZ + adjustGZ;
		
		vector.x *= multiplier;
		vector.y *= multiplier;
		vector.z *= multiplier;
		
		return vector;
	}
	
	/// <summary>
	/// Same parsing without the scale; it serves cameraPivotRot, so the current adjust offsets are
	/// added to those angles as well.
	/// </summary>
	public Vector3 parseVector3FromStringNoMultiplier(string sourceString) {
		string temp = sourceString.Substring(1, sourceString.Length - 2);
		Vector3 vector;
		
		string[] items = temp.Split(","[0]);
		
		vector.x = float.Parse(items[0], System.Globalization.CultureInfo.InvariantCulture) + adjustX + adjustGX;
		vector.y = float.Parse(items[1], System.Globalization.CultureInfo.InvariantCulture) + adjustY + adjustGY;
		vector.z = float.Parse(items[2], System.Globalization.CultureInfo.InvariantCulture) + adjustZ + adjustGZ;
		
		return vector;
	}
	
	public void setPuzzleTilePosition(GameObject go, string pos) {
		go.transform.position = parseVector3FromString(pos);
	}
	
	/// <summary>
	/// Handles one line of a 3D puzzle file in "key = value" form. Lines without '=', or starting
	/// with it, are skipped and unknown keys are ignored. Trimming strips a carriage return left by
	/// splitting Windows line ends on '\n'. Positions are computed when a tile line is read, so
	/// adjust lines affect only the tile lines that follow them.
	/// </summary>
	public void processPuzzleLine(string puzzleLine) {
		if (puzzleLine.IndexOf ("=") > 0) {
			string variable = puzzleLine.Substring (0, puzzleLine.IndexOf ("=")).Trim ();
			string value = puzzleLine.Substring (puzzleLine.IndexOf ("=") + 1).Trim ();

			switch (variable) {
			// "tile = index|(x,y,z)|code" clones arrayTiles[index] at the scaled position with a
			// named rotation, and tilex takes a numeric Euler triple instead. Splitting on '|'
			// leaves the commas inside the brackets intact. Each line takes the next slot, and a
			// write past slot 499 throws.
			case "tile":
				string[] items = value.Split ("|" [0]);
				int arrayIndex = int.Parse (items [0]);
				string vectorPosition = items [1];
				string vectorRotation = items [2];

				arrayTilesInPuzzle [puzzletiles] = Instantiate (arrayTiles [arrayIndex],
				                                                parseVector3FromString (vectorPosition),
				                                                getQuaternionEuler (vectorRotation));
				puzzletiles++;
				
                break;
            case "tilex":
                string[] items2 = value.Split ("|" [0]);
                int arrayIndex2 = int.Parse (items2 [0]);
                string vectorPosition2 = items2 [1];
                string vectorRotation2 = items2 [2];

                arrayTilesInPuzzle [puzzletiles] = Instantiate (arrayTiles [arrayIndex2],
                                                                parseVector3FromString (vectorPosition2),
                                                                parseQuaternionFromEulerString (vectorRotation2));
                puzzletiles++;

                break;
            case "adjustx":
                adjustX = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "adjusty":
                adjustY = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                // adjusty is stored 0.1 below the file value, so 0.5 becomes 0.4.
                adjustY = adjustY - 0.1f;
                break;
            case "adjustz":
                adjustZ = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "adjustgx":
                adjustGX = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "adjustgy":
                adjustGY = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "adjustgz":
                adjustGZ = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            // Stores the value as both cameraFOV and originalFOV and applies it to joystickSingle
            // right away.
            case "cameraFOV":
                cameraFOV = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                originalFOV = cameraFOV;
                joystickSingle.cameraFOV = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                joystickSingle.ResetFieldOfView();
                break;
            case "cameraPivotRot":
                cameraPivotRot = parseVector3FromStringNoMultiplier (value);
                joystickSingle.cameraPivotRot = parseVector3FromStringNoMultiplier (value);
                joystickSingle.ResetCamera();
                break;
            case "star3":
                star3Points = 15000;
                break;
            case "star2":
                star2Points = 12500;
                break;
            case "star1":
                star1Points = int.Parse (value);
                break;
            default:
                break;
			}
		}
	}

	/// <summary>
	/// Loads Puzzles/&lt;globalLevel+1&gt; as a TextAsset (level 4 reads Puzzles/5), hides the
	/// templates and rebuilds the puzzle list from the file's lines; a missing resource leaves zero
	/// puzzle tiles. arrayTiles must already be filled, since tile lines clone from it.
	/// </summary>
	public void createPuzzleFromFile() {
		string puzzleString = "Puzzles/" + (globalLevel + 1);

		TextAsset txtAsset = (TextAsset) Resources.Load (puzzleString);

		// Resetting the count first makes the tile lines fill the list from slot 0.
		puzzletiles = 0;
		hideAllTiles();
		
		if (txtAsset != null) {
			string[] puzzleCommands = txtAsset.text.Split("\n"[0]);
			
			int i = 0;
			for (i = 0; i < puzzleCommands.Length; i++) {
				processPuzzleLine(puzzleCommands[i]);
			}
		}

		// Copies the FOV again so the instance default of 73 applies when the file has no
		// cameraFOV line, instead of a value left from an earlier level.
		originalFOV = cameraFOV;
		
		removeCloneAndShowAllPuzzleTiles();
	}

    /// <summary>
    /// Only switches the clones on; processPuzzleLine2d already cut their names.
    /// </summary>
    public void removeCloneAndShowAllPuzzleTiles2d() {
        for (int i = 0; i < puzzletiles; i++) {
            GameObject currentTile = arrayTilesInPuzzle[i];
            currentTile.SetActive (true);
        }
    }

    /// <summary>
    /// Destroys every puzzle tile and ends the round as won, with stars but without bonuses or end
    /// flags; Destroy takes effect at the end of the frame.
    /// </summary>
    public void destroyPuzzleWithoutPlaying2d() {
        for (int i = 0; i < puzzletiles; i++) {
            GameObject currentTile = arrayTilesInPuzzle[i];
            Destroy (currentTile);
        }
        
        starsWon = UnityEngine.Random.Range (1, 4); //1, 2 or 3 stars
        showWin = true;
    }

    /// <summary>
    /// Win check for the 2D board: any active tile ends it early. Once all are inactive the tiles
    /// are destroyed and the score closed: completedBonus is 1000, and with a running timer each
    /// second left is worth puzzleTimeBonus * 10 points. Example: 42.7 s left gives (int)(42.7 * 10
    /// * 10) = 4270, so 5000 points become a finalScore of 5000 + 1000 + 4270 = 10270.
    /// </summary>
    public void checkPuzzleTilesWon2d() {
        for (int i = 0; i < puzzletiles; i++) {
            GameObject go = arrayTilesInPuzzle [i];
            
            if (go.activeSelf) {
                return;
            }
        }

        for (int i = 0; i < puzzletiles; i++) {
            GameObject go = arrayTilesInPuzzle [i];
            Destroy (go);
        }

        GameGUI.completedBonus = GameGUI.puzzleClearedBonus;
        GameGUI.timeBonus = 0;
        
        if(GameGUI.matchTimer > 0)
        {
            float playTimeLeft = GameGUI.matchTimer - timePlayed;
            GameGUI.timeBonus = (int)((playTimeLeft) * GameGUI.puzzleTimeBonus * 10);
        }

        GameGUI.finalScore = GameGUI.totalPoints + GameGUI.completedBonus + GameGUI.timeBonus;
        GameGUI.gameEnded_levelCompleted = true;
        GameGUI.gameEnded_timeRanOut = false;
        GameGUI.gameEnded_noMoreMatches = false;
        starsWon = UnityEngine.Random.Range (1, 4); //1, 2 or 3 stars
        showWin = true;
    }

    /// <summary>
    /// Makes activetiles swaps among the active tiles, moving position, rotation and the row,
    /// column and depth in TilesScript together so the grid checks keep matching the screen; the
    /// type in ts.tile stays with its object. The retry for distinct indexes runs only above two
    /// tiles, because with one tile Range(0, 1) always returns 0, so with two or fewer a pass may
    /// swap a tile with itself.
    /// </summary>
    private void randomlyReshuffleAllPuzzleTiles2d() {
        for (int i = 0; i < activetiles; i++) {
            int randomTile1 = 0;
            int randomTile2 = 0;
            //Swap two different active tiles
            randomTile1 = UnityEngine.Random.Range(0, activetiles);
            randomTile2 = UnityEngine.Random.Range(0, activetiles);

            while (randomTile1 == randomTile2 && activetiles > 2)
            {
                randomTile1 = UnityEngine.Random.Range(0, activetiles);
                randomTile2 = UnityEngine.Random.Range(0, activetiles);
            }
            
            GameObject go1 = arrayActiveTilesInPuzzle[randomTile1];
            GameObject go2 = arrayActiveTilesInPuzzle[randomTile2];
            
            Vector3 tempVector;
            Quaternion tempRuaternion;
            
            //Save current pos/rot
            tempVector = go1.transform.position;
            tempRuaternion = go1.transform.rotation;
            
            //Make go1 = go2 pos/rot
            go1.transform.position = go2.transform.position;
            go1.transform.rotation = go2.transform.rotation;
            
            //Make go2 = previous pos/rot
            go2.transform.position = tempVector;
            go2.transform.rotation = tempRuaternion;
            
            TilesScript ts1 = go1.GetComponent<TilesScript>();
            TilesScript ts2 = go2.GetComponent<TilesScript>();
            
            int tempRow = ts1.row;
            int tempColumn = ts1.column;
            int tempDepth = ts1.depth;
            
            ts1.row = ts2.row;
            ts1.column = ts2.column;
            ts1.depth = ts2.depth;
            
            ts2.row = tempRow;
            ts2.column = tempColumn;
            ts2.depth = tempDepth;
        }
    }

    /// <summary>
    /// Lays a small board out flat in two columns, 0 and 3, with rows stepping by 3, all at depth
    /// 0. Example with 4 tiles: maxTileRow = (int)(4 * 1.5) - 2 = 4 and maxTileColumn 5, so x is
    /// -0.72 or 0.36 and y is -0.91 or 0.455, each plus its adjust value. With columns 3 apart no
    /// tile has a neighbour two columns away, so every tile counts as open.
    /// </summary>
    private void rearrangeToCenter2d() {
        int row = 0;
        int column = 0;
        
        maxTileRow = (int)(activetiles * 1.5f);
        maxTileColumn = 5;
        
        maxTileRow -= 2;
        
        for (int i = 0; i < activetiles; i++) {
            GameObject go1 = arrayActiveTilesInPuzzle[i];
            TilesScript ts1 = go1.GetComponent<TilesScript>();
            
            ts1.row = row;
            ts1.column = column;
            ts1.depth = 0;
            
            go1.transform.position = new Vector3(-0.36f * (maxTileColumn / 2) + 0.36f * ts1.column - 0.06f * ts1.depth + adjustX, -0.455f * (maxTileRow / 2) + 0.455f * ts1.row + 0.06f * ts1.depth + adjustY, 300 - (ts1.depth * 50) + ts1.row * 0.2f - 0.2f * ts1.column);
            
            if (column == 0) {
                column += 3;
            } else {
                column = 0;
                row += 3;
            }
        }
    }

    //Takes tile from activeTilesInPuzzle to check depth
    public bool isTileAboveItself2d(GameObject checkTile) {
        // Reports whether the tile sits over a tile of its own type one depth level lower, within
        // one row and one column either way. Example: a type-12 tile at depth 2, row 4, column 6
        // is over an active type-12 tile at depth 1, row 5, column 7. It scans only the scratch
        // list, so outside reshuffleTilePositions2d, where activetiles is 0, it returns false for
        // every tile.
        TilesScript currentTile = checkTile.GetComponent<TilesScript>();
        
        if (currentTile.depth == 0) {
            return false;
        }
        
        for (int i = 0; i < activetiles; i++) {
            GameObject go = arrayActiveTilesInPuzzle[i];
            if (go.activeSelf) {
                TilesScript tile = go.GetComponent<TilesScript>();
                
                //same tile one layer below, overlapping in row and column
                if (currentTile.tile == tile.tile
                    && (tile.depth == currentTile.depth - 1)
                    && tile.row >= currentTile.row - 1 && tile.row <= currentTile.row + 1
                    && tile.column >= currentTile.column - 1 && tile.column <= currentTile.column + 1) {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// True when no active tile in the scratch list sits over its own type; it stops at the first
    /// one that does.
    /// </summary>
    private bool checkNoTileIsDirectlyAboveItself2d() {
        for (int i = 0; i < activetiles; i++) {
            GameObject go = arrayActiveTilesInPuzzle[i];
            if (go.activeSelf && isTileAboveItself2d(go)) {
                return false;
            }
        }
        
        return true;
    }

    //A tile is open when it is not blocked on both sides and nothing lies on top of it
    public bool isTileOpen2d(GameObject checkTile) {
        // Scans every active puzzle tile. At the same depth, a tile within one row and exactly two
        // columns to the left or right counts as a neighbour, and having both closes the tile. A
        // tile one or two levels higher within one row and one column covers it. Example: for row
        // 4, column 6, depth 0, tiles at (5, 4, 0) and (3, 8, 0) close it, and one at (4, 7, 1)
        // covers it. The tile never blocks itself, since its own column differs from column ± 2
        // and its depth from depth + 1 or + 2.
        bool hasLeftTile = false;
        bool hasRightTile = false;
        
        TilesScript checkTileTS = checkTile.GetComponent<TilesScript>();
        
        for (int i = 0; i < puzzletiles; i++) {
            GameObject go = arrayTilesInPuzzle[i];
            
            if (go.activeSelf) {
                TilesScript tile = go.GetComponent<TilesScript>();
                
                //On the left
                if (tile.depth == checkTileTS.depth) {
                    if (tile.row >= checkTileTS.row - 1
                        && tile.row <= checkTileTS.row + 1) {
                        if (tile.column == checkTileTS.column - 2) {
                            hasLeftTile = true;
                        }
                        
                        if (tile.column == checkTileTS.column + 2) {
                            hasRightTile = true;
                        }
                    }
                    
                    if (hasLeftTile && hasRightTile) {
                        return false;
                    }
                }
                
                //or on top
                if (tile.depth == checkTileTS.depth + 1 ||
                    tile.depth == checkTileTS.depth + 2) {
                    if (tile.row >= checkTileTS.row - 1
                        && tile.row <= checkTileTS.row + 1
                        && tile.column >= checkTileTS.column - 1
                        && tile.column <= checkTileTS.column + 1) {
                        return false;
                    }
                }
            }
        }
        
        return true;
    }

    //Checks whether another open tile matches the given tile
    private bool tileHasOpenMatch2d(GameObject checkTile) {
        // Looks through the open snapshot for a different object with the same tile index; the
        // reference test keeps a tile from matching itself, while two separate tiles of one type
        // make a pair.
        TilesScript ctts = checkTile.GetComponent<TilesScript> ();

        for (int i = 0; i < opentiles; i++) 
        {
            GameObject go = arrayOpenTilesInPuzzle[i];
            
                TilesScript tile = go.GetComponent<TilesScript>();
                
                //Added checks to find characters which are not the same instance
                if(go != checkTile)
                {
                    //and then matching characters
                    if(tile.tile == ctts.tile) {              
                        return true;
                    }
                }
        }
        
        return false;
    }

    //Loop the open cards check if any type of open card has an open matching card
    public bool anyOpenTileHasAnOpenMatch2d() {
        // Tries every open tile against every other, so the cost is quadratic in opentiles; an
        // empty open list returns false and logs the message.
        for (int i = 0; i < opentiles; i++) {
            GameObject go = arrayOpenTilesInPuzzle[i];
            
            if (tileHasOpenMatch2d (go)) {
                return true;
            }
        }

        Debug.Log ("No open tiles have a match!");
        
        return false;
    }

    /// <summary>
    /// Ends the round as lost for lack of matches unless gameFinished was set in the meantime; the
    /// score is totalPoints alone because both bonuses are zeroed.
    /// </summary>
    public void timedFailNoMatches()
    {
        if (!gameFinished) {
            completedBonus = 0;
            timeBonus = 0;
            finalScore = totalPoints + completedBonus + timeBonus;
            
            gameEnded_levelCompleted = false;
            gameEnded_timeRanOut = false;
            gameEnded_noMoreMatches = true;
            
            starsWon = UnityEngine.Random.Range (1, 4); //1, 2 or 3 stars
            showLose = true;
        }
    }

    /// <summary>
    /// Invoke finds timedFailNoMatches by its name string after 2 seconds, so renaming that method
    /// breaks the call without a compile error.
    /// </summary>
    public void failHasNoMatches() {
        //If there are no more open tiles that can be matched that are on the puzzle
        Invoke ("timedFailNoMatches", 2.0f);
    }

    /// <summary>
    /// Rebuilds the open snapshot in a fresh 500-slot array from every active tile that
    /// isTileOpen2d accepts; it has to run again after any move, because the match checks read only
    /// this snapshot.
    /// </summary>
    public void setupOpenTilesArray2d() {
        arrayOpenTilesInPuzzle = new GameObject[500];
        opentiles = 0;
        
        for (int i = 0; i < puzzletiles; i++) {
            GameObject go = arrayTilesInPuzzle[i];
            
            if (go.activeSelf && isTileOpen2d (go)) {
                arrayOpenTilesInPuzzle [opentiles] = go;
                opentiles++;
            }
        }
    }

    //Swaps the given active tile with another randomly chosen active tile
    private void reshuffleActiveTile2d(int tileToMove) {
        // Swaps the given active tile with a different random one, carrying grid coordinates along
        // with the transforms. It needs at least two active tiles for the retry loop to end; its
        // only caller runs with more than eight.
        Vector3 tempVector;
        Quaternion tempRuaternion;

        //Select the second tile by randomization
        int randomTile1 = tileToMove;
        int randomTile2 = UnityEngine.Random.Range(0, activetiles);
        
        while (randomTile1 == randomTile2) {
            randomTile2 = UnityEngine.Random.Range(0, activetiles);
        }
        
        GameObject go1 = arrayActiveTilesInPuzzle[randomTile1];
        GameObject go2 = arrayActiveTilesInPuzzle[randomTile2];
        
        //Save current pos/rot
        tempVector = go1.transform.position;
        tempRuaternion = go1.transform.rotation;
        
        //Make go1 = go2 pos/rot
        go1.transform.position = go2.transform.position;
        go1.transform.rotation = go2.transform.rotation;
        
        //Make go2 = previous pos/rot
        go2.transform.position = tempVector;
        go2.transform.rotation = tempRuaternion;
        
        TilesScript ts1 = go1.GetComponent<TilesScript>();
        TilesScript ts2 = go2.GetComponent<TilesScript>();
        
        int tempRow = ts1.row;
        int tempColumn = ts1.column;
        int tempDepth = ts1.depth;
        
        ts1.row = ts2.row;
        ts1.column = ts2.column;
        ts1.depth = ts2.depth;
        
        ts2.row = tempRow;
        ts2.column = tempColumn;
        ts2.depth = tempDepth;
    }

    //Accesses the activeTilesInPuzzle directly to reshuffle tiles which are directly above themselves
    private void reshuffleBadTopTiles2d() {
        // Moves every active tile that sits over its own type by swapping it with a random
        // partner; a swap can leave the partner or the moved tile over its type again, which the
        // caller's loop checks afterwards.
        for (int i = 0; i < activetiles; i++) {
            GameObject go = arrayActiveTilesInPuzzle[i];
            
            if (go.activeSelf && isTileAboveItself2d (go)) {
                reshuffleActiveTile2d (i);
            }
        }
    }

    public void reshuffleTilePositions2d() {
        //Reshuffles until no tile lies directly above a matching tile and an open match exists,
        //giving up after 50 tries
        int tries = 0;

        // Positions are about to change, so any pending selection and its highlight are dropped.
        selectedtile = null;
        selectedeffect.SetActive(false);
        selectedeffect2.SetActive(false);
        
        //Build activeTilesInPuzzle array
        for (int i = 0; i < puzzletiles; i++) {
            // Collects only active tiles, so tiles already matched stay where they are;
            // activetiles must start at 0, which the reset at the end of this method keeps true.
            GameObject go = arrayTilesInPuzzle[i];
            
            if (go.activeSelf) {
                arrayActiveTilesInPuzzle [activetiles] = go;
                activetiles++;
            }
        }
        
        // Boards of eight or fewer active tiles are first laid out flat, where every tile is open;
        // the search loop below runs only for larger boards.
        if (activetiles < 9) {
            rearrangeToCenter2d ();
        }
        randomlyReshuffleAllPuzzleTiles2d ();
        setupOpenTilesArray2d ();
        
        if (activetiles > 8) {
            while (tries < 50 &&
                   (
                   !checkNoTileIsDirectlyAboveItself2d () ||
                   !anyOpenTileHasAnOpenMatch2d ()
                   )) {
                tries++;
                
                randomlyReshuffleAllPuzzleTiles2d ();
                
                if (!checkNoTileIsDirectlyAboveItself2d ()) {
                    //Just reshuffle individual tiles which are found as being directly above themselves
                    reshuffleBadTopTiles2d ();
                }
                
                setupOpenTilesArray2d ();
            }
            
            // After 50 tries the current layout is kept even if it still fails the checks.
            if (tries == 50) {
                Debug.Log ("Exceeded max reshuffle tries!");
                
                checkNoTileIsDirectlyAboveItself2d ();
            }
        }
        
        // Clearing the scratch list means the grid checks that read it see no active tiles once
        // this method returns.
        arrayActiveTilesInPuzzle = new GameObject[500];
        activetiles = 0;
    }

    //*****Matching-Puzzle-Mode*****
    public void randomlyRearrangeAllPuzzleTiles2d() {
        // Makes puzzletiles swaps over the whole list, active or not, moving position, rotation
        // and grid coordinates together. Each pass redraws until the two indexes differ, which
        // needs at least two puzzle tiles; with none the loop does not run.
        for (int i = 0; i < puzzletiles; i++) {
            int randomTile1 = UnityEngine.Random.Range(0, (puzzletiles));
            int randomTile2 = UnityEngine.Random.Range(0, (puzzletiles));
            
            while (randomTile1 == randomTile2) {
                randomTile1 = UnityEngine.Random.Range(0, (puzzletiles));
                randomTile2 = UnityEngine.Random.Range(0, (puzzletiles));
            }
            
            GameObject go1 = arrayTilesInPuzzle[randomTile1];
            GameObject go2 = arrayTilesInPuzzle[randomTile2];
            
            Vector3 tempVector;
            Quaternion tempRuaternion;
            
            //Save current pos/rot
            tempVector = go1.transform.position;
            tempRuaternion = go1.transform.rotation;
            
            //Make go1 = go2 pos/rot
            go1.transform.position = go2.transform.position;
            go1.transform.rotation = go2.transform.rotation;
            
            //Make go2 = previous pos/rot
            go2.transform.position = tempVector;
            go2.transform.rotation = tempRuaternion;
            
            TilesScript ts1 = go1.GetComponent<TilesScript>();
            TilesScript ts2 = go2.GetComponent<TilesScript>();
            
            int tempRow = ts1.row;
            int tempColumn = ts1.column;
            int tempDepth = ts1.depth;
            
            ts1.row = ts2.row;
            ts1.column = ts2.column;
            ts1.depth = ts2.depth;
            
            ts2.row = tempRow;
            ts2.column = tempColumn;
            ts2.depth = tempDepth;
        }
    }
    
    //*****Matching-Puzzle-Mode*****
    //Reads the adjust values, star values and the max tile rows, columns and depths
    //without creating any tiles
    public void preProcessPuzzleLine2d(string puzzleLine) {
        // First pass over a 2D file: tile lines "row|column|depth|index" only raise the largest
        // row, column and depth seen, and adjust and star lines are stored. The maxima start at 0,
        // so negative coordinates never lower them. Tiles are placed only in the second pass, so
        // the adjust lines read here apply to every tile wherever they appear in the file.
        if (puzzleLine.IndexOf ("=") > 0) {
            string variable = puzzleLine.Substring (0, puzzleLine.IndexOf ("=")).Trim ();
            string value = puzzleLine.Substring (puzzleLine.IndexOf ("=") + 1).Trim ();
            
            switch (variable) {
            case "tile":
                
                string[] items = value.Split ("|" [0]);
                
                int row = int.Parse (items [0]);
                int column = int.Parse (items [1]);
                int depth = int.Parse (items [2]);
                
                if (maxTileRow < row) {
                    maxTileRow = row;
                }
                
                if (maxTileColumn < column) {
                    maxTileColumn = column;
                }
                
                if (maxTileDepth < depth) {
                    maxTileDepth = depth;
                }
                
                break;
            case "adjustx":
                adjustX = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "adjusty":
                adjustY = float.Parse (value, System.Globalization.CultureInfo.InvariantCulture);
                // Together with the -0.3 set in createPuzzleFromFile2d this gives one -0.3 shift
                // either way: without an adjusty line adjustY stays -0.3, and "adjusty = 0.2"
                // gives -0.1.
                adjustY = adjustY - 0.3f;
                break;
            case "star3":
                star3Points = 15000;
                break;
            case "star2":
                star2Points = 12500;
                break;
            case "star1":
                star1Points = int.Parse (value);
                break;
            default:
                break;
            }
        }
    }

    //*****Matching-Puzzle-Mode*****
    //New String version of puzzle loading method
    public void processPuzzleLine2d(string puzzleLine) {
        // Second pass: each tile line clones tiles[index] on the grid, centred with the first-pass
        // maxima halved by integer division, so 11 columns centre on 5. Example with maxTileColumn
        // 10, maxTileRow 14, adjustX 0, adjustY -0.3, row 4, column 6, depth 1: x = -1.8 + 2.16 -
        // 0.06 = 0.30, y = -3.185 + 1.82 + 0.06 - 0.3 = -1.605, z = 300 - 50 + 0.8 - 1.2 = 249.6.
        // Each depth level moves z by 50 and shifts x by -0.06 and y by +0.06.
        if (puzzleLine.IndexOf ("=") > 0) {
            string variable = puzzleLine.Substring (0, puzzleLine.IndexOf ("=")).Trim ();
            string value = puzzleLine.Substring (puzzleLine.IndexOf ("=") + 1).Trim ();
            
            switch (variable) {
            case "tile":
                
                string[] items = value.Split ("|" [0]);
                
                int row = int.Parse (items [0]);
                int column = int.Parse (items [1]);
                int depth = int.Parse (items [2]);
                int arrayIndex = int.Parse (items [3]);

                GameObject go = Instantiate (tiles [arrayIndex],
                                             new Vector3 (
                    -0.36f * (maxTileColumn / 2) + 0.36f * column - 0.06f * depth + adjustX,
                    -0.455f * (maxTileRow / 2) + 0.455f * row + 0.06f * depth + adjustY,
                    300 - (depth * 50) + row * 0.2f - 0.2f * column),
                                                         Quaternion.Euler(90f, 180f, 0f));

                // Clones start hidden and are shown together only after the first full shuffle.
                go.SetActive(false);

                // Cuts the "(Clone)" suffix that Instantiate appends, so the name matches the
                // prefab's.
                go.name = go.name.Substring (0, go.name.IndexOf ("("));

                //TilesScript - assign row, col, depth and arrayIndex to gameobject as we add it to the puzzle
                TilesScript ts = go.GetComponent<TilesScript>();
                // These grid coordinates and the type are what the open, cover and match checks
                // read; ts.tile is the prefab index, so two clones of one prefab match each other.
                ts.row = row;
                ts.column = column;
                ts.depth = depth;
                ts.tile = arrayIndex;
                
                arrayTilesInPuzzle[puzzletiles] = go;
                puzzletiles++;
                
                break;
            default:
                break;
            }
        }
    }
    
    //*****Matching-Puzzle-Mode*****
    public void createPuzzleFromFile2d() {
        // Builds the 2D board from Puzzles/<globalLevel+1>: seeds the random generator, resets
        // round state, reads the file twice, then shuffles, shows and reshuffles the tiles and, if
        // enabled, fits the camera. A missing resource leaves an empty board, which the shuffle
        // and show loops pass over because they run zero times.
        string puzzleString = "Puzzles/" + (globalLevel + 1);
        puzzleName = puzzleString;

        TextAsset txtAsset = (TextAsset) Resources.Load (puzzleString);

        // Seeding before any shuffle makes the whole sequence of random draws below repeat for the
        // same seed and file.
        UnityEngine.Random.InitState (skillzRandomSeed);

        ////Initial adjustY
        adjustY = -0.3f;

        playedTimeOutSound = false;
        timedOut = false; 
        gamePlaying = true;
        gameFinished = false;
        gamePaused = false;
        escPaused = false;
        showWin = false;
        showLose = false;
        totalPoints = 0;
        counter = GameGUI.puzzleStreakBonus;
        starsWon = 0;
        
        maxTileRow = 0;
        maxTileColumn = 0;
        maxTileDepth = 0;
        puzzletiles = 0;
        
        if (txtAsset != null) {
            string[] puzzleCommands = txtAsset.text.Split("\n"[0]);
            
            int i = 0;
            //Find the max rows, columns and depths for the whole file first
            for (i = 0; i < puzzleCommands.Length; i++) {
                preProcessPuzzleLine2d (puzzleCommands [i]);
            }

            Debug.Log("AdjustY: " + adjustY);
            
            for (i = 0; i < puzzleCommands.Length; i++) {
                processPuzzleLine2d (puzzleCommands [i]);
            }
        }
        
        Debug.Log ("Tiles in puzzle: " + puzzletiles);
        
        tilesReady = true;
        
        // The full shuffle runs while the clones are still hidden and swaps grid coordinates along
        // with positions.
        randomlyRearrangeAllPuzzleTiles2d ();
        
        removeCloneAndShowAllPuzzleTiles2d ();
        
        // reshuffleTilePositions2d collects only active tiles, so it must come after the tiles are
        // switched on; otherwise it would find none.
        reshuffleTilePositions2d ();

        if (activateChangeCameraSizeMethod) {
            getPuzzleWidth ();
        }
    }

    /// <summary>
    /// Finds the largest column in a forward pass, where the first tile holding it wins, and the
    /// smallest in a backward pass, where the last tile holding it in list order wins, then passes
    /// their difference to changeCameraSize. Example: columns from 2 to 12 give a span of 10. The
    /// return value is always 0.
    /// </summary>
    public int getPuzzleWidth() {
        int maxX = -1;
        int minX = 100;
        GameObject min = null;
        GameObject max = null;
        
        //Search for both the values for X and the Gameobjects that contains them
        for (int i = 0; i < puzzletiles; i++) {
            GameObject go = arrayTilesInPuzzle [i];
            TilesScript ts = go.GetComponent<TilesScript> ();
            
            if (ts.column > maxX) {
                maxX = ts.column;
                max = go;
            }
        }
        
        Debug.Log ("lastColumn " + maxX);
        
        for (int i = puzzletiles - 1; i >= 0; i--) {
            GameObject go = arrayTilesInPuzzle [i];
            if (go != null) {
                TilesScript ts = go.GetComponent<TilesScript> ();
                
                if (ts.column < minX) {
                        minX = ts.column;
                        min = go;
                }
            }
        }
        
        float total = maxX - minX;
        Debug.Log ("total: " + total);
        
        changeCameraSize (min, max, total);

        return 0;
    }

    /// <summary>
    /// Resizes only an orthographic camera: the first tile's rendered width times the column span
    /// gives a distance d, and the size becomes 6.6 - 6.6 / d. Example: width 0.36 and span 10 give
    /// d = 3.6 and size 6.6 - 1.833 = 4.767, while a span of 20 gives 5.683, so wider boards get a
    /// larger view. The Camera is taken from the object named GameCamera or one of its parents.
    /// </summary>
    private void changeCameraSize(GameObject firstTile, GameObject lastTile, float totalColumns) {
        Camera cam = GameObject.Find ("GameCamera").GetComponentInParent<Camera>();
        Vector3 cameraBorder = cam.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));

        if (cam.orthographic) {
            float tileColumnDistance = firstTile.GetComponent<Renderer> ().bounds.size.x * totalColumns;
            tileColumnDistance = 6.6f / tileColumnDistance;
            cam.orthographicSize = 6.6f - tileColumnDistance;

            cameraBorder = cam.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
        }
        
        // These are substring tests on the resource path, so "61" also matches any path whose
        // number contains those two digits in a row; the first matching branch sets the camera's x
        // and the rest are skipped.
        if (puzzleName.Contains ("61")) {
            Vector3 fixTelon = cam.transform.position;
            fixTelon.x = -0.35f;
            cam.transform.position = fixTelon;
        } else if (puzzleName.Contains ("26") || puzzleName.Contains ("33")) {
            Vector3 fixTelon = cam.transform.position;
            fixTelon.x = -0.2f;
            cam.transform.position = fixTelon;
        } else if (puzzleName.Contains ("18") || puzzleName.Contains ("57")) {
            Vector3 fixTelon = cam.transform.position;
            fixTelon.x = -0.1f;
            cam.transform.position = fixTelon;
        }
    }

    /// <summary>
    /// Whole seconds since the Unix epoch in UTC, truncated to int.
    /// </summary>
    public static int GetCurrentTime(){
        return (int)(System.DateTime.UtcNow-new System.DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Example: a lastInterstitialTime stored 90 seconds ago returns 90.
    /// </summary>
    public static int SecondsSinceLastInterstitial(){
        return GetCurrentTime()-lastInterstitialTime;
    }

	/// <summary>
	/// Stores the level, its band of 20 levels and the chapter, then flushes the save. Levels 0-19
	/// give band 0, 20-39 band 1, 40-59 band 2 and 60-79 band 3; any other level, including -1,
	/// keeps band 0. Example: chapter 2, level 45 writes globalLevelNumber2 = 45, levelNumber2 = 2
	/// and worldNumber = 2.
	/// </summary>
	private void SaveLastChapterLevel()
	{
		int levelNumber = 0;

		if (globalLevel >= 0 && globalLevel < 20) {
			levelNumber = 0;
		} else if (globalLevel > 19 && globalLevel < 40) {
			levelNumber = 1;
		} else if (globalLevel > 39 && globalLevel < 60) {
			levelNumber = 2;
		} else if (globalLevel > 59 && globalLevel < 80) {
			levelNumber = 3;
		}

		SaveGame.SaveGameManager.SetInt ("globalLevelNumber" + globalChapter, globalLevel);
		SaveGame.SaveGameManager.SetInt ("levelNumber" + globalChapter, levelNumber);
		SaveGame.SaveGameManager.SetInt ("worldNumber", globalChapter);

		SaveGame.SaveGameManager.Save();
	}
}
