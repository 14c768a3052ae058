using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// The start: the startGame scene's script marks the game as started and opens the main menu.
/// </summary>
public class InitGame : MonoBehaviour
{
    void Start()
    {
        GameGUI.started = true;
        SceneManager.LoadScene("MainMenu");
    }


    // Update is called once per frame
    void Update()
    {
    }

}
