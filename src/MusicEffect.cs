/*
 * Plays menu and game background music through one AudioSource that persists across scene loads.
 * Instance finds or creates a "MusicEffect" object from Resources, and the static Play, Pause and
 * Stop calls act on it. The track depends on the saved CurrentTheme and, for game music, on a
 * SongOn index that advances each time a game track starts. Game tracks do not loop, so Update
 * starts the game music again when it ends, unless muted or held. isMute is set when the saved
 * MusicOn value is 1.
 */
using UnityEngine;
using System.Collections;
using SaveGame;

public class MusicEffect : MonoBehaviour {

	/// <summary>
	/// Set by Instance when it creates the object.
	/// </summary>
	public AudioSource _audio	= null;
	
	/// <summary>
	/// Last requested music kind; Play compares it to avoid restarting music that is already
	/// playing.
	/// </summary>
	public Music 	 _lastMusic		  = Music.menumusic;
	
	public static		 bool	isMute	= false;
	// Set by Pause and Stop, so that Update does not take the held song for one that has ended.
	static private bool   isHeld  	= false;
	//////////////////////////////
	static private MusicEffect instance = null;
	/// <summary>
	/// Returned by Play and awaited at the end of both music coroutines.
	/// </summary>
	static private float  timeOfSound  	= 0;

	//////////////////////////////
    public static MusicEffect Instance
    {
		get
		{
			// Looks the object up by name on every access and creates one only if none exists.
			GameObject musicGO 	= GameObject.Find("MusicEffect");
			if (musicGO == null)
			{
				isMute = SaveGame.SaveGameManager.GetInt("MusicOn", 0) == 1;
				// Создадим объект
		        musicGO = (GameObject)GameObject.Instantiate(Resources.Load("MusicEffect"));
				musicGO.name = "MusicEffect";
				musicGO.transform.localPosition = new Vector3(0 , 0 , 0);
				instance    	    = musicGO.GetComponent<MusicEffect>();
				instance._audio 	= musicGO.GetComponent<AudioSource>();		
				DontDestroyOnLoad(instance.gameObject);	
			}			
			return instance;
		}
    }
	//---------------------------
	void Awake()
	{
		isMute = SaveGame.SaveGameManager.GetInt("MusicOn", 0) == 1;		
	}

	//---------------------
	void Update()
	{
		// Update does nothing until Instance has set the static instance.
		if (!instance)
			return;
		// Если грает игровая музыка, то по окончании - запустить заново
		if (Instance._lastMusic == Music.gamemusic && !isMute && !isHeld)
		{
			if (_audio != null)
			{
				if (!_audio.isPlaying)
				{	
					StartCoroutine(GameMusic());
				}
			}			
		}	
	}

    /// <summary>
	/// Воспроизводит мелодию (если не установлен mute)
	/// </summary>
	public static float Play(Music musicName)
	{
		if (Instance != null)
		{
			// Restarts when muted, idle or when a different kind is requested; the same kind that
			// is already playing is left alone.
			if (isMute || !Instance._audio.isPlaying || Instance._lastMusic != musicName)
			{
				Instance._lastMusic = musicName;
				isHeld = false;
				if (!isMute)
					Instance._audio.Stop();
				switch (musicName)
				{
					case Music.menumusic		: Instance.StartCoroutine(Instance.MenuMusic());
												  break;
					case Music.gamemusic	  	: Instance.StartCoroutine(Instance.GameMusic());
												  break;
				}				
			}		
		}
		return timeOfSound;
	}
	
	
    public static void Play()
    {
		if (Instance._audio != null)
		{
			isHeld = false;
			Instance._audio.Play();
		}
	}
	
    public static void Pause()
    {
		if (Instance._audio != null)
		{
			isHeld = true;
			Instance._audio.Pause();
		}
	}
	
    public static void Stop()
    {
		if (Instance._audio != null)
		{
			isHeld = true;
			Instance._audio.Stop();
		}
	}	

	///////////////////////////////////////////////////
IEnumerator MenuMusic()
{
	// Loads a clip only when nothing is playing, which holds after Play has stopped the source.
	if (!Instance._audio.isPlaying)
	{
		switch (PlayerPrefs.GetInt("CurrentTheme", 0))
		{
			case (int)Theme.Barnyard 	: _audio.clip = (AudioClip)Resources.Load("Music/menumusic_barnyard");
										  break;
			case (int)Theme.SweetCandy	: _audio.clip = (AudioClip)Resources.Load("Music/menumusic_sweetcandy");
										  break;
			default						: _audio.clip  = (AudioClip)Resources.Load("Music/menumusic");
										  break;			
		}

		// Menu music loops, so Update never needs to restart it.
		_audio.loop 							= true;
		_audio.volume 							= 0.40f;
		_audio.bypassEffects 					= false;
		_audio.ignoreListenerVolume 			= true;
		_audio.dopplerLevel 					= 0.0f;
		_audio.rolloffMode	 					= AudioRolloffMode.Linear;
		_audio.velocityUpdateMode				= AudioVelocityUpdateMode.Fixed;

        // AUDIO - fix audio delay
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
			_audio.Play();
yield return new WaitForSeconds(timeOfSound);						  
	}
}
	
IEnumerator GameMusic()
{
	string strMusicFile = "Music/gamemusic1";
	// SongOn 0..2 selects the track; a value outside that range keeps the initial path.
	if (!Instance._audio.isPlaying)
	{
		switch (PlayerPrefs.GetInt("CurrentTheme", 0))
		{
			case (int)Theme.Barnyard 	:switch (SaveGameManager.GetInt("SongOn", 0))
											{
												case 0: strMusicFile = "Music/gamemusic1_barnyard"; break;
												case 1: strMusicFile = "Music/gamemusic2_barnyard"; break;
												case 2: strMusicFile = "Music/gamemusic3_barnyard"; break;
											}
										  break;
			case (int)Theme.SweetCandy	: switch (SaveGameManager.GetInt("SongOn", 0))
											{
												case 0: strMusicFile = "Music/gamemusic1_sweetcandy"; break;
												case 1: strMusicFile = "Music/gamemusic2_sweetcandy"; break;
												case 2: strMusicFile = "Music/gamemusic3_sweetcandy"; break;
											}
										  break;
			default						: switch (SaveGameManager.GetInt("SongOn", 0))
											{
												case 0: strMusicFile = "Music/gamemusic1"; break;
												case 1: strMusicFile = "Music/gamemusic2"; break;
												case 2: strMusicFile = "Music/gamemusic3"; break;
											}
										  break;			
		}
		
        _audio.clip                             = (AudioClip)Resources.Load(strMusicFile);
		// No loop, so the clip ends, Update notices it and calls GameMusic again, which picks the
		// next song.
		_audio.loop 							= false;
		_audio.volume 							= 0.5f;
		_audio.bypassEffects 					= false;
		_audio.ignoreListenerVolume 			= true;
		_audio.dopplerLevel 					= 0.0f;
		_audio.rolloffMode	 					= AudioRolloffMode.Linear;
		_audio.velocityUpdateMode				= AudioVelocityUpdateMode.Fixed;

        // AUDIO - fix audio delay
		AudioManager.AssignAudioToTVAndGamePad(_audio);

		if (!isMute)
			_audio.Play();

        // Смена фонового трека при каждом перезаходе в игру, если в игре ЭТО не выключено
		int nSongOn = SaveGameManager.GetInt("SongOn", 0);
		// Cycles 0, 1, 2, 0 and saves immediately; a saved 2 plays track 3 and then stores 0.
		nSongOn++;
		if (nSongOn>2)
			nSongOn = 0;
		// Сохраним сменившуюся настройку
		SaveGameManager.SetInt("SongOn", nSongOn);		
		SaveGameManager.Save();
		
yield return new WaitForSeconds(timeOfSound);							  
	}
}
}
