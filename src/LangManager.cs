/*
 * Runs the language-choice screen. Init starts its music and slides three ray objects to the top
 * edge at a quarter, half and three quarters of the screen width. Moving stays true until the last
 * slide ends, and LangPlatform ignores taps until then.
 */
using UnityEngine;

public class LangManager : BaseController 
{
	public static LangManager Instance;

	public bool Moving = false;

	public GameObject Ray1;
	public GameObject Ray2;
	public GameObject Ray3;

	public GameObject Ray4;
	public GameObject Ray5;
	public GameObject Ray6;

	public void Awake()
	{
		Instance = this;
	}

	public override void Init ()
	{
		MoveOut ();

		Moving = true;

		AudioController.PlayMusic (PlaygroundController.Instance.CamSource, PlaygroundController.Instance.LangMenuSteam, true);
	}

	public void MoveOut(){
		
		print ("Moving oUt");

		print("GetScreen.width=" + GetScreen.width  +
			" first=" + GetScreen.left + GetScreen.width/7f);

		Moving = true;

		// Each MoveTo starts the next from its completion callback, so the rays move strictly one
		// after another.
		GEffects.MoveTo (Ray1, 2f, GetScreen.left+GetScreen.width/4f, GetScreen.top, 0.5f, new Callback(delegate
		 {
			GEffects.MoveTo(Ray2,  2f, GetScreen.left+GetScreen.width/4f*2, GetScreen.top, 0.5f, new Callback(delegate
			{
				GEffects.MoveTo(Ray3,  2f, GetScreen.left+GetScreen.width/4f*3, GetScreen.top, 0.5f, new Callback(delegate
				{
					Moving = false;
				}));			
			
			}));
		}));
	}


	public void Realese ()
	{
		}

	public void Process ()
	{
	}
}
