using UnityEngine;
using MadLevelManager;

public class SetWorldText : MonoBehaviour {

    public MadText madText;
    public MadText madTextLevelNumer;
    public int world;
	
	// Use this for initialization
	void Start () {
        // world 0 means read it from the level number text, which must parse as an integer.
        if(world == 0 && madTextLevelNumer) {
            world = int.Parse(madTextLevelNumer.text);
        }
	    if(madText) {
            madText.text = Localization.getLocalizedString("world" + world);   
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
