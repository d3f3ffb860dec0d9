// Stand-in for the Unity engine (UnityEngine): Time, Debug, PlayerPrefs, Application, Screen, SystemInfo, Input, Social (signs the local player in) and settings holders; not the real engine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Watch = Stopwatch.StartNew();
		static float s_Unscaled, s_LevelLoad;
		internal static bool s_InFixed;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_Unscaled * timeScale; } }
		public static float unscaledDeltaTime { get { return s_Unscaled; } }
		/// <summary>
		/// Unity smooths this value across frames, but this stub returns deltaTime unchanged.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_Watch.Elapsed.TotalSeconds; } }

		internal static void Advance(float dt)
		{
			++frameCount;
			s_Unscaled = dt;
			time += dt * timeScale;
			unscaledTime += dt;
		}
		internal static void LevelLoaded() { s_LevelLoad = time; }
		internal static void ResetClock() { time = unscaledTime = s_Unscaled = s_LevelLoad = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Report(text, message is Exception e ? e.StackTrace ?? "" : "", type);
		}
	}

	/// <summary>Kept in memory for the run; PlayerLoop.Reset clears it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteAll() { s_Values.Clear(); }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	/// <summary>Host-settable device facts; Quit and OpenURL are recorded, not acted on.</summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Report(string text, string stack, LogType type) { logMessageReceived?.Invoke(text, stack, type); }

		public static string version { get; set; } = "1.0.0";
		public static string unityVersion { get; set; } = "2018.4.0f1";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		static string s_Persistent;
		public static string persistentDataPath
		{
			get
			{
				if (s_Persistent == null) s_Persistent = Path.Combine(Path.GetTempPath(), "unity_persistent");
				Directory.CreateDirectory(s_Persistent);
				return s_Persistent;
			}
			// Unity's persistentDataPath is read-only. This stub lets the host set it. Its getter
			// falls back to a folder under the system temp path and creates it on each read.
			set { s_Persistent = value; }
		}

		/// <summary>True once the game called Quit.</summary>
		public static bool quitRequested { get; private set; }
		/// <summary>Every URL the game asked to open, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static void Quit()
		{
			if (quitRequested) return;
			quitRequested = true;
			PlayerLoop.Broadcast("OnApplicationQuit");
		}
		public static void OpenURL(string url) { openedURLs.Add(url); }
		internal static void ResetState() { quitRequested = false; openedURLs.Clear(); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		/// <summary>
		/// In Unity this describes the display's own mode. This stub builds it from the settable
		/// Screen width and height, always with a 60 Hz refresh rate.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Device";
		public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
		public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000001";
		public static string operatingSystem { get; set; } = "Android OS 9 / API-28";
		public static string graphicsDeviceName { get; set; } = "Stand-in GPU";
		public static string graphicsDeviceVendor { get; set; } = "Stand-in";
		public static int graphicsMemorySize { get; set; } = 1024;
		public static int maxTextureSize { get; set; } = 4096;
		public static int processorCount { get; set; } = 4;
		public static string processorType { get; set; } = "ARM64";
		public static int systemMemorySize { get; set; } = 4096;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Colon, Semicolon, Less, Equals, Greater, Question, At,
		LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftCurlyBracket, Pipe, RightCurlyBracket, Tilde, Delete,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand, LeftCommand,
		LeftWindows, RightWindows, AltGr, Help = 315, Print, SysReq, Break, Menu,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>No key or button is ever pressed; touches and axes are plain state that the host may set.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
		internal static void ResetState() { s_Held.Clear(); EndFrame(); touches.Clear(); axes.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Rendering.AmbientMode ambientMode { get; set; }
		public static Color ambientSkyColor { get; set; }
		public static Color ambientEquatorColor { get; set; }
		public static Color ambientGroundColor { get; set; }
		public static float reflectionIntensity { get; set; } = 1f;
		public static int reflectionBounces { get; set; } = 1;
	}

	public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }
	public sealed class LightmapData
	{
		public Texture2D lightmapColor { get; set; }
	}
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Both Gizmos draw calls do nothing in this stub, while Unity draws them in the editor's
		/// Scene view.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions s_Options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// This stub uses System.Text.Json with fields included, so public properties are filled as
		/// well, which Unity's JsonUtility does not do.
		/// </summary>
		public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, s_Options); }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool, string> callback);
	}
	/// <summary>The platform sign-in, not rebuilt: Authenticate signs the local player (SystemInfo.deviceUniqueIdentifier) in with a server code of its own.</summary>
	public static class Social
	{
		/// <summary>Set by a test alone: while on, every sign-in is refused.</summary>
		public static bool refuse;
		/// <summary>The server code of the sign-in; null while signed out (PlayGamesPlatform.SignOut).</summary>
		internal static string authCode;
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get { return null != authCode; } }
			public void Authenticate(Action<bool, string> callback)
			{
				authCode = refuse ? null : Guid.NewGuid().ToString("N");
				callback?.Invoke(!refuse, refuse ? "refused" : null);
			}
		}
		public static ILocalUser localUser { get; } = new LocalUser();
	}

	/// <summary>A device bridge, not rebuilt: calls do nothing and return the default.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void CallStatic(string methodName, params object[] args) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}

namespace UnityEngine.UI
{
	/// <summary>src opens this namespace (CameraManager) but uses nothing from it; one type keeps the namespace present.</summary>
	public abstract class Graphic : Behaviour { }
}
