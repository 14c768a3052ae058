/*
 * Redirects to startGame one frame after Awake whenever this menu loads before GameGUI.started is
 * set; InitGame sets that flag and loads this menu again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void Awake()
    {
        if (!GameGUI.started)
        {
            StartCoroutine("LoadStartScene");
        }
    }
    IEnumerator LoadStartScene()
    {


        yield return null;


        SceneManager.LoadScene("startGame");
    }

    public void Start()
    {


    }

    public void Update()
    {

    }
}
