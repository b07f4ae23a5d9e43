/*
 * Runs the playground scene of a word-catching game and coordinates the shark, word and SpongeBob
 * controllers through their static instances. Init resets the scene and then chains two background
 * fades, whose callbacks call MiddleInit and LateInit to start play. Process updates the other
 * controllers each frame, but only while PauseMode is false. Game over, winning and the two
 * restart paths change the shared Score, Level, PauseMode and GarryRun fields and slide the
 * GameOver and Playground objects. Release puts positions, stars, score and fades back to their
 * starting state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaygroundController : BaseController {

	/// <summary>
	/// Set in Awake; the methods below reach it both through Instance and directly.
	/// </summary>
	public static PlaygroundController Instance;


	public GameObject FadeMask;
    public GameObject FadeMaskPause;
	public GameObject MiniFade;
    public GameObject ButtonReplay;
    public GameObject ButtonMenu;
    public GameObject ButtonMusic;
    public GameObject ButtonPause;
    public GameObject Hinter;
    public GameObject Playground;
    public GameObject Interface;
    public GameObject WinScreen;
    public GameObject GameOver;

    public GameObject SantaMini1;
    public GameObject SantaMini2;

    public  Animator WinStars;
    public Animator Stars;

    public Garry Santa,Santa1;
    public Text GameOverScore;
    public ParticleSystem Bubles;

    public string[] Phrases;
    public string[] GoodWords;

	public ParticleSystem Smoke;

    /// <summary>
    /// Reset to 1 by Init and GameOverFunk and raised by Winner; RestartLevelWin ends the game once
    /// it exceeds the number of words.
    /// </summary>
    public int Level = 1;

	public int Score;
    public GameObject Background;
    /// <summary>
    /// PauseMode blocks all of Process; RestartEnable is not read by any code shown here.
    /// </summary>
    public bool PauseMode, RestartEnable;
    /// <summary>
    /// When false, Process skips the two Santa runners while everything else keeps updating.
    /// </summary>
    public bool GarryRun ;
    //Score zone
    public Text ScoreT;

    //Sounds zone
    public AudioSource ScrSource;
    public AudioSource MenuSource;
    public AudioSource CamSource;


    public AudioClip PlaygroundSound;
    public AudioClip MenuSound;
    public AudioClip LangMenuSteam;
	public AudioClip SantaHoHoHo;
    public AudioClip ElfFail;
    public AudioClip GameOverSound;
    public AudioClip GameStartSound;
    public AudioClip ElfGift;
    public AudioClip ElfHappy;
    public AudioClip WinGift;

    void Awake (){
		Instance = this;
	}



    /// <summary>
    /// Puts Santa 2 units and Santa1 6 units past the left screen edge, both 2 units above the
    /// bottom at z -0.1, with Santa1 drawn 1.5 times larger, and resets their step values and
    /// turning flag.
    /// </summary>
    public void SetSantaMiniStartPos(){
        Santa.gameObject.transform.position = new Vector3(GetScreen.left-2, GetScreen.bottom+2, -0.1f );
        Santa1.gameObject.transform.position = new Vector3(GetScreen.left-6, GetScreen.bottom+2, -0.1f );

        Santa.gameObject.transform.localScale = Vector3.one;
        Santa1.gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
        Santa.StepX = 0.05f;
        Santa.StepScale = 1;
        Santa1.StepScale = 1;
        Santa1.StepX = 0.05f;
        Santa.EnableTurnind = false;
        Santa1.EnableTurnind = false;
    }


    /// <summary>
    /// Resets state and starts child controllers, and GetRightMassivs runs before
    /// WordController.Init; play itself starts only when the fade callbacks call MiddleInit and
    /// LateInit.
    /// </summary>
    public override void Init (){
		Instance.Level = 1;
        LanguageAudio.Instance.Init();
 
        PreloadSoundsPhrases();
        SharkScript.Instance.Sled.GetComponent<SpriteRenderer>().sortingOrder = 11;
        SetSantaMiniStartPos();

        GameOver.SetActive(false);
        WinScreen.SetActive(false);
        ButtonPause.SetActive(false);
        GarryRun = false;
        // The bubbles run at triple speed during the intro fades, and LateInit sets the speed back
        // to 1.
        Instance.Bubles.playbackSpeed = 3f;


        Hinter.SetActive(false);
        // Passing true hides the replay, menu and music buttons and MiniFade.
        ShowExtraButtons(true);
        SharkScript.Instance.Init();
        WordController.Instance.GetRightMassivs();
        WordController.Instance.Init();
        SpongeBobController.Instance.Init();
        SpongeBobController.Instance.dead = false;
        
        // Runs from the second callback of the first fade below; its own fade gets MiddleInit as
        // the first callback and LateInit as the second.
        Callback FadeAppear = () => {
            GEffects.Fade(Background,4f,1,1,3,()=> {
				MiddleInit();
			},()=>{
				LateInit();
			});
        };
        GEffects.Fade(Background, 5f, .5f, 1, 0, null , FadeAppear);

		AudioController.PlayMusic(ScrSource, PlaygroundSound, true);
        AudioController.PlaySound(GameStartSound, new Vector3());
       ManagerGoogle.Instance.ShowFullscreenBanner();
    }

    /// <summary>
    /// Loads one sound per word from the "Words" folder, using the name returned by
    /// SpongeBobController.Translate for that word.
    /// </summary>
    public void PreloadSounds(){
        for(int i = 0; i < WordController.Instance.WordsList.Count;i++){
            LanguageAudio.Instance.LoadSoundByName(SpongeBobController.Instance.Translate(WordController.Instance.WordsList[i]), true, "Words");
        }
    }


    /// <summary>
    /// Loads each entry of Phrases from the "FRAZES" folder in array order.
    /// </summary>
    public void PreloadSoundsPhrases(){
        string Folder = "FRAZES";
        for(int i = 0; i <Phrases.Length ;i++){
            string phrase = Phrases[i];
            print(Folder+" "+phrase);
            LanguageAudio.Instance.LoadSoundByName(phrase, true, Folder);
        }
    }

    public void PauseAllSounds(bool param)
    {
        AudioController.PauseMusics(param);
        AudioController.PauseStreams(param);
    }

    /// <summary>
    /// Hides the clock, interface and conveyor, then shows the loss screen through Lost; it sets
    /// PauseMode afterwards, so Process stops updating the other controllers.
    /// </summary>
    public void GameOverFunk()
    {
        GEffects.FadeOut(SharkScript.Instance.Clock, 0.1f, 0f, null, null);
        Interface.SetActive(false);
        WordController.Instance.Conveer.SetActive(false);
        Level = 1;
        print("OVERE!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        SetSantaMiniStartPos();
        Lost();
        PauseMode = true;
        SpongeBobController.Instance.FinnishHim();
       
    }


    public void Lost()
    {
        EnableFadePause(true);
        GameOver.SetActive(true);
        GameOverScore.text = Score.ToString();
        // Star count comes from Score: below 10 gives 0, 10 to 49 gives 1, 50 to 119 gives 2, and
        // 120 or more gives 3 (for example 49 gives 1 and 50 gives 2).
        if (Score < 10)
        {
            Stars.SetInteger("Stars", 0); 
        }
        if (Score >= 10 & Score < 50)
        {
            Stars.SetInteger("Stars", 1);
        }
        if (Score >= 50 & Score<120) {
            Stars.SetInteger("Stars", 2);
        }
        if (Score >= 120)
        {
            Stars.SetInteger("Stars", 3);
        }
        Interface.SetActive(false);
        // Slides the GameOver panel to the screen origin and starts looping game-over music from
        // the first callback.
        GEffects.MoveTo(GameOver,1,0,0, 0.5f, ()=> {
            AudioController.PlayMusic(ScrSource, GameOverSound , true);
        },null);
    }

    /// <summary>
    /// Unpauses, resets score to 0 and life to 50, reshuffles WordsList and reruns MiddleInit
    /// without LateInit; the GameOver panel then slides back below the screen, and its callbacks
    /// turn the interface back on, reset the stars and remove the pause mask.
    /// </summary>
    public void RestartLevel()
    {
        PauseAll(false);
        PauseMode = false;
        ShowAnimation(true);


        print("REstart Level");
		Instance.PauseAllSounds(false);
        SpongeBobController.Instance.Release();
        WordController.Instance.Release();
        SharkScript.Instance.SetSantaBagInCorner();
        SharkScript.Instance.SetStartPos();
        SharkScript.Instance.SetClockOnGui();
        SharkScript.Instance.SetLife(50);
        Score = 0;
        ScoreT.text = "SCORE:"+Score.ToString();
        MiddleInit();
        SpongeBobController.Instance.dead = false;
        SpongeBobController.Instance.Reborn();
        SharkScript.Instance.SantaWin = false;
        MiniFade.SetActive(false);
        WinStars.SetInteger("Stars",0);
        WinStars.SetTrigger("Reset");
        SharkScript.Instance.Buttons.SetActive(false); 
        ShowExtraButtons(true);
        PauseMode = false;
        SetSantaMiniStartPos();
        GEffects.FadeIn(SharkScript.Instance.Clock, 0.2f, 0f, null, null);
        HelpersPersonal.ShuffleString(WordController.Instance.WordsList);
        WordController.Instance.Conveer.SetActive(true);
        AudioController.PlayMusic(ScrSource,PlaygroundSound , true);

        GEffects.MoveTo(GameOver, 1, 0,GetScreen.bottom-4, 0,()=> {
            Interface.SetActive(true);
        },()=> {
            Stars.SetInteger("Stars", 0);
            Stars.SetTrigger("Reset");
            EnableFadePause(false);
        }
        );
    }

    /// <summary>
    /// Slides Playground back to x 0 after a win, then either ends the game or sets up the next
    /// word with life 70; Score is not reset here, so it carries over between levels.
    /// </summary>
    public void RestartLevelWin()
    {
        GEffects.MoveTo(Playground,3,0,0,0,()=>{            
            WinStars.SetInteger("Stars", 0);
        },()=>{
            WinStars.SetTrigger("Reset");
          
            // With 5 words, the fifth win raises Level to 6, which is above 5, so the game-over
            // path runs.
            if (Level > WordController.Instance.WordsList.Count)
            {
            WordController.Instance.Release();
            GameOverFunk();
            }
            else {
                GEffects.FadeIn(SharkScript.Instance.Clock, 0.2f, 0f, null, null);
                SharkScript.Instance.SetSantaBagInCorner();
                Interface.SetActive(true);
                print("REstart Level");
                WordController.Instance.Release();
                SpongeBobController.Instance.Release();
                SharkScript.Instance.SetClockOnGui();
                MiddleInit();
                SharkScript.Instance.Buttons.SetActive(false);
                SharkScript.Instance.SetStartPos();
                SharkScript.Instance.SetLife(70);
                SpongeBobController.Instance.dead = false;
                SharkScript.Instance.SantaWin = false;

                MiniFade.SetActive(false);

                ShowExtraButtons(true);
                PauseMode = false;
            }
        }
        );
    }

    /// <summary>
    /// Slides Playground to x -8, and Level is increased only in the callback that follows the
    /// move.
    /// </summary>
    public void Winner(){
        SharkScript.Instance.Winner();
        WinScreen.SetActive(true);
        Interface.SetActive(false);
        AudioController.PlaySound(WinGift, new Vector3());
        Callback NextLevel = () => {
            Level++;
        };
        GEffects.MoveTo(Playground, 3f, 0f, -8, 0f, null , NextLevel);
        print("YOU WIN!!!");

    }

	/// <summary>
	/// Turns on the hint and bubbles, runs each controller's LateInit, then picks a word, clears
	/// old letters and sends the letters onto the screen, in that order.
	/// </summary>
	public void MiddleInit(){
        Hinter.SetActive(true);
        Bubles.Play();
        SharkScript.Instance.LateInit();
		WordController.Instance.LateInit();
		SpongeBobController.Instance.LateInit();
		WordController.Instance.Chooseword();
		WordController.Instance.CleanLetters();
        WordController.Instance.SwimOnScreenAll();
	}

	/// <summary>
	/// Starts active play: shows the pause button, turns on the conveyor and Santa runners, sets
	/// bubble speed to normal, removes the pause mask and clears PauseMode.
	/// </summary>
	public void LateInit(){
        Score = 0;
        ButtonPause.SetActive(true);
        WordController.Instance.Conveer.SetActive(true);
        ButtonPause.SetActive(true);
        GarryRun = true;
        ScoreT.text = "SCORE:"+Score.ToString();
        if (Score < 0)
        {
            Score = 0;
        }
            WordController.Instance.Conveer.SetActive(true);
        Instance.Bubles.playbackSpeed = 1;
        EnableFadePause(false);
        PauseMode = false;
    }

	/// <summary>
	/// When SpongeBob catches a letter, the callback makes him go back down.
	/// </summary>
	public void GetLetterOnGrill(){
        SpongeBobController.Instance.CathLetter(()=>{
            SpongeBobController.Instance.GetDown();            
        });
	}

	/// <summary>
	/// Passing true pauses and passing false resumes: it turns child animators off or on, toggles
	/// GEffects transitions on burgers, SpongeBob, Pritcel and the letters on screen, skips null
	/// entries, and pauses or plays the bubbles.
	/// </summary>
	public void PauseAll(bool param){
       
        ShowAnimation(!param);
        for(int i = 0; i < SpongeBobController.Instance.Burgers.Count; i++){
			if(SpongeBobController.Instance.Burgers[i] != null){
				GEffects.PauseTransition(SpongeBobController.Instance.Burgers[i],param);
			}
		}

		if(SpongeBobController.Instance.gameObject != null){
			GEffects.PauseTransition(SpongeBobController.Instance.gameObject, param);
		}

		if(WordController.Instance.Pritcel != null){
			GEffects.PauseTransition(WordController.Instance.Pritcel, param);
		}

		for(int i = 0; i < WordController.Instance.LettersOnScreen.Count;i++){
			GameObject letter = WordController.Instance.LettersOnScreen[i];
			if(letter != null){
				GEffects.PauseTransition(letter.GetComponent<LetterScript>().gameObject, param);
			}
		}
        if (param)
        {
            Bubles.Pause();
        }
        else {
            Bubles.Play();
        }
    }

	/// <summary>
	/// Unloads language sounds, releases all three controllers and puts the GameOver panel,
	/// Playground and Santa bag back to their start positions with score and stars reset.
	/// </summary>
	public override void Release (){
        SetSantaMiniStartPos();
        ShowAnimation(true);
        LanguageAudio.Instance.ReleaseLanguageSounds();
		WordController.Instance.Release();
		SharkScript.Instance.Release();
        SpongeBobController.Instance.Release();
        // Places the GameOver panel 4 units below the screen bottom, where Lost slides it up from.
        GameOver.transform.position = new Vector3(0,GetScreen.bottom-4,-3f);
        Stars.SetInteger("Stars", 0);
        Stars.SetTrigger("Reset");
        Score = 0;
        ScoreT.text = "Score:0";
       EnableFadePause(true);
        EnableFade(false);
        Bubles.Play();
        Bubles.Stop(); 
        Playground.transform.position = Vector3.zero;
        SharkScript.Instance.SantaBag.transform.position = SharkScript.Instance.BagStartPos;
        PauseMode = false;
        GarryRun = true;
        Interface.SetActive(true);
	}

    /// <summary>
    /// The flag is inverted: true hides the replay, menu and music buttons and MiniFade, and false
    /// shows them.
    /// </summary>
    public void ShowExtraButtons(bool param)
    {
        ButtonReplay.SetActive(!param);
        ButtonMenu.SetActive(!param);
        ButtonMusic.SetActive(!param);
        MiniFade.SetActive(!param);
    }

    /// <summary>
    /// Enabling activates FadeMask and fades it with values 0 and 0.5 over a time of 0.1; disabling
    /// reverses the values and deactivates the mask in the Next callback.
    /// </summary>
    public void EnableFade(bool enable)
    {
        float time = 0.1f;
        if (enable)
        {
            FadeMask.SetActive(true);
            GEffects.Fade(FadeMask, time, 0, 0.5f, 0, null, null);
        }
        else if (!enable)
        {
            Callback Next = () =>
            {
                FadeMask.SetActive(false);
            };
            GEffects.Fade(FadeMask, time, 0.5f, 0, 0, null, Next);
        }
    }


    /// <summary>
    /// Same scheme as EnableFade, applied to FadeMaskPause, which the loss screen and pause use.
    /// </summary>
    public void EnableFadePause(bool enable)
    {
        float time = 0.1f;
        if (enable)
        {
            FadeMaskPause.SetActive(true);
            GEffects.Fade(FadeMaskPause, time, 0, 0.5f, 0, null, null);
        }
        else if (!enable)
        {
            Callback Next = () =>
            {
                FadeMaskPause.SetActive(false);
            };
            GEffects.Fade(FadeMaskPause, time, 0.5f, 0, 0, null, Next);
        }
    }

    /// <summary>
    /// Enables or disables every Animator under this object, including inactive ones only if
    /// GetComponentsInChildren returns them by default, which it does not.
    /// </summary>
    public void ShowAnimation(bool param){
		Animator[] animation = self.GetComponentsInChildren<Animator>();
		for(int i = 0; i < animation.Length; i++){
			animation[i].enabled  = param;
		}
        Animator[] animation2 = self.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animation2.Length; i++)
        {
            animation2[i].enabled = param;
        }
    }
    /// <summary>
    /// Update order is SpongeBob, words, shark, shark levitation, then the Santa runners if
    /// GarryRun is true, then each letter's levitation.
    /// </summary>
    public override void Process ()
	{
        if (!PauseMode)
        {
            SpongeBobController.Instance.Process();
            WordController.Instance.Process();
            SharkScript.Instance.Process();
            SharkLevitateSc.Instance.Process();
            if (GarryRun)
            {
                Santa.Process();
                Santa1.Process();
            }

            // Letters are read from LettersOnScreen on every frame; null entries are skipped, and
            // each remaining letter must have a CloudLevitateScr component.
            for (int i = 0; i < WordController.Instance.LettersOnScreen.Count; i++)
            {
                GameObject letter = WordController.Instance.LettersOnScreen[i];
                if (letter != null)
                {
                    letter.GetComponent<CloudLevitateScr>().Process();
                }
            }
        }
	}
}
