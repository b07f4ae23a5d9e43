/*
 * Sets up the main menu each time it opens: shows the sprite whose name matches the current
 * language, pauses the background bubbles, refreshes the sound and music buttons and starts the
 * menu music.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : BaseController
{
	public static MenuController Instance;
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public SpriteRenderer languageSpr;

	public List<Sprite> Langs = new List<Sprite>();
	
	private float sp; 
	private Vector3 LetPos;
	
	private Callback callback;
	
	private void Awake()
	{
		Instance = this;
	}
	
	public override void Init()
	{
		for(int i = 0; i < Langs.Count; i++)
		{
			// If no sprite matches, languageSpr keeps its previous sprite.
			if(Langs[i].name == Languages.Instance.GetLanguageName())
			{
				languageSpr.sprite = Langs[i];
			}
		}
		PlaygroundController.Instance.Bubles.Pause();

		sounds_btn.Init ();
		music_btn.Init ();

		AudioController.PlayMusic (PlaygroundController.Instance.MenuSource, PlaygroundController.Instance.MenuSound, true);
	}
}
