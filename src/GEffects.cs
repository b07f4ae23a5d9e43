/*
 * Timed transitions of game objects: move, scale, fade, rotate. Each one waits its delay, calls
 * its start callback, takes the object's value at that moment, changes it linearly over its time,
 * lands on the target and calls its end callback. A hidden Runner drives them every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class GEffects
{
	/// <summary>
	/// While apply is null the transition is still in its delay; begin runs when the delay ends and
	/// reads the object's value at that moment.
	/// </summary>
	class Transition
	{
		public GameObject obj;
		public float time, delay, elapsed;
		public bool paused;
		public Callback start, end;
		public Func<Action<float>> begin;
		public Action<float> apply;
	}

	/// <summary>
	/// Update walks a copy of the list, because callbacks can add or cancel transitions; the
	/// Contains check skips those cancelled earlier in the same frame, and ones added during it
	/// first run next frame.
	/// </summary>
	class Runner : MonoBehaviour
	{
		public List<Transition> list = new List<Transition>();

		void Update()
		{
			foreach (Transition tr in list.ToArray())
			{
				if (!list.Contains(tr) || tr.paused)
					continue;
				// A destroyed object's transition is dropped without its end callback.
				if (tr.obj == null)
				{
					list.Remove(tr);
					continue;
				}
				// On the frame the delay runs out, elapsed is still 0, so the first apply gets t 0
				// and puts the object on its starting value; time left over from the delay is not
				// carried over.
				if (tr.apply == null)
				{
					tr.delay -= Time.deltaTime;
					if (tr.delay > 0)
						continue;
					if (tr.start != null)
						tr.start();
					// The start callback may have cancelled this transition, so it is checked
					// again before begin runs.
					if (!list.Contains(tr))
						continue;
					tr.apply = tr.begin();
				}
				else
					tr.elapsed += Time.deltaTime;

				// A time of 0 or below gives t 1 and lands on the target at once; with time 0.5,
				// elapsed 0.2 gives t 0.4 and elapsed 0.6 gives 1.
				float t = tr.time > 0 ? Mathf.Min(tr.elapsed / tr.time, 1) : 1;
				tr.apply(t);
				if (t < 1)
					continue;
				// Removed before the end callback, so an end that queues a new transition on the
				// same object keeps it.
				list.Remove(tr);
				if (tr.end != null)
					tr.end();
			}
		}
	}

	/// <summary>
	/// Made on the first Add, as a new object of its own.
	/// </summary>
	static Runner runner;

	static void Add(GameObject obj, float time, float delay, Callback start, Callback end, Func<Action<float>> begin)
	{
		if (runner == null)
			runner = new GameObject("GEffects").AddComponent<Runner>();
		runner.list.Add(new Transition { obj = obj, time = time, delay = delay, start = start, end = end, begin = begin });
	}

	/// <summary>
	/// At t 1 or above b is returned exactly; L(2, 6, 0.25) gives 3.
	/// </summary>
	static float L(float a, float b, float t)
	{
		return t >= 1 ? b : a + (b - a) * t;
	}

	/// <summary>
	/// Unity's LerpAngle goes the short way round, so 350 to 10 passes through 0.
	/// </summary>
	static float LA(float a, float b, float t)
	{
		return t >= 1 ? b : Mathf.LerpAngle(a, b, t);
	}

	/// <summary>
	/// Sets the alpha of the object's renderer and of all its children's renderers.
	/// </summary>
	static void SetAlpha(GameObject obj, float a)
	{
		foreach (SpriteRenderer r in obj.GetComponentsInChildren<SpriteRenderer>())
		{
			Color c = r.color;
			c.a = a;
			r.color = c;
		}
	}

	/// <summary>
	/// The object's own alpha, else its first child renderer's, else 0.
	/// </summary>
	static float Alpha(GameObject obj)
	{
		SpriteRenderer own = obj.GetComponent<SpriteRenderer>();
		SpriteRenderer[] all = obj.GetComponentsInChildren<SpriteRenderer>();
		return own != null ? own.color.a : all.Length > 0 ? all[0].color.a : 0;
	}

	public static void MoveTo(GameObject obj, float time, float x, float y, float delay = 0, Callback end = null)
	{
		MoveTo(obj, time, x, y, delay, null, end);
	}

	/// <summary>
	/// The start point is taken when the delay ends and z is kept.
	/// </summary>
	public static void MoveTo(GameObject obj, float time, float x, float y, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			Vector3 p = obj.transform.position;
			return t => obj.transform.position = new Vector3(L(p.x, x, t), L(p.y, y, t), p.z);
		});
	}

	/// <summary>
	/// Moves by dx and dy from wherever the object is when the delay ends.
	/// </summary>
	public static void Move(GameObject obj, float time, float dx, float dy, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			Vector3 p = obj.transform.position;
			return t => obj.transform.position = new Vector3(L(p.x, p.x + dx, t), L(p.y, p.y + dy, t), p.z);
		});
	}

	public static void Scale(GameObject obj, float time, float x, float y, float delay = 0, Callback end = null)
	{
		Scale(obj, time, x, y, delay, null, end);
	}

	public static void Scale(GameObject obj, float time, float x, float y, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			Vector3 s = obj.transform.localScale;
			return t => obj.transform.localScale = new Vector3(L(s.x, x, t), L(s.y, y, t), s.z);
		});
	}

	public static void Fade(GameObject obj, float time, float from, float to, float delay, Callback end)
	{
		Fade(obj, time, from, to, delay, null, end);
	}

	/// <summary>
	/// Starts from the given alpha, not from the current one.
	/// </summary>
	public static void Fade(GameObject obj, float time, float from, float to, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => t => SetAlpha(obj, L(from, to, t)));
	}

	public static void FadeIn(GameObject obj, float time, float delay, Callback start = null, Callback end = null)
	{
		FadeTo(obj, time, 1, delay, start, end);
	}

	public static void FadeOut(GameObject obj, float time, float delay, Callback start = null, Callback end = null)
	{
		FadeTo(obj, time, 0, delay, start, end);
	}

	/// <summary>
	/// Starts from the alpha the object has when the delay ends.
	/// </summary>
	static void FadeTo(GameObject obj, float time, float to, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			float a = Alpha(obj);
			return t => SetAlpha(obj, L(a, to, t));
		});
	}

	public static void Rotate(GameObject obj, float time, float angle, float delay, Callback end)
	{
		Rotate(obj, time, angle, delay, null, end);
	}

	/// <summary>
	/// A plain lerp, so an angle of 360 turns the object fully round, unlike RotateTo.
	/// </summary>
	public static void Rotate(GameObject obj, float time, float angle, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			Vector3 e = obj.transform.eulerAngles;
			return t => obj.transform.eulerAngles = new Vector3(e.x, e.y, L(e.z, e.z + angle, t));
		});
	}

	public static void RotateTo(GameObject obj, float time, float angle, float delay, Callback start, Callback end)
	{
		Add(obj, time, delay, start, end, () => {
			Vector3 e = obj.transform.eulerAngles;
			return t => obj.transform.eulerAngles = new Vector3(e.x, e.y, LA(e.z, angle, t));
		});
	}

	/// <summary>
	/// Shows the object at once, invisible and, with grow, at zero scale, even during the delay; it
	/// then grows back to the scale it had at this call.
	/// </summary>
	public static void ShowItem(GameObject obj, float time, Callback end, bool grow, float delay = 0)
	{
		Vector3 s = obj.transform.localScale;
		obj.SetActive(true);
		SetAlpha(obj, 0);
		if (grow)
			obj.transform.localScale = Vector3.zero;
		Add(obj, time, delay, null, end, () => t => {
			SetAlpha(obj, t);
			if (grow)
				obj.transform.localScale = s * t;
		});
	}

	/// <summary>
	/// A paused transition stops counting its delay too.
	/// </summary>
	public static void PauseTransition(GameObject obj, bool pause)
	{
		if (runner != null)
			foreach (Transition tr in runner.list)
				if (tr.obj == obj)
					tr.paused = pause;
	}

	/// <summary>
	/// Removes every transition of the object without calling end callbacks.
	/// </summary>
	public static void CancelTransition(GameObject obj)
	{
		if (runner != null)
			runner.list.RemoveAll(tr => tr.obj == obj);
	}
}
