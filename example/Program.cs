// The start: plays the host's part. It registers the scenes, loads "startGame" as the player does
// and steps frames while the game moves on: the main menu, a level played to its end, the results.
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadFirstScene("startGame");
		StepUntil(() => SceneManager.GetActiveScene().name == "MainMenu");
		Host.Step();

		// Return on the main menu opens the level select at chapter 1; its icon for level 1 opens the
		// Tutorial, whose Play opens the game scene.
		Input.SetKey(KeyCode.Return, true);
		Host.Step();
		Input.SetKey(KeyCode.Return, false);
		StepUntil(() => SceneManager.GetActiveScene().name == "LevelsScene");
		Host.Step();
		Scenes.LevelIcon(0);
		Host.Run(0.6f);
		Host.Click(GameObject.Find("PlayGameButton"));
		StepUntil(() => SceneManager.GetActiveScene().name == "GameScene");
		Host.Step();
		PlayLevel();

		Debug.Log(GameGUI.gameEnded_levelCompleted ? "Level cleared" : "Level lost");
		CResultManager result = CResultManager.Instance;
		StepUntil(() => result.ButtonMainMenu.gameObject.activeSelf);
		Debug.Log("Results: match points " + result.textMatchPoints.text + ", completion bonus " + result.textCompletionBonus.text
			+ ", time bonus " + result.textTimeBonus.text + ", final score " + result.textFinalScore.text + ", stars " + GameGUI.starsWon);
		Debug.Log("Saved best for " + MadLevelManager.MadLevel.currentLevelName + ": "
			+ MadLevelManager.MadLevelProfile.GetLevelInteger(MadLevelManager.MadLevel.currentLevelName, "score"));
		if (result.ButtonNextLevel.gameObject.activeSelf)
		{
			result.ButtonNextLevel.onClick.Invoke();
			StepUntil(() => CResultManager.Instance != result && CResultManager.Instance != null);
			Host.Step();
			Debug.Log("Next level: level " + (GameGUI.globalLevel + 1) + " with " + GameGUI.puzzletiles + " tiles");
		}
	}

	// Clicks open matching pairs, as a player would, until the level ends.
	static void PlayLevel()
	{
		while (!GameGUI.gameFinished)
		{
			GameGUI.gameGui.setupOpenTilesArray2d();
			GameObject[] pair = OpenPair();
			if (pair == null)
			{
				Host.Run(0.5f);
				continue;
			}
			foreach (GameObject tile in pair)
			{
				Thread.Sleep(110);
				Host.Click(tile);
			}
			Debug.Log("Matched " + pair[0].name + ": score " + GameGUI.totalPoints);
			Host.Step();
		}
	}

	static GameObject[] OpenPair()
	{
		for (int i = 0; i < GameGUI.puzzletiles; i++)
			for (int j = i + 1; j < GameGUI.puzzletiles; j++)
			{
				GameObject a = GameGUI.arrayTilesInPuzzle[i], b = GameGUI.arrayTilesInPuzzle[j];
				if (a != null && b != null && a.activeSelf && b.activeSelf && a.name == b.name
					&& GameGUI.gameGui.isTileOpen2d(a) && GameGUI.gameGui.isTileOpen2d(b))
					return new[] { a, b };
			}
		return null;
	}

	static void StepUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++) Host.Step();
	}
}
