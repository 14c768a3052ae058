using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes of the menus and the game. There is no transition effect: the scene is loaded
/// directly.
/// </summary>
public class TransitionManager
{
	// Made at once, because BackToMainMenu uses the field without going through Instance.
	public static TransitionManager instance = new TransitionManager();

	public static TransitionManager Instance {
		get {
			// Nothing else creates it, so it is made again here if it was cleared.
			if (instance == null) {
				instance = new TransitionManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// useTransition asks for a transition effect; there is none, so it does not change the load.
	/// </summary>
	public void LoadScene(string sceneName, bool useTransition)
	{
		SceneManager.LoadScene(sceneName);
	}
}
