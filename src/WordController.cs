/*
 * Runs one word-spelling round. GetRightMassivs loads the word list and letter sprites for the
 * current language, Init shuffles the words and LateInit builds a shuffled copy of the letter
 * sprites. Chooseword then picks the word for the current level and lays it out as a hint row.
 * SwimOnScreenAll spawns copies of the current letter mixed with distractor letters for the player
 * to pick, and CheckingLetter tests a pick by matching sprite name to letter. HideLettersPile,
 * RemoveAndCheck and Release clear the letters away again, so sprite names must equal the
 * one-character strings of the words.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Video;

public class WordController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; HideLettersPile and RemoveAndCheck reach the lists through it rather than
	/// through this.
	/// </summary>
	public static WordController Instance;


	/// <summary>
	/// Chooseword indexes this by Level - 1; GetRightMassivs refills it and Init shuffles it.
	/// </summary>
	public  List<string> WordsList = new List<string>();
	public string CurrentWord;
	public string CurrentLetter;
	/// <summary>
	/// One-character strings of CurrentWord, in order; CurrentLetterIndex points into it.
	/// </summary>
	public List<string>LettersString = new List<string>();

	public GameObject LetterPrefab;
	public GameObject LetterOnTopPrefab;
	public GameObject LetterPile;
	public GameObject LettersHint;

	public GameObject RightLetter;
	public GameObject CurrentLetterObj;

	public List<GameObject> LettersOnScreen = new List<GameObject> ();
	/// <summary>
	/// Letters sent off screen by HideLettersPile, waiting for RemoveAndCheck to destroy them one
	/// by one.
	/// </summary>
	public List<GameObject> LettersOnScreen2 = new List<GameObject> ();
	public List<GameObject> LettersOnTopOfScreen = new List<GameObject> ();
	/// <summary>
	/// Sprite i is given to LettersOnScreen[i] once this list is shuffled.
	/// </summary>
	public List<Sprite> SpritesOnScreen = new List<Sprite> ();

	public List<Sprite> Balls = new List<Sprite> ();
	public List<Sprite> AllLetters = new List<Sprite> ();
	/// <summary>
	/// Shuffled copy of AllLetters from LateInit; its first six entries supply the distractors.
	/// </summary>
	public List<Sprite> AllLettersShuffle = new List<Sprite> ();

	public Alignment PackegeAlign;



	/// <summary>
	/// Layout cursor in LetterPile space, reset on each SwimOnScreenAll.
	/// </summary>
	Vector3 LetPos = new Vector3(-3, 1, -0.59f);
	public Vector3 CurrentLetterPos;
	/// <summary>
	/// Reset to 0 by Chooseword; CheckingEOFWords treats any index &gt;= LettersString.Count as the
	/// word being finished.
	/// </summary>
	public int CurrentLetterIndex;
	public bool LettersSwimming;

	char[] Letters;
	Callback callback;
	public bool Animating;
	/// <summary>
	/// Counter that names spawned letters "1", "2" and so on.
	/// </summary>
	int index;
	public float HintWidth;

	public GameObject Pritcel;
	public GameObject ImageCanvas;
	public GameObject Conveer;

	public List<WordBase> BaseWords = new List<WordBase>();

	/// <summary>
	/// One language's words and letter sprites; GetRightMassivs copies the matching entry.
	/// </summary>
	[System.Serializable]
	public struct WordBase {
		public Languages.Language lang;
		public List<string> WordsList;
		public List<Sprite> AllLetters;
	}

	// Use this for initialization
	public void Init () {
		LettersSwimming = true;
		Conveer.SetActive (false);
		WordsList = HelpersPersonal.ShuffleString (WordsList);
		PlaygroundController.Instance.PreloadSounds ();
	}

	public void ConveeerShow(bool param){
		if (param) {
			GEffects.ShowItem (Conveer, 0.3f, null, false);
		} else {
			GEffects.FadeOut (Conveer, 0.3f, 0f);
		}
	}

	public void LateInit () {
		Animating = true;
		ConveeerShow (true);
		// Cleared first so repeated calls do not stack copies.
		AllLettersShuffle.Clear ();
		for (int i = 0; i < AllLetters.Count; i++) {
			AllLettersShuffle.Add (AllLetters [i]);
		}
		HelpersPersonal.Shuffle (AllLettersShuffle);
	}

	void Awake(){
		Instance = this;
	}

	public void ShowHint(){
		foreach (GameObject obj in LettersOnTopOfScreen) {
			Destroy (obj);
		}
		LettersOnTopOfScreen.Clear ();

		// Total row width is the sum of letter widths plus the gaps. With three letters one unit
		// wide, spacing is 0.2 and HintWidth is 3.4, so centres land at -1.2, 0 and 1.2.
		HintWidth = 0 ;

		for (int i = 0; i < LettersString.Count; i++) {
			GameObject letter = Instantiate (LetterOnTopPrefab);
			LettersOnTopOfScreen.Add (letter);
			letter.transform.parent = LettersHint.transform;
			SetSpriteByName (letter, LettersString [i]);
			HintWidth = HintWidth + letter.GetComponent<SpriteRenderer> ().bounds.size.x;
		}

		// The gap comes from the prefab's width, not from each letter's own width.
		float spacing = LetterOnTopPrefab.GetComponent<SpriteRenderer> ().bounds.size.x*0.2f;

		HintWidth = HintWidth + (LettersOnTopOfScreen.Count - 1) * spacing;

		Vector3 pos = new Vector3(-HintWidth * 0.5f, 0, 0);

		for (int i = 0; i < LettersOnTopOfScreen.Count; i++) {
			float halfWidth = LettersOnTopOfScreen [i].GetComponent<SpriteRenderer> ().bounds.size.x * 0.5f;
			float x = pos.x + halfWidth;
			pos = new Vector3 (x, pos.y, pos.z);
			LettersOnTopOfScreen [i].transform.localPosition = pos;
			x = pos.x + halfWidth + spacing;
			pos = new Vector3 (x, pos.y, pos.z);
		}

		RectTransform imagerect = ImageCanvas.GetComponent<RectTransform> ();
		// For the example above the width is 3.4*100 + 0.2*400 = 420.
		imagerect.sizeDelta = new Vector2 ((HintWidth*100f)+spacing*400f, imagerect.sizeDelta.y);
		LettersHint.transform.position = new Vector3 (ImageCanvas.transform.position.x, ImageCanvas.transform.position.y, ImageCanvas.transform.position.z);

		for (int i = 0; i < LettersOnTopOfScreen.Count; i++) {
			// Copied so each lambda keeps its own index; the for variable is shared by all
			// iterations.
			int j = i;
			// The last argument is i*0.2 (0, 0.2, 0.4, ...). After showing, each letter runs a
			// Scale with 0.5 values, and when that completes, a second Scale with 0.3 values.
			GEffects.ShowItem (LettersOnTopOfScreen [j], 2f, () => {
				Callback cbScale1 = () => {
					GEffects.Scale (LettersOnTopOfScreen [j], 0.3f, 0.3f, 0.3f, 0);
				};

				GEffects.Scale(LettersOnTopOfScreen [j], 0.3f, 0.5f, 0.5f, 0, null, cbScale1);
			}, true, i * 0.2f);
		}
	}

	/// <summary>
	/// Linear search by sprite name. Nothing changes if there is no SpriteRenderer or no match;
	/// with duplicate names the last match wins.
	/// </summary>
	void SetSpriteByName(GameObject obj, string name){
		if (obj.GetComponent<SpriteRenderer> () != null) {
			for (int i = 0; i < AllLetters.Count; i++) {
				if (name == AllLetters [i].name) {
					obj.GetComponent<SpriteRenderer> ().sprite = AllLetters [i];
				}
			}
		}
	}

	public void Chooseword(){
		// Level is 1-based, so level 3 takes WordsList[2]; any level past the list's end ends the
		// game.
		if (PlaygroundController.Instance.Level <= WordsList.Count) {
			CurrentWord = WordsList [PlaygroundController.Instance.Level - 1];
			LettersString.Clear ();

			Letters = CurrentWord.ToCharArray ();
			for (int i = 0; i < Letters.Length; i++) {
				LettersString.Add (Letters [i].ToString ());
			}
			CurrentLetterIndex = 0;
			CurrentLetter = LettersString [CurrentLetterIndex];
			ShowHint ();
			// ShowHint must run first, because this targets the first hint letter it created.
			GEffects.MoveTo (Pritcel, 1f, LettersOnTopOfScreen [CurrentLetterIndex].transform.position.x, LettersOnTopOfScreen [CurrentLetterIndex].transform.position.y);
		} else {
			PlaygroundController.Instance.GameOverFunk ();
		}
	}

	public void ChangeLetter(){
		CurrentLetter = LettersString [CurrentLetterIndex];
	}

	/// <summary>
	/// A null object or a name mismatch gives false, and RightLetter is set only on a match.
	/// </summary>
	public bool CheckingLetter(GameObject obj){
		if (obj != null) {
			if (obj.GetComponent<SpriteRenderer> ().sprite.name == CurrentLetter) {
				RightLetter = obj;
				return true;
			}
		}
		return false;
	}

	public bool CheckingEOFWords(){
		return CurrentLetterIndex >= LettersString.Count;
	}

	/// <summary>
	/// Copies elements into the existing lists, so the WordBase lists are not shared. If no entry
	/// matches, both lists stay as they were; if several match, the last one wins.
	/// </summary>
	public void GetRightMassivs(){
		foreach (WordBase _word in BaseWords) {
			if (_word.lang == Languages.Instance.GetLanguage ()) {
				WordsList.Clear ();
				for (int i = 0; i < _word.WordsList.Count; i++) {
					WordsList.Add (_word.WordsList [i]);
				}

				AllLetters.Clear ();
				for (int i = 0; i < _word.AllLetters.Count; i++) {
					AllLetters.Add (_word.AllLetters [i]);
				}
			}
		}
	}

	public void SwimOnScreenAll () {
		print ("SWIMMING");
		print ("LettersOnScreenCount " + LettersOnScreen.Count);

		foreach (GameObject obj in LettersOnScreen) {
			Destroy (obj);
		}
		print ("LettersOnScreenCount " + LettersOnScreen.Count);

		// In pause mode no letters are spawned.
		if (!PlaygroundController.Instance.PauseMode) {
		LettersSwimming = true;
		print ("LS=" + LettersSwimming);
		index = 0;

		// Spawns one object for every sprite whose name equals CurrentLetter.
		for (int i = 0; i < AllLetters.Count; i++) {
			if (AllLetters [i].name.Equals (CurrentLetter)) {
				GameObject letter = Instantiate (LetterPrefab);
				letter.transform.parent = LetterPile.transform;
		
				letter.transform.localPosition = Vector3.zero;
				letter.tag = "Letter";
				LettersOnScreen.Add (letter);
				index++;
				letter.name = index.ToString ();
				SpritesOnScreen.Add (AllLetters [i]);
			}
		}
		print ("LSIni=" + LettersSwimming);

		float LetterOffset = 1.5f;
		float LetterWidth;

		// A first sprite 2 units wide gives LetterWidth = 1.5*2*0.5 = 1.5.
		LetterWidth = LetterOffset * AllLetters [0].bounds.size.x * 0.5f;
		LetPos.x = -LetterWidth;
		LetPos.y = 1;

		// Needs at least six shuffled sprites. The current letter is skipped, so there are five or
		// six distractors.
		for (int i = 0; i < 6; i++) {
			if (!AllLettersShuffle [i].name.Equals (CurrentLetter)) {
				GameObject letter = Instantiate (LetterPrefab);
				letter.transform.parent = LetterPile.transform;
				letter.transform.localPosition = Vector3.zero;
				letter.tag = "Letter";
				LettersOnScreen.Add (letter);
					index++;
					letter.name = index.ToString ();
				SpritesOnScreen.Add (AllLettersShuffle [i]);
			} else {
				print ("ELSE WORCKED - 6 elements");
			}
		}

		// Only the sprites are shuffled, so the correct letter lands in a random slot.
		HelpersPersonal.Shuffle (SpritesOnScreen);

		for (int i = 0; i < LettersOnScreen.Count; i++) {
				
				int j = i;
				LettersOnScreen [i].GetComponent<LetterScript> ().SetSprite (SpritesOnScreen [i]); 
			CloudLevitateScr[] scripts = LettersOnScreen [i].GetComponents<CloudLevitateScr> ();
				for (int k = 0; k < scripts.Length; k++) {
					// The upper bound is exclusive for ints, so every index in Balls can be
					// picked.
					int rnd = Random.Range (0, Balls.Count);
					scripts [k].CalculateRandoms ();
					scripts [k].SetBallSprite (Balls [rnd]);
				}
				LetterScript LS = LettersOnScreen [i].GetComponent<LetterScript> ();

				// LetPos is a struct passed by value, so moving the cursor later does not affect
				// earlier letters. The callback of the last-index letter clears LettersSwimming.
				LS.SwimOnScreen (LetPos, 0.1f, () => {
					if(j == LettersOnScreen.Count - 1){
						print("Swimmind=gdfgdfg");
					LettersSwimming = false;
					}

				});

				// The first row holds three letters at -W, 0 and W. The next row starts at -W for
				// six letters, or at -1.5W for seven (-1.5W, -0.5W, 0.5W, 1.5W), and drops by half
				// a sprite's height.
				if (i == 2) {
					if(LettersOnScreen.Count == 6){
						LetPos.x = -LetterWidth;
					}
					if(LettersOnScreen.Count == 7){
						LetPos.x = -LetterWidth*1.5f;
					}
					LetPos.y -= SpritesOnScreen[1].bounds.size.y*0.5f;
				} else {
					LetPos.x += LetterWidth;
				}
		}

		} //EON PAuseMode

	}

	/// <summary>
	/// Empties both lists without destroying any objects.
	/// </summary>
	public void CleanLetters(){
		print ("CLEAN");
		SpritesOnScreen.Clear ();
		LettersOnScreen.Clear ();
	}

	/// <summary>
	/// LettersOnScreen itself is left filled; the objects are also tracked in LettersOnScreen2.
	/// </summary>
	public void HideLettersPile(Callback _callback = null) {
		callback = _callback;
		for (int i = 0; i < Instance.LettersOnScreen.Count; i++) {
			Instance.LettersOnScreen2.Add (Instance.LettersOnScreen [i]);
			Instance.LettersOnScreen [i].GetComponent<LetterScript> ().LeaveScreen ();
		}
	}

	/// <summary>
	/// Pauses Bubles, destroys the letters in all three lists and empties every list.
	/// </summary>
	public void Release () {
		PlaygroundController.Instance.Bubles.Pause();
		foreach (GameObject obj in LettersOnScreen2) {
			Destroy (obj);
		}
		LettersOnScreen2.Clear ();

		foreach (GameObject obj in LettersOnScreen) {
			Destroy (obj);
		}
		LettersOnScreen.Clear ();
		SpritesOnScreen.Clear();

		foreach (GameObject obj in LettersOnTopOfScreen) {
			Destroy (obj);
		}
		LettersOnTopOfScreen.Clear ();

		SpritesOnScreen.Clear();
		LettersString.Clear();
	}

	public void RemoveAndCheck(GameObject obj) {
		Instance.LettersOnScreen2.Remove (obj);
		Destroy(obj);

		// Once the last leaving letter is gone, Bubles returns to normal speed.
		if(LettersOnScreen2.Count == 0) {
			PlaygroundController.Instance.Bubles.playbackSpeed = 1f;
			SpritesOnScreen.Clear();
		}
	}

	public void Process() {
	}
}
