using UnityEngine;

public class SetChapter : MonoBehaviour {

    /// <summary>
    /// This get the value of a string in the Mad Level Manage and convert them in a global var ( GameGUI.globalChapter )
    /// </summary>

	// Use this for initialization
	void Awake () {
        
    }

    void Start() {
		// Without arguments the previous globalChapter stays; non-numeric arguments make int.Parse
		// throw.
		if(!string.IsNullOrEmpty(MadLevelManager.MadLevel.arguments)) {
			GameGUI.globalChapter = int.Parse(MadLevelManager.MadLevel.arguments);		
            PlayerPrefs.SetString("LastWorldPlayed", MadLevelManager.MadLevel.lastPlayedLevelName);
            PlayerPrefs.SetInt("LastChapterPlayed", GameGUI.globalChapter);

            // Writes the last world and chapter to disk at once.
            PlayerPrefs.Save();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
