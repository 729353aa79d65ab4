// Stand-in for Unity's engine API (UnityEngine.dll): Application (device calls are recorded and printed through
// EngineHost.Print), SystemInfo, Screen, Time (a fixed frame step set by the host), Input (set by the host for one frame),
// KeyCode and Debug (lines kept in EngineHost.DebugRecords while logging is enabled).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum SystemLanguage {
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30,
		Spanish = 34, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		static readonly List<string> screenshots = new List<string>();
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		/// <summary>EngineHost.DataPath, created when missing.</summary>
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; } }
		/// <summary>
		/// Always the same fixed identifier in this stub, whereas Unity returns the bundle
		/// identifier set in the player settings.
		/// </summary>
		public static string identifier => "com.example.climber";
		public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
		/// <summary>Settable by hosts and tests to take the device off line.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) => EngineHost.Print("[url] " + url);
		public static void Quit() => EngineHost.Print("[quit]");

		/// <summary>A blank PNG is written at persistentDataPath/filename at the end of the frame.</summary>
		[Obsolete("Application.CaptureScreenshot is obsolete. Use ScreenCapture.CaptureScreenshot instead")]
		public static void CaptureScreenshot(string filename) => screenshots.Add(filename);

		internal static void WriteScreenshots() {
			foreach (string f in screenshots) {
				string path = Path.Combine(persistentDataPath, f);
				File.WriteAllBytes(path, blankPng);
				EngineHost.Print("[screenshot] " + path);
			}
			screenshots.Clear();
		}

		internal static void Reset() {
			screenshots.Clear();
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			targetFrameRate = -1;
		}
	}

	public static class SystemInfo {
		/// <summary>
		/// A fixed value in this stub, unlike Unity, which gives an identifier for the device it
		/// runs on.
		/// </summary>
		public static string deviceUniqueIdentifier => "0123456789abcdef0123456789abcdef";
	}

	public static class Screen {
		/// <summary>
		/// Settable here and put back to 1080 by 1920 by EngineHost.Reset, whereas Unity's
		/// Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Time {
		internal static double timeD, unscaledD;
		public static float deltaTime { get; private set; }
		public static float time => (float)timeD;
		public static float realtimeSinceStartup => (float)unscaledD;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step) {
			deltaTime = step * timeScale;
			timeD += deltaTime;
			unscaledD += step;
			frameCount++;
		}

		internal static void Reset() {
			timeD = unscaledD = 0;
			deltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	/// <summary>A key pressed (EngineHost.PressKey) or a tap (EngineHost.Tap) is down during the next frame only.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool nextTap, tap;
		static Vector3 nextPosition;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Only button 0 can report a press in this stub, raised by a host tap, while Unity reports
		/// presses of the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && tap;

		internal static void Press(KeyCode key) => next.Add(key);
		internal static void Tap(Vector3 position) { nextTap = true; nextPosition = position; }

		internal static void BeginFrame() {
			down.UnionWith(next);
			next.Clear();
			if (nextTap) { tap = true; mousePosition = nextPosition; nextTap = false; }
		}

		internal static void EndFrame() {
			down.Clear();
			tap = false;
		}

		internal static void Reset() {
			next.Clear(); down.Clear();
			tap = nextTap = false;
			mousePosition = Vector3.zero;
		}
	}

	public interface ILogger {
		bool logEnabled { get; set; }
	}

	public class Logger : ILogger {
		internal Logger() { }
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug {
		public static ILogger unityLogger { get; } = new Logger();

		[Obsolete("Debug.logger is obsolete. Please use Debug.unityLogger instead (UnityUpgradable) -> unityLogger")]
		public static ILogger logger => unityLogger;

		public static void Log(object message) => Write(Text(message));
		public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args));
		public static void LogError(object message) => Write("Error: " + Text(message));
		public static void LogException(Exception exception) => Write("Exception: " + exception);

		static string Text(object message) => message?.ToString() ?? "Null";

		static void Write(string line) {
			if (!unityLogger.logEnabled) return;
			EngineHost.DebugRecords.Add(line);
			EngineHost.DebugOutput?.Invoke(line);
		}
	}
}
