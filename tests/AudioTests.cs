/*
 * Checks the two audio players across a run of the game. There is one sound player and one music
 * player, and both outlive a change of level. The saved theme chooses the clips, and the game
 * songs follow one another as each one stops. Each test opens a scene before it reads either
 * player's Instance.
 */
using SaveGame;
using UnityEngine;
using Xunit;

public class AudioTests : Fresh
{
	[Fact]
	public void OnePersistentPlayerEachAcrossScenes()
	{
		OpenLevel(0);
		SoundEffect.Play(Sound.sleeping);
		// The references are kept so that Assert.Same can show, after the next level opens, that
		// these same objects are still in use and were not replaced.
		SoundEffect sound = SoundEffect.Instance;
		MusicEffect music = MusicEffect.Instance;
		Assert.Equal("sleeping", sound._audio.clip.name);
		Assert.True(sound._audio.isPlaying);
		// Sound.Ong goes to the same source that played the sleeping sound, and afterwards that
		// source reports that it is not playing.
		SoundEffect.Play(Sound.Ong);
		Assert.False(sound._audio.isPlaying);

		OpenLevel(1);
		Assert.Same(sound, SoundEffect.Instance);
		Assert.Same(music, MusicEffect.Instance);
	}

	[Fact]
	public void BarnyardThemeHasItsOwnClips()
	{
		// The theme is written to the prefs before the menu loads, as a saved choice would be. The
		// music then gets the theme's suffixed clip, while the dog sound keeps its plain name.
		PlayerPrefs.SetInt("CurrentTheme", (int)Theme.Barnyard);
		Host.LoadFirstScene("MainMenu");
		MusicEffect.Play(Music.menumusic);
		Assert.Equal("menumusic_barnyard", MusicEffect.Instance._audio.clip.name);
		SoundEffect.Play(Sound.dog);
		Steps(1);
		Assert.Equal("dog", SoundEffect.Instance._audio.clip.name);
	}

	[Fact]
	public void GameSongsRotateAsEachEnds()
	{
		OpenLevel(0);
		AudioSource audio = MusicEffect.Instance._audio;
		Assert.Equal("gamemusic1", audio.clip.name);
		// SongOn reads 1 at the start and again after three songs have passed, so the saved count
		// wraps from 3 back to 1.
		Assert.Equal(1, SaveGameManager.GetInt("SongOn"));
		foreach (string next in new[] { "gamemusic2", "gamemusic3", "gamemusic1" })
		{
			// Stopping the source stands for a song that has ended. One step later the next song
			// in the cycle 1, 2, 3, 1 is loaded and playing.
			audio.Stop();
			Steps(1);
			Assert.Equal(next, audio.clip.name);
			Assert.True(audio.isPlaying);
		}
		Assert.Equal(1, SaveGameManager.GetInt("SongOn"));

		// A paused song is held, not taken for one that ended; Play resumes it and the rotation goes on.
		MusicEffect.Pause();
		// Two steps pass while the music is paused, yet the clip is still gamemusic1, so the
		// paused song is not moved on.
		Steps(2);
		Assert.False(audio.isPlaying);
		Assert.Equal("gamemusic1", audio.clip.name);
		MusicEffect.Play();
		Assert.True(audio.isPlaying);
		audio.Stop();
		Steps(1);
		Assert.Equal("gamemusic2", audio.clip.name);
	}
}
