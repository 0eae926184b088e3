// The host side of the Unity stand-in: what the Unity player and the Wii would do, driven by the console player and the tests.
// Leaves out real time: every frame is 1/30 s.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class StandIn
	{
		static string assetsRoot;
		internal static bool quitRequested;

		// src/Assets; by default found by walking up from the current directory and from the program's directory.
		public static string AssetsRoot
		{
			get { if (assetsRoot == null) assetsRoot = FindAssets(); return assetsRoot; }
			set { assetsRoot = value; }
		}
		static string FindAssets()
		{
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Assets");
					if (Directory.Exists(p)) return p;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
		}

		// Resets the whole world (objects, time, input, Random seed, records) and loads the scene; runs no frame.
		public static void Start(string firstScene = "01_start")
		{
			World.Reset();
			ResetGameStatics();
			Time.Reset();
			Input.Reset();
			Random.Reset(12345);
			GUI.Reset();
			GUI.depth = 0;
			Application.levelName = "";
			Application.unloadedBundles.Clear();
			AudioListener.volume = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			quitRequested = false;
			World.LoadLevelNow(firstScene, false);
		}

		// A new start is a new process for the game: the static fields of the game's scripts (the assemblies that hold
		// MonoBehaviours) get their initial values again.
		static void ResetGameStatics()
		{
			foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm == typeof(StandIn).Assembly || asm.IsDynamic) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
				if (!Array.Exists(types, t => t.IsSubclassOf(typeof(MonoBehaviour)))) continue;
				foreach (Type t in types)
				{
					if (t.ContainsGenericParameters) continue;
					foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					if (t.TypeInitializer == null) continue;
					// TypeInitializer.Invoke does not run a static constructor a second time: call it from a dynamic method.
					System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
					System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
					il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
					il.Emit(System.Reflection.Emit.OpCodes.Ret);
					((Action)rerun.CreateDelegate(typeof(Action)))();
				}
			}
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) World.Frame(); }

		// Pointer at screen pixel x, y (origin top left).
		public static void Move(float x, float y) { Input.pointer = new Vector2(x, y); }

		// A KeyCode name or a Wii button name; a name that is both (A, B, C, Z, Plus, Minus, Home, Up, ...) presses both.
		public static void Press(string key) { Set(key, true); }
		public static void Release(string key) { Set(key, false); }

		static readonly Dictionary<string, KeyCode> arrows = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
		{ { "Up", KeyCode.UpArrow }, { "Down", KeyCode.DownArrow }, { "Left", KeyCode.LeftArrow }, { "Right", KeyCode.RightArrow } };
		static readonly string[] wiiNames = { "A", "B", "Home", "Plus", "Minus", "One", "Two", "Up", "Down", "Left", "Right", "C", "Z" };

		static void Set(string key, bool down)
		{
			bool known = false;
			foreach (string w in wiiNames)
				if (string.Equals(w, key, StringComparison.OrdinalIgnoreCase))
				{
					WiiButton b = (WiiButton)Enum.Parse(typeof(WiiButton), w);
					if (down) WiiInput.held.Add(b); else WiiInput.held.Remove(b);
					known = true;
				}
			KeyCode k;
			if (arrows.TryGetValue(key, out k) || Enum.TryParse(key, true, out k) && !int.TryParse(key, out _))
			{
				if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6)
				{
					if (down) Input.mouseHeld.Add(k - KeyCode.Mouse0); else Input.mouseHeld.Remove(k - KeyCode.Mouse0);
				}
				if (down) Input.keysHeld.Add(k); else Input.keysHeld.Remove(k);
				known = true;
			}
			if (!known) throw new ArgumentException("unknown key or button: " + key);
		}

		// Moves there, presses the main button (mouse 0 and Wii A) for one frame, releases it and runs one more frame.
		public static void Click(float x, float y)
		{
			Move(x, y);
			Input.mouseHeld.Add(0); WiiInput.held.Add(WiiButton.A);
			Frames(1);
			Input.mouseHeld.Remove(0); WiiInput.held.Remove(WiiButton.A);
			Frames(1);
		}

		public static void Stick(float x, float y) { WiiInput.stick = new Vector2(x, y); }
		// Remote acceleration; the nunchuk moves along with it.
		public static void Accel(float x, float y, float z) { WiiInput.accelHeld = WiiInput.nunchukAccelHeld = new Vector3(x, y, z); }
		// The nunchuk's own acceleration (after Accel, e.g. to swing only one of the two).
		public static void NunchukAccel(float x, float y, float z) { WiiInput.nunchukAccelHeld = new Vector3(x, y, z); }

		// What the last Repaint pass drew.
		public static List<DrawRecord> Drawn { get { return GUI.lastDrawn; } }
		// Exceptions printed from callbacks since Start.
		public static List<string> Errors { get { return World.errors; } }
		// True after WiiOS.Restart/ReturnToMenu/ShutdownSystem or Application.Quit.
		public static bool QuitRequested { get { return quitRequested; } }

		// SendMessage to the named active GameObject (a name or path, as GameObject.Find); false if not found.
		public static bool Send(string objectName, string message)
		{
			GameObject g = GameObject.Find(objectName);
			if (g == null) return false;
			g.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		public static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject g in World.Objects()) if (g.isActive) yield return g;
		}
	}
}
