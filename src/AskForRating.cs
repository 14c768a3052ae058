/*
 * Keeps a persistent count of three-star wins in PlayerPrefs under "Review3StarGamesWon" and shows
 * a native rating dialog that links to the store for the current build. Each method rereads the
 * key first, so timesPlayed only mirrors the last read value.
 */
using UnityEngine;

public class AskForRating : MonoBehaviour
{
	private int timesPlayed = 0;
	private string androidUrlStore = string.Empty;

	// Use this for initialization
	void Start ()
	{
		timesPlayed = PlayerPrefs.GetInt ("Review3StarGamesWon", 0);
	}

	public int getTimesPlayed ()
	{
		timesPlayed = PlayerPrefs.GetInt ("Review3StarGamesWon", 0);
		return timesPlayed;
	}

	public void updateCounter ()
	{
		timesPlayed = PlayerPrefs.GetInt ("Review3StarGamesWon", 0);
		timesPlayed++;
		// Save writes the new count to disk right away rather than waiting for application exit.
		PlayerPrefs.SetInt ("Review3StarGamesWon", timesPlayed);
		PlayerPrefs.Save ();
		Debug.Log ("Times Played" + timesPlayed);
	}

	public void showAlertDialog ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			/* If the platform is android, we display the rating dialog for each user platform */
			if (GamePlay.androidversion == AndroidVersion.GooglePlayVersion || GamePlay.androidversion == AndroidVersion.KindleFireVersion) {
				// This must run first so that androidUrlStore holds the link passed to the dialog.
				getUrlAndroidStore ();
				NativeAndroidBridge.showDialogRate ("Mahjong Deluxe 3", Localization.getLocalizedString ("ratings"), androidUrlStore);
			}
		}
	}

	private void getUrlAndroidStore ()
	{
		// Kindle uses the amzn scheme, Nook uses a web search URL, and every other build uses the
		// market scheme. Each link ends with the app identifier.
		if (GamePlay.androidversion == AndroidVersion.KindleFireVersion) {
			androidUrlStore = "amzn://apps/android?p=" + Application.identifier;
		} else if (GamePlay.androidversion == AndroidVersion.NookVersion) {
			androidUrlStore = "https://www.barnesandnoble.com/s/" + Application.identifier;
		} else {
			androidUrlStore = "market://details?id=" + Application.identifier;
		}
	}

	public void DelayShowRateDialog (string index)
	{
		// Subtracting 5 restarts the count toward the next prompt. For example, 5 becomes 0, so
		// the dialog comes back after five more three-star wins.
		timesPlayed = PlayerPrefs.GetInt ("Review3StarGamesWon", 0);
		PlayerPrefs.SetInt ("Review3StarGamesWon", timesPlayed - 5);
		PlayerPrefs.Save ();
	}
}
