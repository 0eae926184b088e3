// Stand-in of Unity's Time, Application, Screen, Debug, Resources, TextAsset and Input (driven by the host, see StandIn).
// Leaves out real clocks (a frame is 1/30 s), asset bundles, and keyboard text input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Time.Advance moves the clocks one fixed step per call, and Input.NextFrame copies the
	/// host-set keys, buttons and pointer into a snapshot, so Down and Up queries compare the last
	/// two calls; Resources and TextAsset read files below StandIn.AssetsRoot.
	/// </summary>
	public static class Time
	{
		internal const float Step = 1f / 30f;
		static float scale = 1;
		public static float time { get; private set; }
		/// <summary>
		/// deltaTime is the fixed step times timeScale, unlike Unity, where it is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Step * scale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
		internal static float levelLoadTime;
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; scale = 1; levelLoadTime = 0; }
		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += Step;
		}
	}


	public static class Application
	{
		internal static string levelName = "";
		internal static readonly List<string> unloadedBundles = new List<string>();
		public static string loadedLevelName { get { return levelName; } }
		/// <summary>
		/// Always false in this stub, unlike Unity, which gives true when running in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		// Unity loads a level at the end of the current frame.
		public static void LoadLevel(string name) { World.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { World.RequestLoad(name, true); }
		// Wii: frees the asset bundle of a level; the stand-in has no bundles and only records the name.
		public static void UnloadBundles(string name) { unloadedBundles.Add(name); }
		public static void Quit() { StandIn.quitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 480, unlike Unity, which reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 480; } }
		public static bool showCursor { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public class TextAsset : Object
	{
		internal string content = "";
		internal byte[] data = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			data = bytes;
			content = new System.Text.UTF8Encoding(false).GetString(bytes);
			if (content.Length > 0 && content[0] == '\uFEFF') content = content.Substring(1);
		}
		public string text { get { return content; } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return content; }

		// A file below the assets root, e.g. "Data/newgame.xml"; null when missing.
		internal static TextAsset FromFile(string relPath)
		{
			string p = Path.Combine(StandIn.AssetsRoot, relPath);
			if (!File.Exists(p)) return null;
			return new TextAsset(Path.GetFileNameWithoutExtension(p), File.ReadAllBytes(p));
		}
	}

	public static class Resources
	{
		// src/Assets/Resources/<path>.<any extension>, matched ignoring case.
		public static Object Load(string path)
		{
			string dir = Path.Combine(StandIn.AssetsRoot, "Resources");
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = MatchEntry(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], false);
				if (dir == null) return null;
			}
			if (!Directory.Exists(dir)) return null;
			string file = MatchEntry(Directory.GetFiles(dir), parts[parts.Length - 1], true);
			if (file == null) return null;
			// Every match comes back as a TextAsset, unlike Unity, which loads the asset as its
			// own type, such as a texture or prefab.
			return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
		}
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }

		static string MatchEntry(string[] entries, string name, bool stripExtension)
		{
			string found = null;
			foreach (string e in entries)
			{
				string n = stripExtension ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
				if (stripExtension && e.EndsWith(".meta")) continue;
				if (n == name) return e;
				if (found == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) found = e;
			}
			return found;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	// Input as the host sets it: held keys, held mouse buttons and Wii buttons (mapped to mouse buttons), pointer.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
		internal static Vector2 pointer;   // screen pixel, top-left origin
		static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static HashSet<int> mouseNow = new HashSet<int>(), mouseBefore = new HashSet<int>();
		static Vector2 pointerNow, pointerBefore;

		internal static void Reset()
		{
			keysHeld.Clear(); mouseHeld.Clear();
			keysNow = new HashSet<KeyCode>(); keysBefore = new HashSet<KeyCode>();
			mouseNow = new HashSet<int>(); mouseBefore = new HashSet<int>();
			pointer = pointerNow = pointerBefore = new Vector2(Screen.width / 2f, Screen.height / 2f);
			WiiInput.Reset();
		}

		// Takes the host's state for the new frame; Down/Up compare it with the previous frame.
		internal static void NextFrame()
		{
			keysBefore = keysNow; keysNow = new HashSet<KeyCode>(keysHeld);
			mouseBefore = mouseNow; mouseNow = new HashSet<int>(mouseHeld);
			foreach (KeyValuePair<int, WiiButton> m in WiiInput.mouseMapping)
				if (WiiInput.held.Contains(m.Value)) mouseNow.Add(m.Key);
			pointerBefore = pointerNow; pointerNow = pointer;
			WiiInput.NextFrame();
		}
		internal static bool PointerMoved { get { return pointerNow != pointerBefore; } }
		internal static IEnumerable<int> MouseDownNow() { foreach (int b in mouseNow) if (!mouseBefore.Contains(b)) yield return b; }
		internal static IEnumerable<int> MouseUpNow() { foreach (int b in mouseBefore) if (!mouseNow.Contains(b)) yield return b; }
		internal static Vector2 GuiPointer { get { return pointerNow; } }

		public static Vector3 mousePosition { get { return new Vector3(pointerNow.x, Screen.height - pointerNow.y, 0); } }
		public static bool GetMouseButton(int button) { return mouseNow.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseNow.Contains(button) && !mouseBefore.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return !mouseNow.Contains(button) && mouseBefore.Contains(button); }
		public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysBefore.Contains(key); }
	}
}
