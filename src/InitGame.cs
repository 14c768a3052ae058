using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// The start: the startGame scene's script marks the game as started, starts the menu music and
/// opens the main menu.
/// </summary>
public class InitGame : MonoBehaviour
{
    void Start()
    {
        GameGUI.started = true;
        MusicEffect.Play(Music.menumusic);
        SceneManager.LoadScene("MainMenu");
    }


    // Update is called once per frame
    void Update()
    {
    }

}
