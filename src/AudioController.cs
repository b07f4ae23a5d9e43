/*
 * Plays one music at a time and one-shot sound effects, following the Sounds and Music switches
 * kept in PlayerPrefs. The music last asked for is remembered so it can start again when the
 * music is switched back on.
 */
using UnityEngine;

public static class AudioController {

	static AudioSource musicSource;
	static AudioClip musicClip;
	static bool musicLoop;
	static AudioSource soundsSource;

	public static bool IsSoundsEnabled() {
		return PlayerPrefs.GetInt("SoundsEnabled", 1) == 1;
	}

	public static bool IsMusicEnabled() {
		return PlayerPrefs.GetInt("MusicEnabled", 1) == 1;
	}

	public static void EnableSounds(bool enable) {
		PlayerPrefs.SetInt("SoundsEnabled", enable ? 1 : 0);
	}

	public static void EnableMusic(bool enable) {
		PlayerPrefs.SetInt("MusicEnabled", enable ? 1 : 0);
		if (musicSource == null)
			return;
		if (enable)
			PlayMusic(musicSource, musicClip, musicLoop);
		else
			musicSource.Stop();
	}

	public static void PlayMusic(AudioSource source, AudioClip clip, bool loop) {
		if (musicSource != null)
			musicSource.Stop();
		musicSource = source;
		musicClip = clip;
		musicLoop = loop;
		if (!IsMusicEnabled())
			return;
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}

	public static void PlaySound(AudioClip clip) {
		if (clip == null || !IsSoundsEnabled())
			return;
		if (soundsSource == null)
			soundsSource = new GameObject("Sounds").AddComponent<AudioSource>();
		soundsSource.PlayOneShot(clip);
	}

	public static void PlaySound(AudioClip clip, Vector3 position) {
		PlaySound(clip);
	}

	public static void PauseMusics(bool pause) {
		Pause(musicSource, pause);
	}

	public static void PauseStreams(bool pause) {
		Pause(soundsSource, pause);
	}

	static void Pause(AudioSource source, bool pause) {
		if (source == null)
			return;
		if (pause)
			source.Pause();
		else
			source.UnPause();
	}
}
