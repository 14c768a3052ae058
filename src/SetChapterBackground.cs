/*
 * Sets the background texture from the current level number, wrapped over the array.
 */
using UnityEngine;

public class SetChapterBackground : MonoBehaviour {

    public Texture[] backgrounds;

    // Use this for initialization

    void Awake() {

        int number = GameGUI.globalLevel % backgrounds.Length;

        // C# remainders keep the sign, so a negative level maps to index 0.
        if (number < 0 || number > (backgrounds.Length - 1)) number = 0;

        GetComponent<Renderer>().material.mainTexture = backgrounds[number];

    }


}
