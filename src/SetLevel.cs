using UnityEngine;

public class SetLevel : MonoBehaviour
{

    /// <summary>
    /// This get the value of a string in the Mad Level Manage and convert them in a global var ( GameGUI.globalLevel )
    /// </summary>

    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

        if (!string.IsNullOrEmpty(MadLevelManager.MadLevel.arguments)) {
            // Uses globalChapter as left by SetChapter; chapter 0 writes key
            // "LastLevelPlayedWorld1".
            GameGUI.globalLevel = int.Parse(MadLevelManager.MadLevel.arguments);
            PlayerPrefs.SetInt("LastLevelPlayedWorld" + (GameGUI.globalChapter + 1), GameGUI.globalLevel);  
            PlayerPrefs.Save();
        }

        // Level music starts even when no arguments were passed.
        MusicEffect.Play(Music.gamemusic);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
