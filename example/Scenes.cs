// The host's part of building the game's scenes: what Unity would load from the scene files, made
// in code with only the objects that the scenes' scripts look up or are handed.
using MadLevelManager;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("startGame", StartGame);
		// The main menu, one scene per theme.
		Host.RegisterScene("MainMenu", MainMenuScene);
		Host.RegisterScene("MainMenuBarnyard", MainMenuScene);
		Host.RegisterScene("MainMenuSweetCandy", MainMenuScene);
		Host.RegisterScene("Loading", Loading);
		Host.RegisterScene("WorldsScene", WorldsScene);
		// The level select, one scene per theme.
		Host.RegisterScene("LevelsScene", LevelsScene);
		Host.RegisterScene("LevelsSceneBarnyard", LevelsScene);
		Host.RegisterScene("LevelsSceneSweetCandy", LevelsScene);
		Host.RegisterScene("GameScene", GameScene);
		// The game, one scene per theme, as Replay and Next level open it.
		Host.RegisterScene("GameSceneBarnyard", GameScene);
		Host.RegisterScene("GameSceneSweetCandy", GameScene);
		Host.RegisterScene("GameScene3D", GameScene3D);
		Host.RegisterScene("Tutorial", () => Tutorial(false));
		Host.RegisterScene("Tutorial3D", () => Tutorial(true));
		Resources.Register("SoundEffect", Player<SoundEffect>("SoundEffect"));
		Resources.Register("MusicEffect", Player<MusicEffect>("MusicEffect"));
	}

	// The level whose puzzle (Puzzles/81) is laid out in 3D; no 2D level comes after level 80.
	public const int Level3D = 80;

	// A level icon of the level select, the package's part: it hands the level's index to the scene that
	// it opens, and only to that scene.
	public static void LevelIcon(int level)
	{
		MadLevel.arguments = level.ToString();
		MadLevel.lastPlayedLevelName = (GameGUI.globalChapter + 1) + "-" + (level + 1);
		SceneManager.LoadScene(level == Level3D ? "Tutorial3D" : "Tutorial");
		Host.Step();
		MadLevel.arguments = "";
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
		// The start's picture, made for iPhone screens and fitted to this one.
		GameObject splash = new GameObject("Splash");
		splash.AddComponent<GUITexture>();
		splash.AddComponent<SetupScale>().aspectRatioTypeInEditorMode = SetupScale.AspectRatioExtended.iPhones;
	}

	static void MainMenuScene()
	{
		new GameObject("MainMenu").AddComponent<MainMenu>();
		Camera camera = MainCamera();
		Backdrop();
		Button("PlayButton", 0f, -2f).AddComponent<PlayButton>().materials = Looks("Play");
		GameObject exit = Button("ExitButton", 0f, 3f);
		exit.GetComponent<MeshRenderer>().enabled = false;
		ExitButton exitButton = exit.AddComponent<ExitButton>();
		exitButton.menuCamera = camera;
		exitButton.materials = Looks("Exit");
		Button("GotoWeb", -6f, -4f).AddComponent<GotoWeb>();
		PrivacyAndConsent();

		// The logo fades in and, in Simplified Chinese, takes its Chinese picture; a picture whose
		// colour changes every tenth of a second.
		GameObject logo = new GameObject("Logo");
		logo.transform.position = new Vector3(0f, 2f, 10f);
		logo.AddComponent<MeshRenderer>();
		logo.AddComponent<changeMaterialLanguage>().matChinese = new Material((Shader)null) { name = "logo_chinese" };
		FadeInEffect fade = logo.AddComponent<FadeInEffect>();
		fade.startTime = 0.5f;
		fade.fadeTimeInterval = 0.02f;
		new GameObject("Blink").AddComponent<GUITexture>().gameObject.AddComponent<RandomizeColor>();

		// The console parts: the pad's menu cursor, and a pad-button hint that only a Wii U keeps.
		GameObject cursor = new GameObject("MenuCursor");
		cursor.AddComponent<SpriteRenderer>();
		CMenuCursor menuCursor = cursor.AddComponent<CMenuCursor>();
		menuCursor.gameCamera = camera;
		menuCursor.spriteNormal = new Sprite { name = "cursor" };
		menuCursor.spritePressed = new Sprite { name = "cursor_pressed" };
		new GameObject("ConsoleButton").AddComponent<SpriteRenderer>().gameObject.AddComponent<ConsoleButtonInit>();
	}

	// Starts loading the theme choice.
	static void Loading()
	{
		new GameObject("LoadWorldScene").AddComponent<LoadWorldScene>();
	}

	// The theme choice: one button per theme, each opening that theme's main menu.
	static void WorldsScene()
	{
		MainCamera();
		Backdrop();
		string[] menus = { "MainMenu", "MainMenuBarnyard", "MainMenuSweetCandy" };
		for (int theme = 0; theme < menus.Length; theme++)
		{
			ChangeThemeButton button = Button("Theme" + theme, theme * 4f - 4f, 0f).AddComponent<ChangeThemeButton>();
			button.nextThemeId = theme;
			button.nextThemeScene = menus[theme];
			button.materials = Looks("Theme" + theme);
		}
		Button("BackToMainMenu", -8f, 4f).AddComponent<BackToMainMenu>();
	}

	static void LevelsScene()
	{
		Camera camera = MainCamera();
		new GameObject("SetChapter").AddComponent<SetChapter>();
		GameObject grid = new GameObject("MadLevelLayout");
		MadLevelManager.MadLevelGridLayout layout = grid.AddComponent<MadLevelManager.MadLevelGridLayout>();
		grid.AddComponent<SetWorldGroupByName>().mlGridLayout = layout;
		// The world number that the level select shows, and the title localized from it.
		MadLevelManager.MadText number = new GameObject("WorldNumber").AddComponent<MadLevelManager.MadText>();
		number.text = (GameGUI.globalChapter + 1).ToString();
		SetWorldText title = new GameObject("WorldTitle").AddComponent<SetWorldText>();
		title.madText = title.gameObject.AddComponent<MadLevelManager.MadText>();
		title.madTextLevelNumer = number;

		GameObject back = Button("ReturnToWorldsButton", -8f, 4f);
		ReturnToWorldsButton returnButton = back.AddComponent<ReturnToWorldsButton>();
		returnButton.menuCamera = camera;
		returnButton.materials = Looks("Back");
		GameObject reset = new GameObject("ResetButton");
		reset.transform.position = new Vector3(8f, 4f, 10f);
		reset.AddComponent<MeshRenderer>();
		reset.AddComponent<MeshCollider>();
		ShowAlertButton alert = reset.AddComponent<ShowAlertButton>();

		GameObject popupObject = new GameObject("PopupResetScore");
		popupObject.AddComponent<ResetScore>();
		PopupResetScore popup = popupObject.AddComponent<PopupResetScore>();
		alert.popupResetScore = popup;
		popup.madLevelObject = grid;
		popup.backButton = back;
		popup.resetButton = reset;
		popup.background = SpriteAt("Background", popupObject, 0f, 0f, 12f);
		popup.borderWindow = SpriteAt("BorderWindow", popupObject, 0f, 0f, 11f);
		popup.btnYes = DialogButton("BtnYes", popupObject, -2f, ButtonsCollider.idOption.btnYes);
		popup.btnNo = DialogButton("BtnNo", popupObject, 2f, ButtonsCollider.idOption.btnNo);
		GameObject text = new GameObject("TextExit");
		text.transform.parent = popupObject.transform;
		text.AddComponent<MeshRenderer>();
		popup.textExit = text.AddComponent<TextMesh>();
		SetExitText exitText = text.AddComponent<SetExitText>();
		exitText.textMesh = popup.textExit;
		exitText.token = "reset_scores";
		PadButton(popup.btnYes, KeyCode.JoystickButton0);
		PadButton(popup.btnNo, KeyCode.JoystickButton1);

		// A backdrop picked at random, and the lower border: the border's art turned over.
		GameObject backdrop = new GameObject("Backdrop");
		backdrop.transform.position = new Vector3(0f, 0f, 20f);
		backdrop.AddComponent<MeshRenderer>();
		backdrop.AddComponent<RandomChangeTexture>().textures = Pictures("levels", 3);
		GameObject border = new GameObject("BorderBottom");
		border.transform.position = new Vector3(0f, -4.5f, 15f);
		border.AddComponent<MeshRenderer>();
		border.AddComponent<flipTexture>();
	}

	// Three pages, the page buttons, back to the levels on the left and on to the game on the right.
	static void Tutorial(bool in3D)
	{
		new GameObject("SetLevel").AddComponent<SetLevel>();
		Camera camera = MainCamera();
		TutorialManager manager = new GameObject("TutorialManager").AddComponent<TutorialManager>();
		manager.pages = new GameObject[3];
		for (int i = 0; i < 3; i++) manager.pages[i] = new GameObject("Page" + (i + 1));
		foreach (GameObject page in manager.pages)
		{
			SetTutorialText text = page.AddComponent<SetTutorialText>();
			text.tmPro = page.AddComponent<TextMeshPro>();
			text.desktopTextToken = "tutorial_" + page.name.ToLower();
		}
		NextButtonPage next = Button("NextButtonPage", 4f, -4f).AddComponent<NextButtonPage>();
		next.tutorialManager = manager;
		next.materials = Looks("Next");
		next.enableJoystick = true;
		PrevButtonPage prev = Button("PrevButtonPage", -4f, -4f).AddComponent<PrevButtonPage>();
		prev.tutorialManager = manager;
		prev.materials = Looks("Prev");
		prev.enableJoystick = true;
		GameObject play = Button("PlayGameButton", 6f, 4f);
		if (in3D)
		{
			GotoGameScene3DButton goto3D = play.AddComponent<GotoGameScene3DButton>();
			goto3D.menuCamera = camera;
			goto3D.materials = Looks("Play");
		}
		else
		{
			GotoGameSceneButton gotoGame = play.AddComponent<GotoGameSceneButton>();
			gotoGame.menuCamera = camera;
			gotoGame.materials = Looks("Play");
		}
		Button("ReturnToLevelsButton", -6f, 4f).AddComponent<ReturnToLevelsButton>().menuCamera = camera;
	}

	static Camera MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}

	// The backdrop shows the saved theme's picture.
	static void Backdrop()
	{
		GameObject backdrop = new GameObject("Background");
		backdrop.transform.position = new Vector3(0f, 0f, 20f);
		backdrop.AddComponent<MeshRenderer>();
		ChangeBackgroundToTheme theme = backdrop.AddComponent<ChangeBackgroundToTheme>();
		theme.backgrounds = new Texture[3];
		for (int i = 0; i < 3; i++) theme.backgrounds[i] = new Texture2D(2, 2) { name = "background" + i };
	}

	// A clickable button in front of the main camera.
	static GameObject Button(string name, float x, float y)
	{
		GameObject button = new GameObject(name);
		button.transform.position = new Vector3(x, y, 10f);
		button.AddComponent<MeshRenderer>();
		button.AddComponent<BoxCollider>();
		return button;
	}

	// A button's idle, highlighted and pressed looks.
	static Material[] Looks(string name)
	{
		string[] states = { "Idle", "Over", "Pressed" };
		Material[] looks = new Material[3];
		for (int i = 0; i < 3; i++) looks[i] = new Material((Shader)null) { name = name + states[i] };
		return looks;
	}

	static SpriteRenderer SpriteAt(string name, GameObject parent, float x, float y, float z)
	{
		GameObject sprite = new GameObject(name);
		sprite.transform.parent = parent.transform;
		sprite.transform.position = new Vector3(x, y, z);
		return sprite.AddComponent<SpriteRenderer>();
	}

	static SpriteRenderer DialogButton(string name, GameObject parent, float x, ButtonsCollider.idOption option)
	{
		SpriteRenderer button = SpriteAt(name, parent, x, -1f, 10f);
		button.gameObject.AddComponent<BoxCollider>();
		button.gameObject.AddComponent<ButtonsCollider>().option = option;
		return button;
	}

	// The main menu's privacy notice and its privacy and consent buttons.
	static void PrivacyAndConsent()
	{
		GameObject notice = new GameObject("PrivacyPolicy");
		notice.AddComponent<Text>();
		// The privacy link with its own text, pinned near the right edge on the Google Play build and
		// removed on the others; its click opens the privacy page.
		GameObject link = new GameObject("PrivacyPolicyScript");
		link.transform.position = new Vector3(6f, -4f, 10f);
		link.AddComponent<SetPositionObjectScreen>().valueX = 8f;
		GameObject linkText = Ui("PrivacyText", link);
		linkText.AddComponent<Text>().text = "Privacy Policy";
		PrivacyPolicyScript privacy = link.AddComponent<PrivacyPolicyScript>();
		privacy.privacyText = linkText;
		link.AddComponent<Button>().onClick.AddListener(privacy.GoToPrivacyPolicy);
		GDPRController gdpr = new GameObject("GDPRController").AddComponent<GDPRController>();
		gdpr.btnPrivacy = new GameObject("ButtonPrivacy").AddComponent<Button>();
		gdpr.btnPrivacy.onClick.AddListener(gdpr.ClickPrivacyLink);
		gdpr.btnConsent = new GameObject("ButtonConsent").AddComponent<Button>();
		gdpr.btnConsent.onClick.AddListener(gdpr.ClickShowConsent);
		Caption(gdpr.btnPrivacy, "privacy");
		Caption(gdpr.btnConsent, "consent");
	}

	// The tile kinds that the puzzle files index, named as GameGUI and TilesScript read them.
	public static readonly string[] TileNames = { "cube_bamboo_1_1", "cube_circle_1_1", "cube_character_1_1", "cube_dragons_1_1" };

	static void GameScene()
	{
		GameObject gameCamera = NewCamera("GameCamera", true);
		gameCamera.tag = "MainCamera";
		GameObject[] tiles = new GameObject[TileNames.Length];
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i] = Host.Asset(TileNames[i]);
			tiles[i].transform.localScale = new Vector3(0.34f, 0.1f, 0.43f);
			tiles[i].AddComponent<MeshRenderer>();
			tiles[i].AddComponent<BoxCollider>();
			tiles[i].AddComponent<TilesScript>();
		}
		Game(gameCamera).tiles = tiles;

		// The level's backdrop, which the camera's adjustCamera2D fits to the screen's height.
		GameObject backdrop = new GameObject("Backdrop");
		backdrop.transform.position = new Vector3(0f, 0f, 20f);
		backdrop.AddComponent<MeshRenderer>();
		backdrop.AddComponent<SetChapterBackground>().backgrounds = Pictures("chapter", 3);
		gameCamera.AddComponent<adjustCamera2D>().obj = backdrop;
		gameCamera.AddComponent<DevicesAspectRatio>().cam = gameCamera.GetComponent<Camera>();

		// The pad's cursor whose place TilesScript's Submit clicks (it hides itself off console).
		GameObject cursor = new GameObject("JoystickCursor");
		cursor.AddComponent<SpriteRenderer>();
		CJoystickCursor joystickCursor = cursor.AddComponent<CJoystickCursor>();
		joystickCursor.gameCamera = gameCamera.GetComponent<Camera>();
		joystickCursor.spriteNormal = new Sprite { name = "cursor" };
		joystickCursor.spritePressed = new Sprite { name = "cursor_pressed" };
	}

	// The 3D game: the camera on its pivot, turned by the touch stick, the pinch and the pad's cursor;
	// the 180 tile cubes that GameGUI finds by name and copies where the puzzle file places them.
	static void GameScene3D()
	{
		Transform pivot = new GameObject("CameraPivot").transform;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.parent = pivot;
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera cam = camera.AddComponent<Camera>();
		// The camera of the tiles on the same view, through which TilesScript places a match's effects;
		// the pause and the level's end switch it off, and the main camera stays on.
		GameObject tilesCamera = new GameObject("GameCamera");
		tilesCamera.transform.SetParent(camera.transform, false);
		tilesCamera.AddComponent<Camera>();

		// The stick's area and finger, then the camera control that it drives.
		JoystickCircle stick = new GameObject("Joystick").AddComponent<JoystickCircle>();
		foreach (string part in new[] { "ThumbArea", "ThumbFinger" })
		{
			GameObject thumb = new GameObject(part);
			thumb.transform.parent = stick.transform;
			thumb.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
			thumb.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 64f, 64f);
		}
		CameraRelativeControlExt control = stick.gameObject.AddComponent<CameraRelativeControlExt>();
		control.joystickSingle = stick;
		control.cameraPivot = pivot;
		stick.cameraControl = control;
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		new GameObject("Pinch").AddComponent<Pinch>().cameraPivot = pivot;
		// The sky drifts, the lantern turns and the sign faces the camera.
		new GameObject("Sky").AddComponent<MouseLook>();
		new GameObject("Lantern").AddComponent<AutoRotate>();
		new GameObject("Sign").AddComponent<CameraFacingBillboard>().transform.position = new Vector3(0f, 3f, 2f);

		string[] kinds = { "bamboo", "circle", "dragons", "character" };
		int[] faces = { 9, 9, 3, 9 };
		for (int kind = 0; kind < kinds.Length; kind++)
			for (int face = 1; face <= faces[kind]; face++)
				for (int copy = 1; copy <= 6; copy++)
				{
					GameObject cube = new GameObject("cube_" + kinds[kind] + "_" + face + "_" + copy);
					cube.transform.localScale = new Vector3(0.34f, 0.43f, 0.2f);
					cube.AddComponent<MeshRenderer>();
					cube.AddComponent<BoxCollider>();
				}

		new GameObject("GuiMenu");
		Game(tilesCamera).joystickSingle = stick;

		// The pad's cursor on a screen-sized canvas: Submit clicks the tile under it.
		GameObject canvas = new GameObject("CanvasJoystick");
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		GameObject cursor = Ui("Cursor3D", canvas);
		cursor.AddComponent<RawImage>();
		CJoystickCursor3D cursor3D = cursor.AddComponent<CJoystickCursor3D>();
		cursor3D.CanvasJoystick = canvas.AddComponent<Canvas>();
		cursor3D.gameCamera = cam;
		cursor3D.cameraPivot = pivot;
		cursor3D.textureNormal = new Texture2D(2, 2) { name = "cursor" };
		cursor3D.texturePressed = new Texture2D(2, 2) { name = "cursor_pressed" };
	}

	// What the 2D and the 3D game share: GameGUI with its score canvas and effects, the end of the game,
	// the pause menu, the results box and the pad support.
	static GameGUI Game(GameObject gameCamera)
	{
		GameObject effectCamera = NewCamera("EffectCamera", false);
		new GameObject("selectedEffect");
		new GameObject("selectedEffect2");
		// The hide effects that GameGUI looks up for chapters above 5.
		foreach (string effect in new[] { "character", "circle", "dragon", "bamboo" })
			for (int i = 1; i <= 2; i++) new GameObject(effect + "HideEffect" + i);
		new GameObject("bambooHideEffect1s");
		new GameObject("bambooHideEffect2s");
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

		GameGUI gui = new GameObject("GameGUI").AddComponent<GameGUI>();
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
		pause.PanelButtons.AddComponent<CPanelButtons>();
		// The hide clip's event takes the panel away as it ends.
		pause.PanelButtons.AddComponent<Animator>().events["PauseMenu_Hide"] = "HidePanelMenu";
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

		// The pad support with its two event systems and the pause button it hides.
		JSupport support = new GameObject("JSupport").AddComponent<JSupport>();
		support.esXboxController = Inactive("EventSystemXbox").AddComponent<EventSystem>();
		support.esPsController = Inactive("EventSystemPS").AddComponent<EventSystem>();
		support.PauseButton = pause.PauseButton;
		return gui;
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject NewCamera(string name, bool orthographic)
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

	static Texture[] Pictures(string name, int count)
	{
		Texture[] pictures = new Texture[count];
		for (int i = 0; i < count; i++) pictures[i] = new Texture2D(2, 2) { name = name + i };
		return pictures;
	}

	// A popup button's normal, hover and pressed looks, and the pad's key that presses it on console.
	static void PadButton(SpriteRenderer button, KeyCode key)
	{
		ButtonsPopup pad = button.gameObject.AddComponent<ButtonsPopup>();
		pad.sprites = new[] { new Sprite { name = button.name }, new Sprite { name = button.name + "Over" }, new Sprite { name = button.name + "Pressed" } };
		pad.actionButton = key;
	}

	// A button's caption, in capitals, from the localization file.
	static void Caption(Button button, string key)
	{
		SetUITextLocalizedText caption = Ui("Caption", button.gameObject).AddComponent<SetUITextLocalizedText>();
		caption.uiText = caption.gameObject.AddComponent<Text>();
		caption.localizationKey = key;
		caption.uppercase = true;
	}
}
