using UnityEngine;
using UnityEngine.UI;

    public class SetUITextLocalizedText : MonoBehaviour {

        public Text uiText;
        public string localizationKey;
        public bool uppercase;


    // Use this for initialization
    void Start () {
        uiText.text = Localization.getLocalizedString(localizationKey);

            // Uppercasing runs after lookup and follows the current culture's rules.
            if (uppercase) {
                uiText.text = uiText.text.ToUpper();
            }

        }
    
        // Update is called once per frame
        void Update () {
	
	}
}
