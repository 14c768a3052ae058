/*
 * Plays game sound effects through one AudioSource on a single object that is created from a
 * Resources prefab on first use and kept across scene loads. Callers pass a Sound value to the
 * static Play, which gets the object through Instance, stops whatever is playing and starts the
 * coroutine for that value. Each coroutine loads its clip by resource path, restores the shared
 * source settings with setAudioDefaults, may adjust the volume and route the source through
 * AudioManager, and then plays unless the static isMute flag is set. All sounds share _audio, so
 * one sound's clip and settings stay on the source until the next sound overwrites them.
 */
using UnityEngine;
using System.Collections;
using SaveGame;

/// <summary>
/// Single persistent sound player. Every sound goes through one AudioSource, so starting a sound
/// cuts off the one before it.
/// </summary>
public class SoundEffect : MonoBehaviour
{
	/// <summary>
	/// Each access searches the scene by name, and Play reads Instance many times per call, so that
	/// search repeats each time. When an object named SoundEffect already exists, the cached static
	/// field is returned as is, and its value comes only from an earlier pass through the creation
	/// branch.
	/// </summary>
	public static SoundEffect Instance
	{
		get
		{
			// Looks the object up by name on every access. The name set below is what lets later
			// calls find it instead of creating another.
			GameObject soundGO = GameObject.Find("SoundEffect");
			if (soundGO == null)
			{
				// Reads the mute flag before the prefab's Awake, which reads it again. A stored
				// value of 1 means muted.
				isMute = SaveGameManager.GetInt("SoundOn", 0) == 1;
				// The as cast yields the instantiated GameObject. The lines below expect the
				// prefab to carry both a SoundEffect and an AudioSource component.
				soundGO = Instantiate(Resources.Load("SoundEffect")) as GameObject;
				soundGO.name = "SoundEffect";
				soundGO.transform.localPosition = new Vector3(0, 0, 0);

				// instance and _audio are assigned only here. Awake does not set them.
				instance = soundGO.GetComponent<SoundEffect>();
				instance._audio = soundGO.GetComponent<AudioSource>();

				// Kept across scene loads so later lookups keep finding the same object.
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	/// <summary>
	/// Never assigned here, so it stays 0. Play returns it and the coroutines wait on it.
	/// </summary>
	private static float timeOfSound = 0;
	/// <summary>
	/// The one source that every coroutine writes its clip and settings to. It is set by the
	/// Instance getter, and setAudioDefaults uses it without a null check.
	/// </summary>
	public AudioSource _audio;

    /// <summary>
    /// Checked only just before each _audio.Play, so changing it does not silence a clip already
    /// playing. Stop does that.
    /// </summary>
    public static bool isMute = false;

	private static SoundEffect instance;	

	/// <summary>
	/// Runs during Instantiate in the getter, so on creation the flag is read twice, with the same
	/// key and default. The default of 0 means sound is on when nothing is stored.
	/// </summary>
	private void Awake()
	{
		isMute = SaveGameManager.GetInt("SoundOn", 0) == 1;
	}

	private void Update()
	{
    }


	/// <summary>
	/// Stops the current clip before starting the new one, then returns timeOfSound as the wait
	/// time.
	/// </summary>
	public static float Play(Sound soundName)
	{
		if (Instance != null)
		{
			if (Instance != null && Instance._audio != null)
			{
				// Reset some stuff here
				Instance._audio.Stop();
			}
			// StartCoroutine runs a coroutine up to its first yield at once, so the clip is loaded
			// and started before Play returns. A value with no case falls to default and plays
			// nothing, but the previous clip has already been stopped.
			switch (soundName)
			{
				case Sound.click:
					Instance.StartCoroutine(Instance.Click());

					break;
				case Sound.bamboo:
					Instance.StartCoroutine(Instance.Bamboo());
					break;
				case Sound.circle:
					Instance.StartCoroutine(Instance.Circle());
					break;
				case Sound.greendragon:
					Instance.StartCoroutine(Instance.GreenDragon());
					break;
				case Sound.reddragon:
					Instance.StartCoroutine(Instance.RedDragon());
					break;
				case Sound.whitedragon:
					Instance.StartCoroutine(Instance.WhiteDragon());
					break;
				case Sound.badtile:
					Instance.StartCoroutine(Instance.BadTile());
					break;
				case Sound.endgame:
					Instance.StartCoroutine(Instance.EndGame());
					break;
				case Sound.character:
					Instance.StartCoroutine(Instance.Character());
					break;
				case Sound.season:
					Instance.StartCoroutine(Instance.Season());
					break;
				case Sound.wind:
					Instance.StartCoroutine(Instance.Wind());
					break;
				case Sound.win1:
					Instance.StartCoroutine(Instance.Win1());
					break;
				case Sound.win2:
					Instance.StartCoroutine(Instance.Win2());
					break;
				case Sound.fail1:
					Instance.StartCoroutine(Instance.Fail1());
					break;
				case Sound.fail2:
					Instance.StartCoroutine(Instance.Fail2());
					break;
				case Sound.sleeping:
					Instance.StartCoroutine(Instance.Sleeping());
					break;
				case Sound.refresh:
					Instance.StartCoroutine(Instance.Refresh());
					break;
				case Sound.openworld:
					Instance.StartCoroutine(Instance.OpenWorld());
					break;
				case Sound.click1:
					Instance.StartCoroutine(Instance.Click1());
					break;
				case Sound.dog:
					Instance.StartCoroutine(Instance.Dog());
					break;
				case Sound.cat:
					Instance.StartCoroutine(Instance.Cat());
					break;
				case Sound.rabbit:
					Instance.StartCoroutine(Instance.Rabbit());
					break;
				case Sound.chicken:
					Instance.StartCoroutine(Instance.Chicken());
					break;
				case Sound.duck:
					Instance.StartCoroutine(Instance.Duck());
					break;
				case Sound.horse:
					Instance.StartCoroutine(Instance.Horse());
					break;
				case Sound.cow:
					Instance.StartCoroutine(Instance.Cow());
					break;
				case Sound.pig:
					Instance.StartCoroutine(Instance.Pig());
					break;
				case Sound.goat:
					Instance.StartCoroutine(Instance.Goat());
					break;
				case Sound.sheep:
					Instance.StartCoroutine(Instance.Sheep());
					break;
				case Sound.turkey:
					Instance.StartCoroutine(Instance.Turkey());
					break;
				case Sound.bull:
					Instance.StartCoroutine(Instance.Bull());
					break;
				case Sound.chick:
					Instance.StartCoroutine(Instance.Chick());
					break;
				case Sound.rooster:
					Instance.StartCoroutine(Instance.Rooster());
					break;
				case Sound.farmer:
					Instance.StartCoroutine(Instance.Farmer());
					break;
				case Sound.tractor:
					Instance.StartCoroutine(Instance.Tractor());
					break;
				case Sound.othermatch:
					Instance.StartCoroutine(Instance.OtherMatch());
					break;
				default:
					break;
			}
		}

		// Callers that wait on this value wait the same time whichever clip was chosen.
		return timeOfSound;
	}

	/// <summary>
	/// Stops the shared source without changing isMute, so a sound started later plays normally.
	/// </summary>
	public static void Stop()
	{
		if (Instance != null && Instance._audio != null)
		{
			Instance._audio.Stop();
		}
	}

	/// <summary>
	/// Every play resets these, so a per-sound volume must be set after this call, as Click does.
	/// </summary>
	public void setAudioDefaults()
	{
		_audio.loop = false;
		_audio.volume = 0.6f;
		_audio.bypassEffects = false;
		// Ignores the listener's volume, so the 0.6 volume holds whatever the global listener
		// volume is.
		_audio.ignoreListenerVolume = true ;
		_audio.dopplerLevel = 0f ;
		_audio.rolloffMode = AudioRolloffMode.Linear ;
		_audio.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
		// A spatialBlend of 0 plays the sound fully 2D, so the object's position does not affect
		// it.
		_audio.spatialBlend = 0f;
	}


	/// <summary>
	/// The steps here are shared by every coroutine. Set the clip, reset the defaults, adjust the
	/// volume, route the source, play when unmuted, then wait.
	/// </summary>
	private IEnumerator Click()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/click");
		setAudioDefaults();
		// Set after setAudioDefaults, otherwise it would be reset to 0.6.
		_audio.volume = 0.5f;
		// Routes the source through AudioManager. The animal sounds below skip this call.
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		// When muted, the clip is still loaded and configured but not played.
		if (!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	/// <summary>
	/// Same volume and routing as Click. Only the resource path differs, and this path contains a
	/// space.
	/// </summary>
	private IEnumerator Click1()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/click 1");
		setAudioDefaults();
		_audio.volume = 0.5f;
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Unlike the click sounds, this plays at the 0.6 default because nothing changes the volume
	/// after setAudioDefaults.
	/// </summary>
	private IEnumerator Bamboo()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/bamboo-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// The tile sounds from here through Season follow Bamboo's steps and default volume. Only the
	/// resource path differs.
	/// </summary>
	private IEnumerator Circle()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/circle-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}


		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Character()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/character-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Wind()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/wind-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Season()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/season-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// The three dragon sounds follow the same steps. The clip is loaded again on every play rather
	/// than kept in a field.
	/// </summary>
	private IEnumerator GreenDragon()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/green-dragon");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator RedDragon()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/red-dragon");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator WhiteDragon()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/white-dragon");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Like the tile sounds, starting this stops whatever was playing when Play was called, a click
	/// included.
	/// </summary>
	private IEnumerator BadTile()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/bad-tile");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Plays once, because setAudioDefaults turns looping off before every sound.
	/// </summary>
	private IEnumerator EndGame()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/end-game");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// The theme is read from PlayerPrefs on every play, while the mute flag is read through
	/// SaveGameManager, so the two settings come from different stores.
	/// </summary>
	private IEnumerator Win1()
	{
		// Theme 1 loads from AudioBM, every other theme from Audio. The same split is used for
		// win2, fail1 and fail2.
		if(PlayerPrefs.GetInt("CurrentTheme", 0) != (int)Theme.Barnyard)
			_audio.clip = (AudioClip)Resources.Load("Audio/win1");
		else
			_audio.clip = (AudioClip)Resources.Load("AudioBM/win1");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Win2()
	{
		if(PlayerPrefs.GetInt("CurrentTheme", 0) != (int)Theme.Barnyard)
			_audio.clip = (AudioClip)Resources.Load("Audio/win2");
		else
			_audio.clip = (AudioClip)Resources.Load("AudioBM/win2");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Fail1()
	{
		// The check compares only with Barnyard, so every other stored theme value takes the Audio
		// folder.
		if(PlayerPrefs.GetInt("CurrentTheme", 0) != (int)Theme.Barnyard)
			_audio.clip = (AudioClip)Resources.Load("Audio/fail1");
		else
			_audio.clip = (AudioClip)Resources.Load("AudioBM/fail1");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Fail2()
	{
		if(PlayerPrefs.GetInt("CurrentTheme", 0) != (int)Theme.Barnyard)
			_audio.clip = (AudioClip)Resources.Load("Audio/fail2");
		else
			_audio.clip = (AudioClip)Resources.Load("AudioBM/fail2");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Sleeping()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/sleeping");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator Refresh()
	{
		_audio.clip = (AudioClip)Resources.Load("Audio/refresh");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	private IEnumerator OpenWorld()
	{
		// Resources.Load returns null for a path with no asset, which leaves the clip empty and
		// nothing is heard.
		_audio.clip = (AudioClip)Resources.Load("Audio/openworld");
		setAudioDefaults();
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Loads only from AudioBM, whatever the current theme.
	/// </summary>
	private IEnumerator Dog()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/dog");
		// No AudioManager call follows, so the source keeps whatever AudioManager set during the
		// last routed sound.
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		// Nothing follows the wait, so its end changes neither the sound nor the source.
		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Cat()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/cat");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Rabbit()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/rabbit");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Chicken()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/chicken");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Duck()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/duck");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Horse()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/horse");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Cow()
	{
		// Like every animal sound, this plays at the 0.6 default volume set by setAudioDefaults.
		_audio.clip = (AudioClip)Resources.Load("AudioBM/cow");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Pig()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/pig");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Goat()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/goat");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Sheep()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/sheep");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Turkey()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/turkey");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Bull()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/bull");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Chick()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/chick");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Farmer()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/farmer");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Tractor()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/tractor");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	private IEnumerator Rooster()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/rooster");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
	/// <summary>
	/// Loads from AudioBM like the animal sounds and likewise skips AudioManager, unlike Bamboo and
	/// the other tile sounds.
	/// </summary>
	private IEnumerator OtherMatch()
	{
		_audio.clip = (AudioClip)Resources.Load("AudioBM/othermatch");
		setAudioDefaults();

		if (!isMute)
		{
			_audio.Play();
		}

		yield return new WaitForSeconds(timeOfSound);
	}
}
