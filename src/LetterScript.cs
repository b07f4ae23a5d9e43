/*
 * A floating letter sprite. SwimOnScreen fades it in, grows it and moves it to a target.
 * LeaveScreen fades it out, drifts it off-screen and reports it to WordController, while LeaveMenu
 * only drifts it away. Each letter's Awake overwrites Instance, so it points at the last one
 * woken.
 */
using UnityEngine;

public class LetterScript : InputBase 
{
	public static LetterScript Instance;

	public string LetterName;
	public SpriteRenderer LetterS;
	public Animator Jelly;

	public Vector3 FinnishPoint;
	
	void Awake()
	{
		Instance = this;
		LetterS = GetComponent<SpriteRenderer>();
	}
	
	void Start () 
	{
		// Read once at start; SetSprite later changes the shown sprite but not LetterName.
		LetterName = gameObject.GetComponent<SpriteRenderer>().sprite.name;
		LetterS = GetComponent<SpriteRenderer>();
	}

	public void SwimOnScreen(Vector3 point, float delay, Callback _callback)
	{
		FinnishPoint = point;
		// Starts at a tenth of full size so the Scale step below can grow it to 0.45.
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Vector2 NewPos = Vector2.zero;
		int rand = Random.Range(0, 2);
		if(rand == 0)
		{
			NewPos.x = Random.Range(0, 2) == 0? GetScreen.left - 1f: GetScreen.right + 1f;
			NewPos.y = Random.Range(GetScreen.bottom - 1f,  GetScreen.top + 1f);
		}
		else
		{
			NewPos.y = Random.Range(0, 2) == 0? GetScreen.bottom - 1f: GetScreen.top + 1f;
			NewPos.x = Random.Range(GetScreen.left - 1f,  GetScreen.right + 1f);
		}
		
		// Steps are chained: after the delay it fades in, then scales to 0.45, then moves to
		// point, and only then runs _callback if one was given.
		GEffects.Fade(gameObject, 2, 0, 1, delay, new Callback(delegate{

			Callback moveToPoint = new Callback(delegate{
				Callback arrived = new Callback(delegate{
					if(_callback != null)
						_callback();
				});
				
				GEffects.MoveTo(gameObject, 2, point.x, point.y, 0, null, arrived);
			});

			GEffects.Scale(gameObject, 2, 0.45f, 0.45f,  0, moveToPoint);	
		}));
	}
	
	public void LeaveScreen()
	{

		SpriteRenderer[] list = gameObject.GetComponentsInChildren<SpriteRenderer> ();
		
		foreach(SpriteRenderer spr in list)
		{
			// Children go to sorting order 0 and the root sprite to 1, so the letter's own sprite
			// draws above its children while it leaves.
			spr.sortingOrder = 0;
		}
		
		if(gameObject.GetComponent<SpriteRenderer>() != null)
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
		}

		PlaygroundController.Instance.Bubles.playbackSpeed = 3;
	

		Vector2 NewPos = Vector2.zero;
		
		int rand = Random.Range(0, 2);
		
		if(rand == 0)
		{
			NewPos.x = Random.Range(0, 2) == 0? GetScreen.left - 1f: GetScreen.right + 1f;
			
			NewPos.y = Random.Range(GetScreen.bottom - 1f,  GetScreen.top + 1f);
		}
		else
		{
			NewPos.y = Random.Range(0, 2) == 0? GetScreen.bottom - 1f: GetScreen.top + 1f;
			
			NewPos.x = Random.Range(GetScreen.left - 1f,  GetScreen.right + 1f);
		}
		
		Callback driftAway = new Callback( delegate {
			
			gameObject.tag = "Untagged";
			
			GEffects.MoveTo( gameObject, 2, NewPos.x, NewPos.y, 0, null, null);
		});
		
		
		GEffects.Fade(gameObject, 2f, 1f, 0f, 0, driftAway, new Callback(delegate 
		{
			print("OnEnd");
			// The letter is removed and checked only while the player character is alive, but
			// Animating is switched back on either way, so taps are accepted again.
			if(!SpongeBobController.Instance.dead)
			{
				WordController.Instance.RemoveAndCheck(gameObject);
			}
			
			print ("Vklu4aem Animating  s LetterScript");
			
			WordController.Instance.Animating = true;

			
		}));
	}



	/// <summary>
	/// Same fade-and-drift exit as LeaveScreen, without the sorting, bubble or WordController
	/// changes.
	/// </summary>
	public void LeaveMenu()
	{
		Vector2 NewPos = Vector2.zero;
		
		int rand = Random.Range(0, 2);
		
		if(rand == 0)
		{
			NewPos.x = Random.Range(0, 2) == 0? GetScreen.left - 1f: GetScreen.right + 1f;
			
			NewPos.y = Random.Range(GetScreen.bottom - 1f,  GetScreen.top + 1f);
		}
		else
		{
			NewPos.y = Random.Range(0, 2) == 0? GetScreen.bottom - 1f: GetScreen.top + 1f;
			
			NewPos.x = Random.Range(GetScreen.left - 1f,  GetScreen.right + 1f);
		}
		
		Callback driftAway = new Callback( delegate {
			
			gameObject.tag = "Untagged";
			
			GEffects.MoveTo( gameObject, 2, NewPos.x, NewPos.y, 0, null, null);
		});
		
		
		GEffects.Fade(gameObject, 2f, 1f, 0f, 0, driftAway, new Callback(delegate 
		{
			print("OnEnd");
			
		}));
	}




	public override bool OnTouchDown (Vector2 point)
	{
		if (WordController.Instance.Animating)
		{
			// A catch counts only when no letters are swimming and the character is not flying.
			// The letter stops hovering, and its position and object are stored in WordController
			// before PlaygroundController handles the catch.
			if (WordController.Instance.LettersSwimming == false && SpongeBobController.Instance.BobFlying == false)
			{
				gameObject.GetComponent <CloudLevitateScr> ().Freese ();

				WordController.Instance.CurrentLetterPos = gameObject.transform.position;
				WordController.Instance.CurrentLetterObj = gameObject;

				PlaygroundController.Instance.GetLetterOnGrill();
			}
	   	} 
		else print ("ANIMATING = FALSE");
		return true;
	}

	public Vector3 CoughtLetterPosition()
	{
		return gameObject.transform.position;
	}
	
	public void SetSprite(Sprite Item)
	{
			LetterS.sprite = Item;
	}
	
	public void Process()
	{
	}
}
