/*
 * Stand-in of the Unity engine: time, the mouse, saved settings, the browser and the Resources
 * folder. The host side sets the time and the mouse; settings live in a small text file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Set(Vector3 position, bool isHeld, bool isDown, bool isUp)
		{
			mousePosition = position;
			held = isHeld;
			down = isDown;
			up = isUp;
		}
	}

	// Kept in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt beside the program.
	public static class PlayerPrefs
	{
		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(Path))
				return new Dictionary<string, string>();
			return File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		static void Write(string key, string value)
		{
			Dictionary<string, string> all = Read();
			all[key] = value;
			File.WriteAllLines(Path, all.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { string v; return Read().TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key), out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Write(key, value); }
		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("[browser] opens " + url); }
	}

	// Finds a file by its path without extension under the Resources folder beside the program.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string full = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = System.IO.Path.GetDirectoryName(full), name = System.IO.Path.GetFileName(full);
			bool found = Directory.Exists(dir) && Directory.GetFiles(dir).Any(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
			return found && typeof(T).IsAssignableFrom(typeof(AudioClip)) ? (T)(Object)new AudioClip(name) : null;
		}
	}
}
