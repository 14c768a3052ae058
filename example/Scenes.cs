// The host's part of building the game's scenes: what Unity would load from the scene files, made
// in code with only the objects that the scenes' scripts look up or are handed.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("startGame", StartGame);
		Host.RegisterScene("MainMenu", MainMenuScene);
		Host.RegisterScene("GameScene", GameScene);
		Resources.Register("SoundEffect", Player<SoundEffect>("SoundEffect"));
		Resources.Register("MusicEffect", Player<MusicEffect>("MusicEffect"));
	}

	// The persistent sound and music players' prefabs: the script and its AudioSource.
	static GameObject Player<T>(string name) where T : MonoBehaviour
	{
		GameObject prefab = Host.Asset(name);
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<T>();
		return prefab;
	}

	static void StartGame()
	{
		new GameObject("InitGame").AddComponent<InitGame>();
		new GameObject("SaveGameAI").AddComponent<SaveGameAI>();
		GameObject ads = new GameObject("AdsManager");
		ads.AddComponent<AdsManager>();
		GameObject rating = new GameObject("AskForRating");
		rating.transform.parent = ads.transform;
		rating.AddComponent<AskForRating>();
	}

	static void MainMenuScene()
	{
		new GameObject("MainMenu").AddComponent<MainMenu>();
	}

	// The tile kinds that the puzzle files index, named as GameGUI and TilesScript read them.
	public static readonly string[] TileNames = { "cube_bamboo_1_1", "cube_circle_1_1", "cube_character_1_1", "cube_dragons_1_1" };

	static void GameScene()
	{
		GameObject gameCamera = Camera("GameCamera", true);
		gameCamera.tag = "MainCamera";
		GameObject effectCamera = Camera("EffectCamera", false);
		new GameObject("selectedEffect");
		new GameObject("selectedEffect2");
		new GameObject("EventSystem").AddComponent<EventSystem>();

		GameObject canvas = new GameObject("Canvas");
		GameObject scoreCanvas = Ui("ScoreCanvas", canvas);
		GameObject streak = Ui("StreakSlider", scoreCanvas);
		Ui("Background", streak);
		Ui("Fill", Ui("Fill Area", streak)).AddComponent<Image>();
		Slider slider = streak.AddComponent<Slider>();
		slider.maxValue = GameGUI.puzzleStreakBonus;
		GameObject timer = Ui("TimerText", scoreCanvas);

		GameObject counter = new GameObject("SpriteText");
		SpriteText spriteText = counter.AddComponent<SpriteText>();
		spriteText.sprite = new Texture2D(100, 10);
		spriteText.usableLetters = "0123456789";
		spriteText.spriteCols = 10;

		GameObject[] tiles = new GameObject[TileNames.Length];
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i] = Host.Asset(TileNames[i]);
			tiles[i].transform.localScale = new Vector3(0.34f, 0.1f, 0.43f);
			tiles[i].AddComponent<MeshRenderer>();
			tiles[i].AddComponent<BoxCollider>();
			tiles[i].AddComponent<TilesScript>();
		}

		GameGUI gui = new GameObject("GameGUI").AddComponent<GameGUI>();
		gui.tiles = tiles;
		gui.scoreCanvas = scoreCanvas;
		gui.timerText = timer.AddComponent<Text>();
		gui.scoreText = Ui("ScoreText", scoreCanvas).AddComponent<Text>();
		gui.counterText = Ui("CounterText", scoreCanvas).AddComponent<Text>();
		gui.streakSlider = slider;
		gui.spriteText = spriteText;
		gui.bambooEffect = Host.Asset("BambooEffect");
		gui.circleEffect = Host.Asset("CircleEffect");
		gui.characterEffect = Host.Asset("CharacterEffect");
		gui.dragonEffect = Host.Asset("DragonEffect");
		gui.sleepEffect = Host.Asset("SleepEffect");

		PauseResetScript pauseReset = new GameObject("PauseResetScript").AddComponent<PauseResetScript>();
		pauseReset.gameCamera = gameCamera;
		pauseReset.effectsCamera = effectCamera;
		pauseReset.scoreCanvas = scoreCanvas;
		pauseReset.scoreTimerText = timer;

		CPauseMenu pause = Ui("PauseMenu", canvas).AddComponent<CPauseMenu>();
		pause.PanelButtons = Ui("PanelButtons", pause.gameObject);
		pause.PanelButtons.AddComponent<Animator>();
		pause.PanelButtons.SetActive(false);
		pause.PauseButton = Button("PauseButton", scoreCanvas, pause.PauseButton_Press);
		pause.MusicButton = Button("MusicButton", pause.PanelButtons, pause.MusicButton_Press);
		pause.AudioButton = Button("AudioButton", pause.PanelButtons, pause.AudioButton_Press);
		Button("LevelsButton", pause.PanelButtons, pause.LevelListButton_Press);
		Button("ReplayButton", pause.PanelButtons, pause.ReplayButton_Press);
		pause.levelText = Ui("LevelText", pause.PanelButtons).AddComponent<Text>();
		pause.sprMusicOn = new Sprite { name = "music_on" };
		pause.sprMusicOff = new Sprite { name = "music_off" };
		pause.sprAudioOn = new Sprite { name = "sfx_on" };
		pause.sprAudioOff = new Sprite { name = "sfx_off" };
		pause.lblTimer = Label("lblTimer", pause.gameObject);
		pause.lblScore = Label("lblScore", pause.gameObject);
		pause.lblLevels = Label("lblLevels", pause.PanelButtons);
		pause.lblReplay = Label("lblReplay", pause.PanelButtons);
		pause.lblMusic = Label("lblMusic", pause.PanelButtons);
		pause.lblSFX = Label("lblSFX", pause.PanelButtons);
		pause.lblBonus = Label("lblBonus", pause.PanelButtons);

		CResultManager result = Ui("ResultManager", canvas).AddComponent<CResultManager>();
		GameObject panel = Ui("PanelResult", result.gameObject);
		result.PanelResult = panel;
		result.ButtonNextLevel = Button("ButtonNextLevel", panel, result.ButtonNextLevel_Pressed);
		result.ButtonReload = Button("ButtonReload", panel, result.ButtonReload_Pressed);
		result.ButtonMainMenu = Button("ButtonMainMenu", panel, result.ButtonMainMenu_Pressed);
		foreach (Button button in new[] { result.ButtonNextLevel, result.ButtonReload, result.ButtonMainMenu }) button.gameObject.SetActive(false);
		result.ButtonPauseGame = pause.PauseButton;
		result.continueSlider = Ui("ContinueSlider", panel).AddComponent<Slider>();
		result.sliderContainer = Label("SliderContainer", panel);
		result.ImageStar1 = Label("Star1", panel);
		result.ImageStar2 = Label("Star2", panel);
		result.ImageStar3 = Label("Star3", panel);
		foreach (Image star in new[] { result.ImageStar1, result.ImageStar2, result.ImageStar3 }) star.gameObject.AddComponent<Animator>();
		result.textMatchPoints = Ui("MatchPoints", panel).AddComponent<Text>();
		result.textCompletionBonus = Ui("CompletionBonus", panel).AddComponent<Text>();
		result.textTimeBonus = Ui("TimeBonus", panel).AddComponent<Text>();
		result.textFinalScore = Ui("FinalScore", panel).AddComponent<Text>();
		result.ImageLevelCompleteText = Label("LevelCompleteText", panel);
		result.ImageMatchPointsText = Label("MatchPointsText", panel);
		result.ImageCompletionBonusText = Label("CompletionBonusText", panel);
		result.ImageTimeBonusText = Label("TimeBonusText", panel);
		result.ImageFinalScoreText = Label("FinalScoreText", panel);
		result.systemOne = Ui("ParticlesOne", panel).AddComponent<ParticleSystem>();
		result.systemTwo = Ui("ParticlesTwo", panel).AddComponent<ParticleSystem>();
		result.systemThree = Ui("ParticlesThree", panel).AddComponent<ParticleSystem>();
		result.systemFour = Ui("ParticlesFour", panel).AddComponent<ParticleSystem>();
		panel.SetActive(false);

		// The pad's parts: the cursor whose place TilesScript's Submit clicks (it hides itself off
		// console), and the pad support with its two event systems and the pause button it hides.
		GameObject cursor = new GameObject("JoystickCursor");
		cursor.AddComponent<SpriteRenderer>();
		CJoystickCursor joystickCursor = cursor.AddComponent<CJoystickCursor>();
		joystickCursor.gameCamera = gameCamera.GetComponent<Camera>();
		joystickCursor.spriteNormal = new Sprite { name = "cursor" };
		joystickCursor.spritePressed = new Sprite { name = "cursor_pressed" };
		JSupport support = new GameObject("JSupport").AddComponent<JSupport>();
		support.esXboxController = Inactive("EventSystemXbox").AddComponent<EventSystem>();
		support.esPsController = Inactive("EventSystemPS").AddComponent<EventSystem>();
		support.PauseButton = pause.PauseButton;
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject Camera(string name, bool orthographic)
	{
		GameObject go = new GameObject(name);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = orthographic;
		camera.orthographicSize = 3f;
		return go;
	}

	static GameObject Ui(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Image Label(string name, GameObject parent) { return Ui(name, parent).AddComponent<Image>(); }

	// A button whose click the scene wires to the script's handler, as Unity's inspector does.
	static Button Button(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
	{
		GameObject go = Ui(name, parent);
		Button button = go.AddComponent<Button>();
		button.targetGraphic = go.AddComponent<Image>();
		button.onClick.AddListener(onClick);
		return button;
	}
}
