/*
 * Checks game rules with xunit facts: that transitions on a GameObject finish, hold while paused
 * and do nothing once cancelled; the score thresholds for stars; that life stays between zero and
 * a hundred; the letter streak bonus; and that the shuffle helpers keep every item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static G;

public class RulesTests
{
	[Fact]
	public void TransitionsEndLandHoldAndCancel()
	{
		Start();
		GameObject a = new GameObject("a");
		a.AddComponent<SpriteRenderer>();
		int ends = 0;
		Callback end = () => ends++;
		GEffects.MoveTo(a, 1, 4, 2, 0, end);
		GEffects.Scale(a, 1, 2, 2, 0, end);
		GEffects.Fade(a, 1, 0, 1, 0, end);
		GEffects.Rotate(a, 1, 90, 0, end);
		// Each of the four transitions lasts 1 second, so none has ended at 0.5 and all four call
		// end by 1.1.
		Run(0.5f);
		Assert.Equal(0, ends);
		Run(0.6f);
		Assert.Equal(4, ends);
		Assert.Equal(new Vector3(4, 2, 0), a.transform.position);

		// A zero duration reaches the target within one 1/60 step.
		GEffects.MoveTo(a, 0, -1, -1);
		EngineHost.Step(1f / 60);
		Assert.Equal(new Vector3(-1, -1, 0), a.transform.position);

		GEffects.MoveTo(a, 1, 3, -1, 0, end);
		Run(0.5f);
		// Paused at the halfway point, the position stays put for 2 seconds, and after resuming
		// 0.6 more seconds finishes the move, which is the fifth end.
		GEffects.PauseTransition(a, true);
		Vector3 held = a.transform.position;
		Run(2);
		Assert.Equal(held, a.transform.position);
		GEffects.PauseTransition(a, false);
		Run(0.6f);
		Assert.Equal(new Vector3(3, -1, 0), a.transform.position);
		Assert.Equal(5, ends);

		// Cancelled right after starting with a 0.2 delay, neither callback runs and the position
		// stays where it was.
		GEffects.MoveTo(a, 1, 9, 9, 0.2f, end, end);
		GEffects.CancelTransition(a);
		Run(2);
		Assert.Equal(5, ends);
		Assert.Equal(new Vector3(3, -1, 0), a.transform.position);
	}

	[Fact]
	public void StarsAtTenFiftyAndOneHundredTwenty()
	{
		Start();
		// Pairs sit one below and exactly at the 10, 50 and 120 thresholds.
		foreach ((int score, int stars) in new[] { (9, 0), (10, 1), (49, 1), (50, 2), (119, 2), (120, 3) })
		{
			P.Score = score;
			P.Lost();
			Assert.Equal(stars, P.Stars.GetInteger("Stars"));
		}
	}

	[Fact]
	public void LifeCapsAtHundredAndRunsDownToZero()
	{
		Start();
		Sled.LateInit();
		Sled.SetLife(95);
		// Adding 10 to 95 stops at 100, and removing 40 from 30 stops at 0.
		Sled.AddLifeAmount(10);
		Assert.Equal(100, Sled.GetLifeAmount(), 3);
		Sled.SetLife(50);
		Sled.ReduseLifeAmmount(20);
		Assert.Equal(30, Sled.GetLifeAmount(), 3);
		Sled.ReduseLifeAmmount(40);
		Assert.Equal(0, Sled.GetLifeAmount());
	}

	[Fact]
	public void StreakBonusFromTheThirdRightLetterInARow()
	{
		Level("Russian", "ЗВЕЗДА");
		int before = 0;
		// After the miss, the rights gain 15, 15, then 25 from the third in a row on.
		foreach ((bool right, int gain) in new[] { (true, 15), (false, -5), (true, 15), (true, 15), (true, 25), (true, 25) })
		{
			Catch(right);
			Assert.Equal(before + gain, P.Score);
			before = P.Score;
		}
	}

	[Fact]
	public void ShufflesKeepEveryItem()
	{
		Start();
		string[] items = { "a", "b", "b", "c", "d", "e" };
		for (int seed = 0; seed < 20; seed++)
		{
			Random.InitState(seed);
			List<string> list = items.ToList();
			Assert.Same(list, HelpersPersonal.ShuffleString(list));
			Assert.Equal(items, list.OrderBy(s => s));
			string[] array = (string[])items.Clone();
			Assert.Same(array, HelpersPersonal.ShuffleStringMas(array));
			Assert.Equal(items, array.OrderBy(s => s));
			List<Sprite> sprites = items.Select(s => new Sprite(s, 1, 1)).ToList();
			List<Sprite> copy = sprites.ToList();
			Assert.Same(sprites, HelpersPersonal.Shuffle(sprites));
			// Ordering by hash code compares the two lists as collections of the same sprite
			// objects.
			Assert.Equal(copy.OrderBy(s => s.GetHashCode()), sprites.OrderBy(s => s.GetHashCode()));
		}
		Assert.Empty(HelpersPersonal.ShuffleString(new List<string>()));
	}
}
