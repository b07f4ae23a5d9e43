/*
 * Drives a character that jumps along a parabola from a table up to the current letter, carries it
 * back down and turns it into a burger or a failed gift. CathLetter and GetDown each compute a
 * fresh parabola and set a flag. Process, which advances by Time.deltaTime and so expects one call
 * per frame, moves the character along whichever arc is active. When the down arc ends, Small and
 * then TurnInto check the letter, update score, life and the answer streak, and either send the
 * burger to the bag through TrowBurger or play the bang sequence. Release clears all of this
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpongeBobController : MonoBehaviour {

	/// <summary>
	/// Singleton reference, assigned in Awake, so the last instance to wake wins.
	/// </summary>
	public static SpongeBobController Instance;
	/// <summary>
	/// Burgers still animating toward the bag; Release destroys whatever is left, and TrowBurger
	/// only moves the bag once this list is empty.
	/// </summary>
	public List<GameObject> Burgers = new List<GameObject>();
	public Sprite Burger;
	/// <summary>
	/// Elapsed time of the current arc, shared by the up and down phases; CathLetter and GetDown
	/// reset it to zero.
	/// </summary>
	public float jump_time = 0f;
	public bool StartParabolic;
	public bool BobFlying;
	public bool StartParabolicDown;
	public bool IsBobUp;
	public bool dead;
	public float jump_start_x;
	public float jump_target_x;
	public float jump_duration;
	public float jump_duration_down;
	public GameObject Table;
	public GameObject Gift;
	public AudioClip Boom;
	public AudioClip JumpSound;
	public GameObject Bang;
	public ParticleSystem SnowGun;

	/// <summary>
	/// Coefficients of y = a·x² + b·x + c stored as (x, y, z), shared by both arcs, so starting a
	/// new arc overwrites the old one.
	/// </summary>
	private Vector3 parabola;
	/// <summary>
	/// Table position cached in LateInit and used by GetDown for the midpoint of the down arc.
	/// </summary>
	private Vector3 GrillPosition;
	private Callback callback;
	private Vector3 CurrentLet;
	/// <summary>
	/// Count of consecutive correct letters; a wrong letter resets it to zero.
	/// </summary>
	public int rightanswers;

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		// Re-enables the bang animator, since the bang object may have been left mid-animation by
		// an earlier round.
		Bang.SetActive(false);
		Bang.GetComponent<Animator>().enabled = true;
		SetStartPos();
		SnowGun.Stop();
		gameObject.SetActive(false);
	}

	public void LateInit()
	{
		// Places the character, reactivates it and clears the dead state, then resets the jump
		// duration and the answer streak for a new round.
		SetStartPos();
		Reborn();
		jump_duration = 1;
		rightanswers = 0;
		GrillPosition = Table.transform.position;
	}

	public void SetStartPos()
	{
		gameObject.transform.position = new Vector3( Table.transform.position.x, Table.transform.position.y + 1.5f, gameObject.transform.position.z);
	}

	public void CathLetter(Callback _callback=null)
	{
		// The callback is invoked by Process when the up arc reaches the letter.
		callback = _callback;
		IsBobUp = false;
		gameObject.transform.position = new Vector3( Table.transform.position.x, Table.transform.position.y + 1.5f, gameObject.transform.position.z);
		CurrentLet = WordController.Instance.CurrentLetterPos;
		jump_start_x = gameObject.transform.position.x;
		jump_target_x = CurrentLet.x;
		Vector2 p1 = gameObject.transform.position;
		// The apex height is random, between one third and five sixths of the vertical gap above
		// the start; for a start at y 0 and a letter at y 6 it falls in [2, 5].
		float Ypos = UnityEngine.Random.Range(gameObject.transform.position.y + Mathf.Abs(CurrentLet.y - gameObject.transform.position.y) / 3, gameObject.transform.position.y + 2.5f * (Mathf.Abs(CurrentLet.y - gameObject.transform.position.y) / 3));
		// The middle point lies behind the start by half the horizontal distance; if the letter
		// has the same x as the start, p2.x equals p1.x and CalculateParabola divides by zero.
		Vector2 p2 = new Vector2(gameObject.transform.position.x - Mathf.Abs(CurrentLet.x - gameObject.transform.position.x) * 0.5f , Ypos);
		// The arc ends 0.9 above the letter, so the character lands on top of it.
		Vector2 p3 = new Vector2(CurrentLet.x, CurrentLet.y + 0.9f);
		float distance = (p1 - p3).magnitude;

		print("distance=" +distance);

		// Shorter jumps get quicker random durations: under 2 units 0.1–0.2 s, 2 to 4 units
		// 0.1–0.5 s, and beyond 4 units 0.4–0.7 s.
		if(distance < 2)
		{
			jump_duration = UnityEngine.Random.Range(0.1f, 0.2f);
		}

		if(distance >= 2 & distance <=4)
		{
			jump_duration = UnityEngine.Random.Range(0.1f, 0.5f);
		}

		if(distance > 4)
		{
			jump_duration = UnityEngine.Random.Range(0.4f, 0.7f);
		}


		jump_time = 0f;
		CalculateParabola(p1, p2, p3);
		print(" GOING UP----->  p1=" +p1 + " p2=" +p2 + " p3=" + p3);
		print("parabolaUP=" +parabola +" CurLETEER=" +CurrentLet);
		gameObject.GetComponent<Animator>().SetBool("Jump", true);
		StartParabolic = true;
	}

	public void Release()
	{
		SetStartPos();
		SnowGun.Stop();
		gameObject.SetActive(false);
		Bang.SetActive(false);
		// Burgers still in flight are destroyed so they cannot land in the bag after the round
		// ends.
		foreach(GameObject Burger in Burgers)
		{
			Destroy(Burger);

		}
		Burgers.Clear();
		if(Gift != null)
			GEffects.FadeOut(Gift, 0.1f, 0f);
		// Clearing all arc flags stops Process from moving the character on the next frame.
		StartParabolic = false;
		StartParabolicDown = false;
		IsBobUp = false;
		BobFlying = false;

	}

	public void GetDown()
	{
		CurrentLet = WordController.Instance.CurrentLetterPos;

		// The down arc mirrors the up arc, running from the letter back to the table x, with its
		// midpoint halfway between the cached table position and the letter and one third of the
		// way up.
		jump_start_x = CurrentLet.x;
		jump_target_x = Table.transform.position.x;
		Vector2 p1 = new Vector2( CurrentLet.x, CurrentLet.y + 0.5f);
		Vector2 p2 = new Vector2( GrillPosition.x + (CurrentLet.x - GrillPosition.x) * 0.5f , GrillPosition.y + (CurrentLet.y - GrillPosition.y) / 3);
		Vector2 p3 = new Vector2( Table.transform.position.x, Table.transform.position.y + 1.7f);

		// The descent always takes a fixed quarter second, unlike the random durations of the
		// ascent.
		jump_duration_down = 0.25f;
		CalculateParabola(p1, p2, p3);

		jump_time = 0f;
		StartParabolicDown = true;
	}

	public void PlayRightWord()
	{
		// Looks up the sound named by the current word's translation; a missing sound only logs a
		// message.
		if(LanguageAudio.Instance.GetSoundByName(Translate(WordController.Instance.CurrentWord)) != null)
		{
			AudioController.PlaySound(LanguageAudio.Instance.GetSoundByName(Translate(WordController.Instance.CurrentWord))); 
		}else {
			print ("NO WORD SOUND");
		}

	}

	/// <summary>
	/// Finds the word's index in the list for the active language and returns the entry at that
	/// same index from the list at position 2 of BaseWords; an unknown word or language yields an
	/// empty string.
	/// </summary>
	public string Translate(string _wordIn)
	{
		for(int i = 0; i < WordController.Instance.BaseWords.Count; i++)
		{
			if(WordController.Instance.BaseWords[i].lang == Languages.Instance.GetLanguage())
			{
				for(int k = 0; k < WordController.Instance.BaseWords[i].WordsList.Count; k++)
				{

					if(_wordIn == WordController.Instance.BaseWords[i].WordsList[k])
					{
						string _val = WordController.Instance.BaseWords[2].WordsList[k];
						return _val;
					}
				}
			}
		}
		return string.Empty;

	}


	public void FinnishHim()//game over
	{
		// The dead flag makes repeated game-over calls do nothing until Reborn clears it.
		if(!dead)
		{
			dead = true;
			// The snow effect is moved only horizontally, under the character, keeping its own
			// height.
			SnowGun.transform.position = new Vector3( gameObject.transform.position.x, SnowGun.transform.position.y, SnowGun.transform.position.z);
			SnowGun.Play();
			WordController.Instance.HideLettersPile();
			WordController.Instance.Conveer.SetActive(false);
			StartCoroutine(Finish());
		}
	}

	private IEnumerator Finish()
	{
		// Snow plays for two seconds before the death animation starts.
		yield return new WaitForSeconds(2f);

		SnowGun.Stop();
		gameObject.GetComponent<Animator>().SetBool("dead",true);

	}

	public void Reborn()
	{
		dead = false;
		gameObject.SetActive(true);
		gameObject.GetComponent<Animator>().SetBool("dead",false);
	}

	private IEnumerator reboning()
	{
		yield return new WaitForSeconds(2f);
		gameObject.GetComponent<Animator>().SetBool("dead",false);
	}

	/// <summary>
	/// Solves for the parabola through three points. With (0,0), (1,1), (2,0): a = −2 and b = 2,
	/// giving coefficients −1, 2 and 0, so y = −x² + 2x. The three x values must differ.
	/// </summary>
	public void CalculateParabola(Vector2 p1, Vector2 p2, Vector2 p3)
	{
		float a = p3.y - (p3.x * (p2.y - p1.y) + p2.x * p1.y - p1.x * p2.y) / (p2.x - p1.x);
		float b = p3.x * (p3.x  - p1.x - p2.x) + p1.x * p2.x;
		parabola = new Vector3 ();
		parabola.x = a / b;
		parabola.y = (p2.y - p1.y) / (p2.x - p1.x) - parabola.x * (p1.x + p2.x);
		parabola.z = (p2.x * p1.y - p1.x * p2.y) / (p2.x - p1.x) + parabola.x * p1.x * p2.x;
	}

	public float GetHeight(float x)
	{
		return parabola.x * x * x + parabola.y * x + parabola.z;
	}

	/// <summary>
	/// Parents the letter to the character with a fixed local offset so it is carried along during
	/// the down arc, and moves it to the foreground layer.
	/// </summary>
	private void GetLetter()
	{
		if(WordController.Instance.CurrentLetterObj != null)
		{
			WordController.Instance.CurrentLetterObj.transform.parent = gameObject.transform;
			WordController.Instance.CurrentLetterObj.transform.localPosition = new Vector3( 0f, -3.3f, -1.5f);
			WordController.Instance.CurrentLetterObj.GetComponent<SpriteRenderer>().sortingLayerName = "ForeGround";
			WordController.Instance.CurrentLetterObj.GetComponent<SpriteRenderer>().sortingOrder = 7;
		}
	}

	public void PlayGoodWord(int sec)
	{
		print ("Name to play=" + PlaygroundController.Instance.GoodWords[0]);

		// The good-word list is shuffled in place, so both the check and PlayRight use the new
		// first entry.
		HelpersPersonal.ShuffleStringMas(PlaygroundController.Instance.GoodWords) ;

		if(LanguageAudio.Instance.GetSoundByName(PlaygroundController.Instance.GoodWords[0])  != null)
		{
			StartCoroutine(PlayRight(sec));
		} else {
			print("Sound not found = " +PlaygroundController.Instance.GoodWords[0]);
			return;
		}
	}

	/// <summary>
	/// Plays after a delay of sec seconds, looking the sound up again at that time.
	/// </summary>
	public IEnumerator	PlayRight(int sec)
	{
		yield return new WaitForSeconds(sec);
		AudioController.PlaySound(LanguageAudio.Instance.GetSoundByName(PlaygroundController.Instance.GoodWords[0])); 
	}

	public void TrowBurger(GameObject _burger)
	{
		print("TROWBURGER!");

		// Half the conveyor's sprite width gives its right edge for the second stage.
		SpriteRenderer Conv = WordController.Instance.Conveer.GetComponent<SpriteRenderer>();

		_burger.GetComponent<SpriteRenderer>().sortingOrder = 8;

		float HalfConv = Conv.bounds.size.x/2 ; // conv width
		Burgers.Add(_burger);
		// Reparenting to the playground keeps the burger from moving with the character.
		_burger.transform.parent = PlaygroundController.Instance.self.transform;
		// Each stage starts the next from its completion callback: to the conveyor's right edge,
		// then to one unit left of its centre, a −40° tilt, a move to a fixed point, a +40° swing,
		// and finally into the bag.
		Callback secondStage = () => 
		{
			Callback thirdStage = () =>
			{
				Callback Fourth = () =>
				{
					GEffects.Rotate(_burger, 0.1f, -40f, 0, ()=>
				   {
						Callback Swing = () =>
						{
							GEffects.Rotate(_burger,0.5f,40f,0.1f,()=>
						   {
							print("BAG position" + SharkScript.Instance.SantaBag.transform.position.x +SharkScript.Instance.SantaBag.transform.position.y);
							Callback Fivth = () => {
								_burger.transform.parent = SharkScript.Instance.SantaBag.transform;
								_burger.transform.localPosition = Vector3.zero;
								Burgers.Remove(_burger);
								Destroy(_burger);
								SharkScript.Instance.PullPresents();

								// The bag only starts moving after the word is finished and this
								// was the last burger still in flight.
								if(WordController.Instance.CheckingEOFWords() && Burgers.Count <= 0)
								{
									SharkScript.Instance.SantaBagbool = true;
									SharkScript.Instance.StepXForce = 3;//move the bag
								}

							};
							GEffects.MoveTo( _burger, 0.2f, SharkScript.Instance.SantaBag.transform.position.x, SharkScript.Instance.SantaBag.transform.position.y, 0, null, Fivth);	
							
						   });
						};
						GEffects.MoveTo( _burger, 0.8f, -3.8f, -0.31f, 0, null, Swing);
					});
				
				};
				GEffects.MoveTo( _burger, 0.7f, WordController.Instance.Conveer.transform.position.x - 1, WordController.Instance.Conveer.transform.position.y, 0, null, Fourth);
			
			};
			GEffects.MoveTo( _burger, 0.2f, WordController.Instance.Conveer.transform.position.x + HalfConv, WordController.Instance.Conveer.transform.position.y, 0, null, thirdStage);
		
		};
		Callback FirstStage= () => 
		{
			_burger.GetComponent<SpriteRenderer>().sprite = Burger;
			_burger.transform.localScale = new Vector3( 0.7f,0.7f,0.7f);
		};
		// FirstStage swaps the sprite to the burger and shrinks it to 0.7; it is passed as the
		// first callback of the fade and secondStage as the completion.
		GEffects.Fade(_burger, 0.5f, 1f, 1f, 0.5f, FirstStage, secondStage);
	
	}

	public void TurnInto()
	{
		AudioController.PlaySound(JumpSound);
		var BurgerObj = WordController.Instance.CurrentLetterObj;
		// The check result is captured before the letter index advances, and both branches below
		// rely on it.
		bool Checking = WordController.Instance.CheckingLetter(BurgerObj);

		// The letter leaves the on-screen list whatever the result.
		WordController.Instance.LettersOnScreen.Remove(WordController.Instance.CurrentLetterObj);		
		if(Checking ==true)
		{
			WordController.Instance.CurrentLetterIndex++;

			WordController.Instance.HideLettersPile();
		}

		Callback makeGift = () => 
		{
			gameObject.GetComponent<Animator>().SetTrigger("Make");
		};
		GEffects.Fade(PlaygroundController.Instance.Background, 0.5f, 1f, 1f, 0f, makeGift, () => 
						{
							// Children are destroyed in reverse so removing one does not shift the
							// indices still to be visited.
							for(int i = BurgerObj.transform.childCount - 1; i >= 0; i--)
							{
								Destroy(BurgerObj.transform.GetChild(i).gameObject);
							}
					
							if(Checking ==true)
							{
								
								BurgerObj.layer =1 ;

								// While the word is unfinished, the marker moves to the next
								// target letter and the letters are refreshed.
								if(!WordController.Instance.CheckingEOFWords())
								{
									GEffects.MoveTo(WordController.Instance.Pritcel, 0.5f, WordController.Instance.LettersOnTopOfScreen[WordController.Instance.CurrentLetterIndex].transform.position.x, WordController.Instance.LettersOnTopOfScreen[WordController.Instance.CurrentLetterIndex].transform.position.y, 0, null, null);
									WordController.Instance.ChangeLetter();
									WordController.Instance.CleanLetters();
									WordController.Instance.SwimOnScreenAll();
								}

								SharkScript.Instance.AddLifeAmount(15f);
								SharkScript.Instance.Clock.GetComponent<Animator>().SetTrigger("Center");
								

								PlaygroundController.Instance.Score = PlaygroundController.Instance.Score + 15;

								SharkScript.Instance.Adder.text = " +15";

								SharkScript.Instance.ScoreAdd.SetTrigger("Add");

								TrowBurger(BurgerObj);


								// Once the word is finished, the early return skips the streak
								// bonus and the streak increment.
								if(WordController.Instance.CheckingEOFWords())
								{
									PlayRightWord();
									PlaygroundController.Instance.ScoreT.text = "SCORE:" + PlaygroundController.Instance.Score.ToString();
									return;
								}else {


									// The streak is checked before it is incremented, so the third
									// correct letter in a row (streak 2) gets the spoken praise
									// plus 10, and each later one gets 10 without sound.
									if(rightanswers <=1 && PlaygroundController.Instance.Score < 0)
									{
										PlaygroundController.Instance.Score = 0;
									}

									if(rightanswers >1 & rightanswers <=2)
									{
										PlayGoodWord(1);

										SharkScript.Instance.AddLifeAmount(10f);

										SharkScript.Instance.Clock.GetComponent<Animator>().SetTrigger("Center");
										

										PlaygroundController.Instance.Score = PlaygroundController.Instance.Score + 10;

										SharkScript.Instance.Adder.text = " +10";
										SharkScript.Instance.ScoreAdd.SetTrigger("Add");
									}



									if(rightanswers >2 )
									{
										SharkScript.Instance.AddLifeAmount(10f);

										SharkScript.Instance.Clock.GetComponent<Animator>().SetTrigger("Center");
										

										PlaygroundController.Instance.Score = PlaygroundController.Instance.Score + 10;

										SharkScript.Instance.Adder.text = " +10";
										SharkScript.Instance.ScoreAdd.SetTrigger("Add");
									}

								}

								rightanswers++;
								

								PlaygroundController.Instance.ScoreT.text = "SCORE:" + PlaygroundController.Instance.Score.ToString();
							}else {
								print ("CHECK = FALSE");
								// A separate local keeps the wrong letter available inside the
								// nested fade callbacks.
								GameObject BadGift = BurgerObj;
						
								Bang.transform.position = new Vector3( Table.transform.position.x, Table.transform.position.y + 0.5f, Table.transform.position.z);
								Bang.SetActive(true);
							
								Gift.transform.position = new Vector3( Table.transform.position.x, Table.transform.position.y + 0.5f, Table.transform.position.z);
								Gift.SetActive(true);
							
							
					
								// The chain shows the gift, fades out the wrong letter, then fades
								// the gift while firing the bang and its sound, and finally
								// destroys the letter and re-enables animating.
								GEffects.Fade(Gift, 0.3f, 0f, 1f, 0.3f, () => 
								           {

											} ,() => 
								           {
												if(BadGift != null)
												{


													GEffects.FadeOut(BadGift, 0.1f, 0f, null, ()=>
									           {
														if(Gift != null)
														{
															GEffects.FadeOut(Gift, 0.2f, 0.5f, delegate {
																Bang.GetComponent<Animator>().SetTrigger("Boom");
																AudioController.PlaySound(Boom);
															},()=>{
																gameObject.GetComponent<Animator>().SetTrigger("boom");
																Destroy(BadGift);
																WordController.Instance.Animating = true;
															});
														}
														
									           });
												}
											});

								// A wrong letter costs 5 points, but the score never drops below
								// zero.
								PlaygroundController.Instance.Score = PlaygroundController.Instance.Score -  5;
								
								
								if(PlaygroundController.Instance.Score < 0)
								{
									PlaygroundController.Instance.Score = 0;	
								}
								PlaygroundController.Instance.ScoreT.text = "SCORE:" + PlaygroundController.Instance.Score.ToString();
								
								rightanswers = 0;

								SharkScript.Instance.Adder.text = " -5";
								SharkScript.Instance.ScoreAdd.SetTrigger("Add");
							}


						});
	}

	public void Small()
	{
		// Shrinks the carried letter before TurnInto judges it.
		GEffects.Scale(WordController.Instance.CurrentLetterObj, 0.4f, 0.8f, 0.8f, 0.02f,  ()=>
		              	{
							TurnInto();
		              	});
	}

	public void Process()
	{
		// The up arc runs only while a current letter exists and carries the "Letter" tag.
		if(StartParabolic && WordController.Instance.CurrentLetterObj != null)
		{
			WordController.Instance.Animating = false;

			if(WordController.Instance.CurrentLetterObj.tag == "Letter")
			{
				BobFlying = true;
				jump_time += Time.deltaTime;
				// Lerp clamps the fraction at 1, so the last frame lands exactly on the target x
				// even when jump_time overshoots the duration.
				float Xpos = Mathf.Lerp(jump_start_x, jump_target_x, jump_time / jump_duration);
				float Ypos = GetHeight(Xpos);
				gameObject.transform.position = new Vector2(Xpos,Ypos);
				if(jump_time > jump_duration)
				{
					StartParabolic = false;

					// The letter is attached and IsBobUp is set before the callback, because a
					// down arc started from that callback needs IsBobUp to run.
					GetLetter();
					IsBobUp = true;
					if(callback != null)
					{
						callback();
					}
				}
			}
		}

		// The down arc runs only after the character has reached the letter and GetDown has
		// started the descent.
		if(IsBobUp && StartParabolicDown)
		{
			jump_time += Time.deltaTime;
			float Xpos = Mathf.Lerp(jump_start_x, jump_target_x, jump_time / jump_duration_down);
			float Ypos = GetHeight(Xpos);
			gameObject.transform.position = new Vector2(Xpos,Ypos);
			if(jump_time > jump_duration_down)
			{
				StartParabolicDown = false;
				BobFlying = false;
				gameObject.GetComponent<Animator>().SetBool("Jump", false);
				// Small is called before IsBobUp is cleared, and its scale effect leads on to
				// TurnInto.
				Small();
				IsBobUp = false;
			}
		}
	}

}
