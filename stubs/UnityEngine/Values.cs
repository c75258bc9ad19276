// A stand-in for Unity, not Unity: the plain values and static services that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		public const int width = 800, height = 480;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// Set by the host: screen pixels, origin bottom left; the key held for the next frame.
		public static Vector3 mousePosition;
		public static KeyCode? key;
		public static bool GetKey(KeyCode k) { return key == k; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static string loadedLevelName;
		// There is no editor here: this stands for the phone.
		public static bool isEditor { get { return false; } }
		// A folder that the host sets.
		public static string persistentDataPath;

		// At the end of the frame, a scene that the host registered.
		public static void LoadLevel(string name)
		{
			if (Engine.scenes.ContainsKey(name)) Engine.loading = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded");
		}

		public static void LoadLevelAsync(string name) { LoadLevel(name); }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// Kept in a file in persistentDataPath, so settings last to the next start.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// What is stored now, for the host to show.
		public static Dictionary<string, string> Stored
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('\t'))) values[pair[0]] = pair[1];
				}
				return values;
			}
		}

		static void Set(string key, IConvertible value)
		{
			Stored[key] = value.ToString(CultureInfo.InvariantCulture);
			File.WriteAllLines(FilePath, Stored.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Stored.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Stored.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Stored.TryGetValue(key, out string v) ? v : defaultValue;
		}
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		// The keyboard now open; the host types into it and finishes it.
		public static TouchScreenKeyboard open;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			Console.WriteLine("Keyboard: " + text);
			return open = new TouchScreenKeyboard { text = text };
		}
	}
}
