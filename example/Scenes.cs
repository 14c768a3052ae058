// The host's part of building the game's scenes: what Unity would load from the scene files, made
// in code with only the objects that the scenes' scripts look up or are handed.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		RegisterAudio();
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
		Host.RegisterScene("Tutorial", () => Tutorial(false));
		Host.RegisterScene("Tutorial3D", () => Tutorial(true));
	}

	// The persistent players SoundEffect and MusicEffect load these prefabs from Resources.
	public static void RegisterAudio()
	{
		GameObject sound = Host.Asset("SoundEffect");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundEffect>();
		Resources.Register("SoundEffect", sound);
		GameObject music = Host.Asset("MusicEffect");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicEffect>();
		Resources.Register("MusicEffect", music);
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
		Camera camera = MainCamera();
		Backdrop();
		Button("PlayButton", 0f, -2f).AddComponent<PlayButton>().materials = Looks("Play");
		GameObject exit = Button("ExitButton", 0f, 3f);
		exit.GetComponent<MeshRenderer>().enabled = false;
		ExitButton exitButton = exit.AddComponent<ExitButton>();
		exitButton.menuCamera = camera;
		exitButton.materials = Looks("Exit");
		Button("GotoWeb", -6f, -4f).AddComponent<GotoWeb>();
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
		popup.background = Sprite("Background", popupObject, 0f, 0f, 12f);
		popup.borderWindow = Sprite("BorderWindow", popupObject, 0f, 0f, 11f);
		popup.btnYes = DialogButton("BtnYes", popupObject, -2f, ButtonsCollider.idOption.btnYes);
		popup.btnNo = DialogButton("BtnNo", popupObject, 2f, ButtonsCollider.idOption.btnNo);
		GameObject text = new GameObject("TextExit");
		text.transform.parent = popupObject.transform;
		text.AddComponent<MeshRenderer>();
		popup.textExit = text.AddComponent<TextMesh>();
	}

	// Until the game scene is built here, only the level select glue that a level icon's scene carries.
	static void GameScene()
	{
		new GameObject("SetLevel").AddComponent<SetLevel>();
	}

	// Three pages, the page buttons, back to the levels on the left and on to the game on the right.
	static void Tutorial(bool in3D)
	{
		Camera camera = MainCamera();
		TutorialManager manager = new GameObject("TutorialManager").AddComponent<TutorialManager>();
		manager.pages = new GameObject[3];
		for (int i = 0; i < 3; i++) manager.pages[i] = new GameObject("Page" + (i + 1));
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

	static SpriteRenderer Sprite(string name, GameObject parent, float x, float y, float z)
	{
		GameObject sprite = new GameObject(name);
		sprite.transform.parent = parent.transform;
		sprite.transform.position = new Vector3(x, y, z);
		return sprite.AddComponent<SpriteRenderer>();
	}

	static SpriteRenderer DialogButton(string name, GameObject parent, float x, ButtonsCollider.idOption option)
	{
		SpriteRenderer button = Sprite(name, parent, x, -1f, 10f);
		button.gameObject.AddComponent<BoxCollider>();
		button.gameObject.AddComponent<ButtonsCollider>().option = option;
		return button;
	}
}
