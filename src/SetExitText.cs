using UnityEngine;

public class SetExitText : MonoBehaviour {

    public TextMesh textMesh;
    public string token = string.Empty;

    public SetExitText() { }

    // Use this for initialization
    void Start()
    {

        // token must name a localization entry; the text is set once in Start.
        textMesh.text = Localization.getLocalizedString(token);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
