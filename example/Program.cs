/*
 * Does the engine's part for the game: builds the scene, loads it into the stand-in engine, runs
 * frames and turns commands typed on standard input into taps, one a line:
 *   wait SECONDS   runs frames at 60 a second
 *   tap NAME       presses and releases on the active tappable object of that name, or whose
 *                  sprite has that name (a letter, a language tile)
 * After each command one line tells what the screen shows.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		EngineHost.Load();
		EngineHost.Step(1f / 60);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			float seconds;
			if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				EngineHost.Run(seconds);
			else if (words[0] == "tap" && words.Length == 2)
			{
				if (!Tap(words[1]))
					Console.WriteLine("nothing tappable is called " + words[1]);
			}
			else if (words[0] != "")
				Console.WriteLine("commands: wait SECONDS, tap NAME");
			Console.WriteLine(Status());
		}
	}

	static bool Shown(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// Taps the front active collider on screen whose object or sprite has that name.
	public static bool Tap(string name)
	{
		Collider2D target = EngineHost.Roots
			.SelectMany(r => r.GetComponentsInChildren<Collider2D>())
			.Where(c => c.enabled && Mathf.Abs(c.transform.position.x) < GetScreen.right && Mathf.Abs(c.transform.position.y) < GetScreen.top)
			.Where(c => (c.name == name || (c.GetComponent<SpriteRenderer>() != null && c.GetComponent<SpriteRenderer>().sprite.name == name)))
			.OrderByDescending(c => c.GetComponent<SpriteRenderer>() == null ? 0 : c.GetComponent<SpriteRenderer>().sortingOrder)
			.FirstOrDefault();
		if (target == null)
			return false;
		EngineHost.Tap(target.transform.position);
		return true;
	}

	public static string Status()
	{
		string text = "[" + GameManager.Instance.CurrentScene + "]";
		if (GameManager.Instance.CurrentScene == GameManager.Scenes.Menu)
			text += " flag " + MenuController.Instance.languageSpr.sprite.name + ", sounds " + (AudioController.IsSoundsEnabled() ? "on" : "off") + ", music " + (AudioController.IsMusicEnabled() ? "on" : "off");
		if (GameManager.Instance.CurrentScene == GameManager.Scenes.Playground)
		{
			PlaygroundController play = PlaygroundController.Instance;
			WordController words = WordController.Instance;
			text += " word " + words.CurrentWord + ", catch " + words.CurrentLetter
				+ " | floating: " + string.Join(" ", words.LettersOnScreen.Where(l => l != null).Select(l => l.GetComponent<SpriteRenderer>().sprite.name))
				+ (words.LettersSwimming ? " (swimming in)" : "") + " | " + play.ScoreT.text + " | life " + Math.Round(SharkScript.Instance.GetLifeAmount()) + "% | level " + play.Level;
			if (Shown(play.ButtonPause))
				text += " | pause button" + (Shown(play.ButtonMenu) ? ", paused: replay, menu, music" : "");
			if (Shown(SharkScript.Instance.Buttons))
				text += " | win buttons";
			if (Shown(play.GameOver) && play.GameOver.transform.position.y > -5)
				text += " | game over, stars " + play.Stars.GetInteger("Stars");
		}
		if (Shown(RateMeDialog.Instance.dialog))
			text += " | rate dialog";
		return text;
	}
}
