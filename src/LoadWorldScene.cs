/*
 * Starts an asynchronous load of the WorldsScene scene as soon as this component starts.
 */
using UnityEngine;

public class LoadWorldScene : MonoBehaviour
{
    public void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("WorldsScene");
    }

    public void Update()
    {

    }
}
