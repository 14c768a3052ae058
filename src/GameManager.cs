/*
 * Declares a plain class with one static method that takes an audio source.
 */
using System.Collections.Generic;		// Required for lists !
using UnityEngine;
using UnityEngine.UI;

public class GameManager {

    public static void AssignAudioToTVAndGamePad(AudioSource audio)
    {
     }
}
