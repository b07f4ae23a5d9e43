/*
 * Stand-in of the Unity engine: sprites, animators, particles, 2D colliders, sound, the camera
 * and the screen. Nothing is drawn: each keeps its state, and the speaker prints what sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds;

		// Made by the host side: a name and a size in world units, no art.
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> values = new Dictionary<string, int>();
		HashSet<string> triggers = new HashSet<string>();

		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public bool GetBool(string name) { return GetInteger(name) != 0; }
		public int GetInteger(string name) { int v; return values.TryGetValue(name, out v) ? v : 0; }
		public bool GetTrigger(string name) { return triggers.Contains(name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float playbackSpeed = 1;
		public Renderer renderer = new Renderer();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		internal Bounds Box
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}

		public bool OverlapPoint(Vector2 point) { return Box.Contains(point); }
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point) { return EngineHost.Colliders().Where(c => c.OverlapPoint(point)).ToArray(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// The speaker's stand-in: it keeps what plays and prints what starts or stops sounding.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		bool paused;

		static void Say(string what, AudioClip clip) { Console.WriteLine("[speaker] " + what + " " + (clip == null ? "nothing" : clip.name)); }

		public void Play() { isPlaying = true; paused = false; Say(loop ? "plays in a loop" : "plays", clip); }

		public void Stop()
		{
			if (isPlaying || paused)
				Say("stops", clip);
			isPlaying = paused = false;
		}

		public void Pause()
		{
			if (isPlaying)
				Say("pauses", clip);
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			if (paused)
				Say("resumes", clip);
			isPlaying = paused || isPlaying;
			paused = false;
		}

		public void PlayOneShot(AudioClip shot) { Say("plays once", shot); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		static Camera found;

		// Looked up again only when the one found is gone, hidden or off.
		public static Camera main { get { return found != null && found.enabled && found.gameObject.activeInHierarchy ? found : found = EngineHost.Find<Camera>(); } }

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
