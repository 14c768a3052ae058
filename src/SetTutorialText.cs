/*
 * Sets the TextMeshPro text from the localized string for desktopTextToken.
 */
using UnityEngine;
using TMPro;

public class SetTutorialText : MonoBehaviour {
    
    public TextMeshPro tmPro;

    public string desktopTextToken;
   
    // Use this for initialization
    void Start () {

        string loadString = desktopTextToken;

        tmPro.text = Localization.getLocalizedString(loadString);

        // The same lookup runs again when the result is null, empty or just the token itself.
        if (tmPro.text == null || tmPro.text == string.Empty || tmPro.text == loadString) {
            tmPro.text = Localization.getLocalizedString(desktopTextToken);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
