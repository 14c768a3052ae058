/*
 * Once the game has started, points the level grid at the group named after the current chapter
 * and rebuilds it, so chapter 0 maps to "World 1".
 */
using UnityEngine;
using MadLevelManager;

public class SetWorldGroupByName : MonoBehaviour {

    public MadLevelGridLayout mlGridLayout;
    
	// Use this for initialization
	void Awake () {

        if (GameGUI.started) {
            mlGridLayout.configurationGroup = MadLevelManager.MadLevel.activeConfiguration.FindGroupByName("World " + (GameGUI.globalChapter + 1)).id;
            mlGridLayout.UpdateLayout(true);
        }
    }
}
