/*
 * Opens a products web page when the button is pressed and released over it, playing a sound
 * first. The page depends on the Android build: Kindle Fire, Nook, or a general Android page for
 * all other builds.
 */
using UnityEngine;

public class GotoWeb : MonoBehaviour
{
    bool wasClicked;
    public GameObject moreGamesRequestor;
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnMouseDown()
    {
        wasClicked = true;
        Activate();
    }

    public void OnMouseUp()
    {
        if (wasClicked)
        {
            wasClicked = false;
            SoundEffect.Play(Sound.Ong);

            if (GamePlay.androidversion == AndroidVersion.KindleFireVersion)
                Application.OpenURL("http://www.gamestudio.example/index.php/products/kindlefireapps");
            else if (GamePlay.androidversion == AndroidVersion.NookVersion)
                Application.OpenURL("http://www.gamestudio.example/index.php/products/nookapps");
            else
                Application.OpenURL("http://www.gamestudio.example/index.php/products/androidapps");
        }
    }


    public void OnMouseEnter()
    {
        if (wasClicked)
        {
            Activate();
        }
    }


    /// <summary>
    /// Leaving the collider clears the pending press, so releasing elsewhere opens nothing.
    /// </summary>
    public void OnMouseExit()
    {
        wasClicked = false;
        Deactivate();
    }



    public void Activate()
    {
    }


    public void Deactivate()
    {
    }
}
