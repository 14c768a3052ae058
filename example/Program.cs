// The start: plays the host's part. It registers the scenes, loads "startGame" as the player does
// and steps frames while the game moves on.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadFirstScene("startGame");
		for (int i = 0; i < 10 && SceneManager.GetActiveScene().name != "MainMenu"; i++) Host.Step();
		Host.Step();
		Debug.Log("Main menu up: " + (Object.FindObjectOfType<MainMenu>() != null));
	}
}
