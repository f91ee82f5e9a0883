// Stand-ins for Unity's runtime services: Time, Random, Input, PlayerPrefs, Debug, Application,
// Resources and Screen. What a device or the engine would set, the host sets through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; timeSinceLevelLoad = 0; }
	}

	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rand = new System.Random(0);
		public static int seed { get { return s_Seed; } set { s_Seed = value; s_Rand = new System.Random(value); } }
		/// <summary>The int overload excludes max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_Rand.Next(min, max); }
		/// <summary>The float overload includes max.</summary>
		public static float Range(float min, float max) { return min + (float)(s_Rand.NextDouble() * (max - min)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			fingerId = 0; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}

	public static class Input
	{
		static Touch[] s_Touches = new Touch[0];
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; internal set; }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		/// <summary>
		/// True on every frame the key is in the host's set, just like GetKey, unlike Unity, where
		/// GetKeyDown is true only on the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		internal static void BeginFrame(Touch[] touches, HashSet<KeyCode> keys) { s_Touches = touches; s_Down = keys; }
		internal static void Reset() { s_Touches = new Touch[0]; s_Down = new HashSet<KeyCode>(); acceleration = Vector3.zero; multiTouchEnabled = true; }
	}

	/// <summary>Typed keys with defaults. With a file set, the profile is read from it and Save writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_File;

		public static string FilePath
		{
			get { return s_File; }
			set
			{
				s_File = value;
				s_Values.Clear();
				if (value == null || !File.Exists(value)) return;
				foreach (string line in File.ReadAllLines(value))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string text = string.Join("\t", p, 2, p.Length - 2);
					if (p[0] == "i") s_Values[p[1]] = int.Parse(text, CultureInfo.InvariantCulture);
					else if (p[0] == "f") s_Values[p[1]] = float.Parse(text, CultureInfo.InvariantCulture);
					else s_Values[p[1]] = text;
				}
			}
		}

		public static void Save()
		{
			// With no FilePath the values live only in memory and Save writes nothing, unlike
			// Unity, which stores PlayerPrefs on the device.
			if (s_File == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in s_Values)
			{
				string kind = p.Value is int ? "i" : (p.Value is float ? "f" : "s");
				lines.Add(kind + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(s_File, lines);
		}

		static T Get<T>(string key, T def)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is T ? (T)v : def;
		}
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteAll() { s_Values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return s_Values; } }
		internal static void Reset() { s_File = null; s_Values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the level the host registered under that name, at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
		internal static void Reset()
		{
			platform = RuntimePlatform.WindowsPlayer;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadedLevelName = null;
		}
	}

	/// <summary>Assets by path, registered by the host.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }
		public static Object Load(string path, Type type)
		{
			Object o;
			return s_Assets.TryGetValue(path, out o) && type.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// Does nothing, unlike Unity, which unloads assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
		internal static void Reset() { s_Assets.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed and settable here, unlike Unity, where width and height are read-only and follow
		/// the real screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout;
	}
}
