/*
 * Offers one static method taking an AudioSource; its body does nothing.
 */
using UnityEngine;

public class AudioManager {
	public static void AssignAudioToTVAndGamePad(AudioSource audio){
	}
}
