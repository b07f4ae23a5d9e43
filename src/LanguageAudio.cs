/*
 * Loads the spoken clips of a level from Resources (under the current language's folder when
 * localized) and keeps them by name until released.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageAudio {

	public static LanguageAudio Instance {
		get {
			if(instance == null) {
				instance = new LanguageAudio();
			}
			return instance;
		}
	}
	static LanguageAudio instance = null;

	Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	public void Init() {
		sounds.Clear();
	}

	public void LoadSoundByName(string name, bool localized, string folder) {
		string path = folder + "/" + name;
		if (localized)
			path = Languages.Instance.GetLanguageName() + "/" + path;
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip != null)
			sounds[name] = clip;
	}

	public AudioClip GetSoundByName(string name) {
		AudioClip clip;
		sounds.TryGetValue(name, out clip);
		return clip;
	}

	public void ReleaseLanguageSounds() {
		sounds.Clear();
	}
}
