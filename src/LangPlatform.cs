/*
 * A tappable language tile: its sprite's name selects the language and opens the menu, but taps
 * are ignored while LangManager is still moving.
 */
using UnityEngine;

public class LangPlatform : InputBase 
{

	public static LangPlatform Instance;

	public SpriteRenderer LangS;


	public void Awake()
	{
		Instance = this;

		LangS = gameObject.GetComponent<SpriteRenderer> ();

	}


	public override bool OnTouchDown (Vector2 point)
	{

		if (LangManager.Instance.Moving == false) 
		{

			print(LangS.sprite.name);

			Languages.Instance.SetLanguageByName(LangS.sprite.name);

			GameManager.Instance.LayoutTransition ( GameManager.Scenes.Menu);
		}
		return true;
	}


}
