/*
 * Plays the game's sounds while sound is enabled in the settings, and keeps the background music
 * playing while music is enabled.
 */
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public enum AudioType
	{
		Music,
		Sound
	}

	public class SoundManager : MonoSingleton<SoundManager>
	{
		public AudioClip backgroundMusic;

		private AudioSource _soundSource;
		private AudioSource _musicSource;

		public override void Init()
		{
			_soundSource = gameObject.AddComponent<AudioSource>();
			_musicSource = gameObject.AddComponent<AudioSource>();
			_musicSource.loop = true;
		}

		public void Play(AudioClip clip)
		{
			if (PlayerPrefsStorage.IsSoundEnabled())
			{
				_soundSource.PlayOneShot(clip);
			}
		}

		private void Update()
		{
			bool musicEnabled = PlayerPrefsStorage.IsMusicEnabled() && backgroundMusic != null;
			if (musicEnabled && !_musicSource.isPlaying)
			{
				_musicSource.clip = backgroundMusic;
				_musicSource.Play();
			}
			else if (!musicEnabled && _musicSource.isPlaying)
			{
				_musicSource.Stop();
			}
		}
	}
}
