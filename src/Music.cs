using UnityEngine;

/// <summary>
/// Tracks for MusicEffect.Play. None plays nothing; it makes the next Play start afresh.
/// </summary>
public enum Music
{
	None,
	menumusic,
	gamemusic
}
