/*
 * Clears the level manager's saved profile, then saves so the reset persists.
 */
using UnityEngine;

public class ResetScore : MonoBehaviour {

    public ResetScore() { }

    // Use this for initialization
    public void ResetAllScores() {

        MadLevelManager.MadLevelProfile.Reset();
        MadLevelManager.MadLevelProfile.Save();


    }


}
