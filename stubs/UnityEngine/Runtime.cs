// Stand-in for the engine's static services: Time, Screen, Input, PlayerPrefs, Resources,
// Application, SystemInfo, Debug, the enums the scripts name, and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		/// <summary>
		/// The same value as time here, while Unity counts real seconds since startup, apart from
		/// game time.
		/// </summary>
		public static float realtimeSinceStartup => time;
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 here, where Unity reports the real window or display
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Space, Return, Backspace, UpArrow, DownArrow, LeftArrow, RightArrow, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

	public static class Input
	{
		static bool touching;
		static Touch touch;
		static float wheel;
		static KeyCode key;

		// A finger that lifts this frame is off the screen already, as a mouse button that went up.
		public static int touchCount => touching && touch.phase != TouchPhase.Ended ? 1 : 0;
		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
			return touch;
		}
		internal static Touch? current => touching ? touch : null;
		public static Vector3 mousePosition => touch.position;
		public static bool GetMouseButton(int button) => button == 0 && touchCount > 0;
		public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? wheel : 0;
		public static bool GetKeyDown(KeyCode k) => key == k;
		public static Vector3 acceleration { get; set; }

		/// <summary>Finger 0 goes down, moves or lifts for the next frame.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touch.deltaPosition = phase == TouchPhase.Began || !touching ? Vector2.zero : position - touch.position;
			touch.position = position;
			touch.phase = phase;
			touching = true;
		}
		public static void SetWheel(float delta) => wheel = delta;
		public static void SetKeyDown(KeyCode k) => key = k;

		internal static void EndFrame()
		{
			if (touch.phase == TouchPhase.Ended) touching = false;
			else { touch.phase = TouchPhase.Stationary; touch.deltaPosition = Vector2.zero; }
			wheel = 0;
			key = KeyCode.None;
		}

		internal static void Reset()
		{
			touching = false; touch = default; wheel = 0; key = KeyCode.None; acceleration = Vector3.zero;
		}
	}

	/// <summary>Int and string values, kept in PlayerPrefs.json in the working directory.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static Dictionary<string, object> values = Load();

		static Dictionary<string, object> Load()
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(file)) return d;
			foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
				d[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
			return d;
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
		/// <summary>Every key and value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All => new Dictionary<string, object>(values);
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out GameObject g) ? g : null;
		/// <summary>
		/// Does nothing and returns nothing, where Unity starts unloading assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static void LoadLevel(int level) => Engine.pendingLevel = level;
		/// <summary>
		/// Only prints the address to the console, where Unity hands it to the browser or another
		/// app.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
		public static SystemLanguage systemLanguage
		{
			get
			{
				string english = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				if (english != "iv") english = new CultureInfo(english).EnglishName;
				return Enum.TryParse(english, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	/// <summary>The phone: only the device id lookup, answered from the setting ANDROID_ID.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		/// <summary>
		/// Any call gives back a new object named after the method, not the result of the Java
		/// method.
		/// </summary>
		public T Call<T>(string method, params object[] args) => (T)(object)new AndroidJavaObject(method);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject(field);
		public T CallStatic<T>(string method, params object[] args)
		{
			if (className == "android.provider.Settings$Secure" && method == "getString" && (string)args[1] == "android_id")
				return (T)(object)Environment.GetEnvironmentVariable("ANDROID_ID");
			// Every other static call gives default(T), with no Java call behind it.
			return default;
		}
	}
}
