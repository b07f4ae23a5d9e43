/*
 * Tests that play the game from outside through the G helpers: each one starts a scene, advances
 * simulated time, taps objects by name, and then checks game state and the console lines printed
 * for sound and browser calls. The tests share static singletons, the console writer and the
 * PLAYERPREFS_FILE variable, so they run one after another. A restart of the app is modelled by
 * calling Start again with the same Prefs file, which keeps the saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static G;

public class GameTests
{
	static GameManager.Scenes Screen => GameManager.Instance.CurrentScene;
	/// <summary>
	/// Each switch shows its state through its sprite name, so the tests compare names such as
	/// Sounds2 or Music0.
	/// </summary>
	static string Sprite(ButtonController b) => b.GetComponent<SpriteRenderer>().sprite.name;

	[Fact]
	public void SplashOpensTheMenuAfterTwoSeconds()
	{
		Start();
		// Start has already stepped 1/60 s, so 1.9 s more leaves the clock just under two seconds
		// and still on the splash; the next 0.2 s passes two.
		Run(1.9f);
		Assert.Equal(GameManager.Scenes.Splash, Screen);
		// Program.Tap returns false here because nothing called Play can be tapped while the
		// splash shows.
		Assert.False(Program.Tap("Play"));
		Run(0.2f);
		Assert.Equal(GameManager.Scenes.Menu, Screen);
		Assert.False(GameManager.Instance.splash.self.activeSelf);
		Assert.Contains("plays in a loop MenuMusic", Said());
	}

	[Fact]
	public void SoundAndMusicSwitchesFlipAndAreKept()
	{
		Start();
		Run(2.1f);
		MenuController m = MenuController.Instance;
		Tap("Sounds");
		Assert.False(AudioController.IsSoundsEnabled());
		Assert.Equal("Sounds2", Sprite(m.sounds_btn));
		// Clearing the output first means the next check sees only what the Music tap printed.
		Said();
		Tap("Music");
		Assert.False(AudioController.IsMusicEnabled());
		Assert.Equal("Music2", Sprite(m.music_btn));
		string said = Said();
		Assert.Contains("[speaker] stops MenuMusic", said);
		Assert.DoesNotContain("Click", said);
		Tap("Music");
		Assert.True(AudioController.IsMusicEnabled());
		Assert.Equal("Music0", Sprite(m.music_btn));
		Assert.Contains("[speaker] plays in a loop MenuMusic", Said());
		// This fourth tap turns music off again, so both switches are off when the app restarts
		// below.
		Tap("Music");

		Start(prefs: Prefs);
		Run(2.1f);
		Assert.False(AudioController.IsSoundsEnabled());
		Assert.False(AudioController.IsMusicEnabled());
		Assert.Equal("Sounds2", Sprite(MenuController.Instance.sounds_btn));
		Assert.Equal("Music2", Sprite(MenuController.Instance.music_btn));
		Assert.DoesNotContain("plays in a loop MenuMusic", Said());
	}

	[Fact]
	public void LanguageTileWorksOnceTheRaysStopAndSetsTheWords()
	{
		Start();
		Run(2.1f);
		Tap("Language");
		// Three seconds in, the rays are still moving, so the Russian tile can be tapped but the
		// screen stays LangMenu.
		Run(3);
		Assert.True(LangManager.Instance.Moving);
		Tap("Russian");
		Assert.Equal(GameManager.Scenes.LangMenu, Screen);
		Assert.True(Until(() => !LangManager.Instance.Moving, 10));
		Tap("German");
		Assert.Equal(GameManager.Scenes.Menu, Screen);
		Assert.Equal("German", MenuController.Instance.languageSpr.sprite.name);
		Tap("Play");
		Run(9);
		string[] german = { "BAUM", "EIS", "STERN" };
		// The list is sorted before comparing, so the check holds whatever order the words come
		// in.
		Assert.Equal(german, W.WordsList.OrderBy(w => w));
		Assert.Contains(W.CurrentWord, german);
	}

	[Fact]
	public void LevelIntroHintLettersSwimmingInAndSantasWalking()
	{
		Start();
		Run(2.1f);
		Tap("Play");
		Run(9);
		Assert.False(P.ButtonPause.activeSelf);
		// The hint row at the top shows one active letter for each letter of the current word.
		Assert.Equal(W.CurrentWord.Length, W.LettersOnTopOfScreen.Count(l => l.activeSelf));
		Assert.True(W.LettersSwimming);
		Assert.Contains(W.CurrentLetter, Floating());
		Assert.All(W.LettersOnScreen, l => Assert.Contains(l.GetComponent<CloudLevitateScr>().Ball.sprite, W.Balls));
		Assert.True(Until(Ready, 10));
		Assert.True(Sled.procesStart);
		Vector3 sway = W.LettersOnScreen[0].transform.position;
		float santa = P.Santa.transform.position.x;
		Run(1);
		Assert.NotEqual(sway, W.LettersOnScreen[0].transform.position);
		Assert.True(P.Santa.transform.position.x > santa);
		// A negative StepScale marks Santa turning back, which also mirrors him through a negative
		// x scale.
		Assert.True(Until(() => P.Santa.StepScale < 0, 20));
		Assert.True(P.Santa.EnableTurnind && P.Santa.transform.localScale.x < 0);
	}

	[Fact]
	public void RightLetterScoresAndItsGiftGoesIntoTheBag()
	{
		Level();
		float bag = Sled.Presents.transform.localPosition.y;
		SpongeBobController elf = SpongeBobController.Instance;
		Tap(W.CurrentLetter);
		Assert.True(Until(() => elf.StartParabolicDown && elf.IsBobUp, 3));
		// The height is tracked on every frame of the fall, so any rise during the descent makes
		// highest larger than top.
		float top = elf.transform.position.y, highest = top;
		while (elf.StartParabolicDown)
		{
			Run(1f / 60);
			highest = System.Math.Max(highest, elf.transform.position.y);
		}
		Assert.True(highest <= top, "the elf rises on the way down to " + highest);
		Assert.Equal(elf.Table.transform.position.y + 1.7f, elf.transform.position.y, 0.5f);
		Run(2);
		// A right letter is worth 15 points and moves the word on by one letter.
		Assert.Equal(15, P.Score);
		Assert.Equal("SCORE:15", P.ScoreT.text);
		Assert.Equal(1, W.CurrentLetterIndex);
		Assert.Equal(W.CurrentWord[1].ToString(), W.CurrentLetter);
		Assert.True(Until(() => SpongeBobController.Instance.Burgers.Count == 0, 5));
		Run(0.2f);
		Assert.True(Sled.Presents.transform.localPosition.y > bag);
	}

	[Fact]
	public void WrongLetterCostsFiveButNeverBelowZero()
	{
		Level();
		Catch(false);
		// A wrong letter at a score of 0 leaves it at 0 and keeps the same letter; after a right
		// letter the same miss takes 15 down to 10.
		Assert.Equal(0, P.Score);
		Assert.Equal(0, W.CurrentLetterIndex);
		Catch();
		Catch(false);
		Assert.Equal(10, P.Score);
		Assert.Equal("SCORE:10", P.ScoreT.text);
		Assert.Equal(1, W.CurrentLetterIndex);
	}

	[Fact]
	public void WordWonGoesToTheNextWordAndTheLastEndsTheGame()
	{
		Level();
		string first = W.CurrentWord;
		Said();
		Word();
		// For the word STAR the game prints NO WORD SOUND instead of playing a clip.
		Assert.Contains(first == "STAR" ? "NO WORD SOUND" : "[speaker] plays once " + first, Said());
		Assert.True(P.WinScreen.activeInHierarchy);
		Assert.Equal(2, P.Level);
		Tap("NextWord");
		Assert.True(Until(Ready, 20));
		Assert.Equal(2, P.Level);
		Assert.Equal(W.WordsList[1], W.CurrentWord);
		Assert.NotEqual(first, W.CurrentWord);
		Assert.False(Sled.Buttons.activeInHierarchy);
		string score = "SCORE:" + P.Score, shown = P.ScoreT.text;

		// Setting the level to the number of words jumps straight to the last word, and winning it
		// ends the game.
		P.Level = W.WordsList.Count;
		Word();
		Tap("NextWord");
		Assert.True(Until(GameOverShown, 10));
		Assert.Equal(score, shown); // the score shown on the next word counts the last letter
	}

	[Fact]
	public void LifeRunningOutShowsGameOverWithStarsByScore()
	{
		Level();
		Catch();
		Said();
		// After one catch nothing else is tapped, so life drains to zero within 90 s, and a score
		// of 15 earns one star.
		Assert.True(Until(GameOverShown, 90));
		Assert.Equal(0, Sled.GetLifeAmount());
		Assert.Equal(1, P.Stars.GetInteger("Stars"));
		Assert.Equal("15", P.GameOverScore.text);
		Assert.Contains("[speaker] plays in a loop GameOverMusic", Said());
	}

	[Fact]
	public void RestartPlaysTheLevelAgainAndMenuGoesBack()
	{
		Level();
		Catch();
		Assert.True(Until(GameOverShown, 90));
		Tap("Restart");
		Assert.Equal(0, P.Score);
		Assert.Equal("SCORE:0", P.ScoreT.text);
		// The range allows for a frame of drain after life is reset to 50.
		Assert.InRange(Sled.GetLifeAmount(), 49.9f, 50);
		Assert.Equal(1, P.Level);
		Assert.True(Until(Ready, 20));
		Assert.True(P.GameOver.transform.position.y < GetScreen.bottom);
		Catch();
		Assert.Equal(15, P.Score);
		Tap("Pause");
		Tap("Replay");
		Assert.Equal(0, P.Score);
		Assert.Equal("SCORE:0", P.ScoreT.text);

		Assert.True(Until(GameOverShown, 90));
		// After Replay no letter is caught, so the score stays at 0 and no star is given.
		Assert.Equal(0, P.Stars.GetInteger("Stars"));
		Tap("Menu");
		Assert.Equal(GameManager.Scenes.Menu, Screen);
		Assert.False(P.self.activeSelf);
	}

	[Fact]
	public void PauseHoldsTheLevelUntilResumed()
	{
		Start();
		Run(2.1f);
		Tap("Play");
		Assert.True(Until(() => P.ButtonPause.activeInHierarchy, 15));
		Assert.True(W.LettersSwimming);
		Transform letter = W.LettersOnScreen[0].transform;
		Said();
		Tap("Pause");
		Assert.True(P.PauseMode);
		Assert.True(P.ButtonMenu.activeInHierarchy);
		Assert.Contains("[speaker] pauses LevelMusic", Said());
		Vector3 at = letter.position;
		float life = Sled.GetLifeAmount();
		Run(3);
		// While paused, neither the letter nor the sled's life changes across three seconds.
		Assert.Equal(at, letter.position);
		Assert.Equal(life, Sled.GetLifeAmount());
		Tap("Pause");
		Assert.False(P.PauseMode);
		Assert.False(P.ButtonMenu.activeInHierarchy);
		Assert.Contains("[speaker] resumes LevelMusic", Said());
		Run(0.5f);
		Assert.NotEqual(at, letter.position);
		Assert.True(Sled.GetLifeAmount() < life);
	}

	[Fact]
	public void RateDialogAfterAGameUntilRated()
	{
		Start();
		Run(2.1f);
		GameObject dialog = RateMeDialog.Instance.dialog;
		Assert.False(dialog.activeSelf);
		Tap("Play");
		ToMenu();
		Assert.True(dialog.activeSelf);
		Tap("RateLater");
		Assert.False(dialog.activeSelf);
		Tap("Play");
		ToMenu();
		Assert.True(dialog.activeSelf);
		Said();
		Tap("RateNow");
		// Rate now opens the store page, and the dialog then stays hidden, even after a restart
		// that reuses the same settings file.
		Assert.Contains("[browser] opens market://details?id=org.example.christmaswords", Said());
		Assert.False(dialog.activeSelf);
		Tap("Play");
		ToMenu();
		Assert.False(dialog.activeSelf);

		Start(prefs: Prefs);
		Run(2.1f);
		Tap("Play");
		ToMenu();
		Assert.False(RateMeDialog.Instance.dialog.activeSelf);
	}

	[Fact]
	public void InterstitialAtMostOnceIn90SecondsAndNeverWithAdsOff()
	{
		Start();
		Run(2.1f);
		Tap("Play");
		Assert.Equal(0, AdmobManager.Instance.interstitialsShown);
		ToMenu();
		// This brings the clock up to 90 s since the start, so the next Play may show an
		// interstitial; the Play right after it may not.
		Run(90 - Time.time);
		Tap("Play");
		Assert.Equal(1, AdmobManager.Instance.interstitialsShown);
		ToMenu();
		Tap("Play");
		Assert.Equal(1, AdmobManager.Instance.interstitialsShown);

		Start();
		// Start made a new settings file, and with ads turned off no interstitial is shown even
		// after 91 s.
		ManagerGoogle.Instance.DisableAdmob();
		Run(91);
		Tap("Play");
		Assert.Equal(0, AdmobManager.Instance.interstitialsShown);
	}
}
