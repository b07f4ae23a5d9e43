using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a fresh game and drives it the way the example program does.
static class G
{
	public static StringWriter Out;
	public static string Prefs;
	public static WordController W => WordController.Instance;
	public static PlaygroundController P => PlaygroundController.Instance;
	public static SharkScript Sled => SharkScript.Instance;

	// A new scene; the settings file is kept when given (a restart of the app).
	public static void Start(int seed = 1, string prefs = null)
	{
		if (prefs == null)
			File.Delete(prefs = Path.GetTempFileName());
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs = prefs);
		Console.SetOut(Out = new StringWriter());
		EngineHost.Reset();
		UnityEngine.Random.InitState(seed);
		Scene.Build();
		EngineHost.Load();
		EngineHost.Step(1f / 60);
	}

	public static void Run(float s) => EngineHost.Run(s);

	public static bool Until(Func<bool> done, float max = 30)
	{
		for (int i = 0; i < max * 60 && !done(); i++)
			EngineHost.Step(1f / 60);
		return done();
	}

	public static void Tap(string name) => Assert.True(Program.Tap(name), "nothing tappable called " + name);

	// Output printed since the last call.
	public static string Said()
	{
		string s = Out.ToString();
		Out.GetStringBuilder().Clear();
		return s;
	}

	// Splash, menu, Play, then the intro until the letters can be caught; a language and a word
	// may be chosen directly.
	public static void Level(string lang = null, string word = null)
	{
		Start();
		if (lang != null)
			Languages.Instance.SetLanguageByName(lang);
		Run(2.1f);
		Tap("Play");
		if (word != null)
		{
			Run(1);
			P.Level = W.WordsList.IndexOf(word) + 1;
		}
		Assert.True(Until(Ready, 20));
	}

	// From the level: Pause as soon as it shows, then back to the menu.
	public static void ToMenu()
	{
		Assert.True(Until(() => P.ButtonPause.activeInHierarchy, 15));
		Tap("Pause");
		Tap("MenuFromPause");
	}

	// Catches the rest of the word, then waits for the sled to take the bag and the win buttons.
	public static void Word()
	{
		while (!W.CheckingEOFWords())
			Catch();
		Assert.True(Until(() => Sled.SantaWin, 30));
		Assert.True(Until(() => Sled.Buttons.activeInHierarchy, 15));
	}

	public static bool GameOverShown() => P.GameOver.activeInHierarchy && P.GameOver.transform.position.y == 0;

	public static bool Ready() => P.ButtonPause.activeInHierarchy && !W.LettersSwimming && W.Animating
		&& !SpongeBobController.Instance.BobFlying && W.LettersOnScreen.Count > 0;

	public static string[] Floating() => W.LettersOnScreen.Where(l => l != null)
		.Select(l => l.GetComponent<SpriteRenderer>().sprite.name).ToArray();

	// Taps the letter to catch, or another one, and waits for the catch to end.
	public static void Catch(bool right = true)
	{
		Assert.True(Until(Ready));
		Tap(right ? W.CurrentLetter : Floating().First(n => n != W.CurrentLetter));
		Run(2.5f);
	}
}
