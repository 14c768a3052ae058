// The host's part of building the game's scenes: what Unity would load from the scene files, made
// in code with only the objects that the scenes' scripts look up or are handed.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("startGame", StartGame);
		Host.RegisterScene("MainMenu", MainMenuScene);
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
}
