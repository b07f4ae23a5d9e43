/*
 * The language the words are spelled and spoken in, chosen on the language screen and kept in
 * PlayerPrefs; English until one is chosen.
 */
using UnityEngine;

public class Languages {

	public enum Language { Russian, German, English }

	public static Languages Instance {
		get {
			if(instance == null) {
				instance = new Languages();
			}
			return instance;
		}
	}
	static Languages instance = null;

	public Language GetLanguage() {
		return (Language)PlayerPrefs.GetInt("Language", (int)Language.English);
	}

	public string GetLanguageName() {
		return GetLanguage().ToString();
	}

	public void SetLanguageByName(string name) {
		if (System.Enum.IsDefined(typeof(Language), name))
			PlayerPrefs.SetInt("Language", (int)System.Enum.Parse(typeof(Language), name));
	}
}
