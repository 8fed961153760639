// Stand-in for the engine's services (UnityEngine): time, input, screen, camera, application,
// log, random, saved prefs, resources, sound and the maths types. Written for this project from
// the game's calls; it holds no game rule.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static float SqrMagnitude(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1.0f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time
	{
		public static float time, deltaTime;
		public static float timeScale = 1.0f;
		/// <summary>
		/// Returns deltaTime unchanged, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>A key the host pressed is up for one frame.</summary>
		public static void Press(KeyCode key) { keysUp.Add(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which gives the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Takes the first camera in the scene, with no check of the MainCamera tag that Unity
			// requires.
			get { return Host.Live().OfType<Camera>().FirstOrDefault(); }
		}

		/// <summary>100 pixels are one unit, around the screen's centre.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Ignores the camera's position and projection, unlike Unity. For example, pixel (740,
			// 460) gives (1, 1).
			return new Vector3((p.x - Screen.width / 2) / 100.0f, (p.y - Screen.height / 2) / 100.0f, p.z);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever machine this runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }

		public static void LogError(object message)
		{
			Host.errors++;
			Console.WriteLine("error: " + message);
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(0);
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return generator.Next(min, max); }
		/// <summary>
		/// Never returns max, since NextDouble is below 1, unlike Unity's float Range, which can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	/// <summary>One plain text file, a key=value line each.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=")))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Font : Object { }

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>A file by its ending, else a template the scene registered, else null.</summary>
		public static Object Load(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file != null ? FromFile(file) : Host.Registered(path);
		}

		/// <summary>All the files of a folder, in name order.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir))
				return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(FromFile).OfType<T>().ToArray();
		}

		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".csv":
				case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
				case ".png": return new Sprite { name = name };
				case ".wav": return new AudioClip { name = name };
				case ".ttf": return new Font { name = name };
			}
			return null;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}

	/// <summary>There is no sound device here: playing keeps the clip and makes no sound.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { }
		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public enum TextAnchor { MiddleLeft }
}
