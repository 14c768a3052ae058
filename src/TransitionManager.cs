using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes of the menus and the game. With a transition, the scene is loaded after half a
/// second of game time, so a key pressed in one scene is released there; without, at once.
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

	public void LoadScene(string sceneName, bool useTransition)
	{
		if (!useTransition) {
			SceneManager.LoadScene(sceneName);
			return;
		}
		// The wait runs in the player loop on an object kept across loads, found by its name as
		// MusicEffect's is.
		GameObject go = GameObject.Find("TransitionManager");
		if (go == null) {
			go = new GameObject("TransitionManager", typeof(Wait));
			Object.DontDestroyOnLoad(go);
		}
		go.GetComponent<Wait>().StartCoroutine(Load(sceneName));
	}

	IEnumerator Load(string sceneName)
	{
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene(sceneName);
	}

	// Only a behaviour runs coroutines; this one has nothing else to do.
	class Wait : MonoBehaviour { }
}
