/*
 * Hides the object named PrivacyPolicy at start and swaps in localized privacy text when the
 * system language is Chinese. It also offers a handler that opens the privacy policy page in the
 * browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyScript : MonoBehaviour {

    public GameObject privacyText;

    // Use this for initialization
    void Start () {

        GameObject privacyHide = GameObject.Find("PrivacyPolicy");
        privacyHide.SetActive(false);

        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
            Text pText = privacyText.GetComponent<Text>();
            pText.text = Localization.getLocalizedString("privacy");
        }
				

	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void GoToPrivacyPolicy() {
        Application.OpenURL("http://www.lanmeza.com/privacy.html");
    }
}
