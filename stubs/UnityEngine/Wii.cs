// Stand-in of Unity's Wii API: one Wii remote with a nunchuk, always connected, driven by the host (StandIn).
// The host's remote acceleration moves the nunchuk too (both held still or swung together) unless it sets the nunchuk's own.
// Leaves out rumble and speaker output, IR roll and distance (level, 1.0), NAND, and the real HOME menu (Show answers CANCEL).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WiiErrorStatus
	{
		WII_ERR_NONE = 0, noError = 0,
		WII_ERR_NOT_FOUND = -1, noControllerFound = -1,
		WII_ERR_BUSY = -2, busy = -2
	}

	public enum WiiDevType
	{
		WII_DEV_CORE = 0, core = 0,
		WII_DEV_NUNCHUK = 1, nunchuk = 1,
		WII_DEV_CLASSIC = 2, classic = 2,
		WII_DEV_NO_DEVICE = 253, noDevice = 253
	}

	// Values are the KPAD button bits.
	public enum WiiButton
	{
		None = 0,
		Left = 0x0001, WII_BUTTON_LEFT = 0x0001,
		Right = 0x0002, WII_BUTTON_RIGHT = 0x0002,
		Down = 0x0004, WII_BUTTON_DOWN = 0x0004,
		Up = 0x0008, WII_BUTTON_UP = 0x0008,
		Plus = 0x0010, WII_BUTTON_PLUS = 0x0010,
		Two = 0x0100, WII_BUTTON_2 = 0x0100,
		One = 0x0200, WII_BUTTON_1 = 0x0200,
		B = 0x0400, WII_BUTTON_B = 0x0400,
		A = 0x0800, WII_BUTTON_A = 0x0800,
		Minus = 0x1000, WII_BUTTON_MINUS = 0x1000,
		Z = 0x2000, WII_BUTTON_Z = 0x2000,
		C = 0x4000, WII_BUTTON_C = 0x4000,
		Home = 0x8000, WII_BUTTON_HOME = 0x8000,
		PowerButton = 0x10000
	}

	public struct WiiNunchuk
	{
		public Vector3 acceleration { get { return WiiInput.nunchukAccel; } }
		public float accelerationValue { get { return WiiInput.nunchukAccel.magnitude; } }
		public float accelerationSpeed { get { return WiiInput.nunchukAccelSpeed; } }
		public Vector2 stick { get { return WiiInput.stick; } }
	}

	// The state of one remote; channel 0 is connected with a nunchuk, the others are not found.
	public struct WiiRemote
	{
		readonly uint channel;
		internal WiiRemote(uint channel) { this.channel = channel; }
		bool Connected { get { return channel == 0; } }
		public WiiErrorStatus error { get { return Connected ? WiiErrorStatus.WII_ERR_NONE : WiiErrorStatus.WII_ERR_NOT_FOUND; } }
		public WiiDevType deviceType { get { return Connected ? WiiDevType.WII_DEV_NUNCHUK : WiiDevType.WII_DEV_NO_DEVICE; } }
		public bool GetButton(WiiButton b) { return Connected && WiiInput.now.Contains(b); }
		public bool GetButtonDown(WiiButton b) { return Connected && WiiInput.now.Contains(b) && !WiiInput.before.Contains(b); }
		public bool GetButtonUp(WiiButton b) { return Connected && !WiiInput.now.Contains(b) && WiiInput.before.Contains(b); }
		public Vector3 acceleration { get { return WiiInput.accel; } }
		public float accelerationMagnitude { get { return WiiInput.accel.magnitude; } }
		public float accelerationSpeed { get { return WiiInput.accelSpeed; } }
		// Pointer in DPD coordinates: -1..1 across the screen, y up.
		public Vector2 position { get { return WiiInput.Dpd(Input.GuiPointer); } }
		public Vector2 positionDiff { get { return WiiInput.pointerDiff; } }
		public float positionSpeed { get { return WiiInput.pointerDiff.magnitude; } }
		public Vector2 horizon { get { return new Vector2(1, 0); } }
		public Vector2 horizonDiff { get { return Vector2.zero; } }
		public float horizonSpeed { get { return 0; } }
		public float distance { get { return 1; } }
		public float distanceDiff { get { return 0; } }
		public float distanceSpeed { get { return 0; } }
		// Gravity as the remote sees it in its y/z plane.
		public Vector2 verticalOrientation { get { return new Vector2(WiiInput.accel.y, WiiInput.accel.z); } }
		public WiiNunchuk nunchuk { get { return new WiiNunchuk(); } }
	}

	public static class WiiInput
	{
		internal static readonly HashSet<WiiButton> held = new HashSet<WiiButton>();
		internal static HashSet<WiiButton> now = new HashSet<WiiButton>(), before = new HashSet<WiiButton>();
		internal static readonly Dictionary<int, WiiButton> mouseMapping = new Dictionary<int, WiiButton>();
		internal static Vector3 accelHeld, accel, accelBefore;
		internal static float accelSpeed;
		internal static Vector3 nunchukAccelHeld, nunchukAccel, nunchukAccelBefore;
		internal static float nunchukAccelSpeed;
		internal static Vector2 stick, pointerDiff;
		static Vector2 lastPointer;
		static bool motorOn;

		internal static void Reset()
		{
			held.Clear(); now = new HashSet<WiiButton>(); before = new HashSet<WiiButton>();
			mouseMapping.Clear(); mouseMapping[0] = WiiButton.A;
			accelHeld = accel = accelBefore = Vector3.zero; accelSpeed = 0;
			nunchukAccelHeld = nunchukAccel = nunchukAccelBefore = Vector3.zero; nunchukAccelSpeed = 0;
			stick = pointerDiff = Vector2.zero; lastPointer = Input.pointer; motorOn = false;
		}

		internal static void NextFrame()
		{
			before = now; now = new HashSet<WiiButton>(held);
			accelBefore = accel; accel = accelHeld; accelSpeed = (accel - accelBefore).magnitude;
			nunchukAccelBefore = nunchukAccel; nunchukAccel = nunchukAccelHeld; nunchukAccelSpeed = (nunchukAccel - nunchukAccelBefore).magnitude;
			Vector2 p = Input.GuiPointer;
			pointerDiff = Dpd(p) - Dpd(lastPointer);
			lastPointer = p;
		}
		internal static Vector2 Dpd(Vector2 screenTopLeft)
		{
			return new Vector2(screenTopLeft.x / Screen.width * 2 - 1, 1 - screenTopLeft.y / Screen.height * 2);
		}

		public static WiiRemote GetControllerState(uint channel) { return new WiiRemote(channel); }
		public static WiiRemote GetControllerState(int channel) { return new WiiRemote((uint)channel); }
		// The given Wii button also works as that mouse button.
		public static void SetMouseButtonMapping(int mouseButton, WiiButton button)
		{
			foreach (int k in new List<int>(mouseMapping.Keys)) if (mouseMapping[k] == button) mouseMapping.Remove(k);
			mouseMapping[mouseButton] = button;
		}
		// Pointer, horizon, distance and acceleration filters, button repeat and object interval: the stand-in's
		// input is exact, so these tuning values are accepted and have no effect.
		public static void SetPosParam(int channel, float playRadius, float sensitivity) { }
		public static void SetHoriParam(int channel, float playRadius, float sensitivity) { }
		public static void SetDistParam(int channel, float playRadius, float sensitivity) { }
		public static void SetAccParam(int channel, float playRadius, float sensitivity) { }
		public static void SetBtnRepeat(int channel, float delay, float pulse) { }
		public static void SetObjInterval(float interval) { }
		public static bool IsMotorEnabled() { return true; }
		public static bool IsRumbleMotorPlaybackPlaying(int channel) { return motorOn; }
		// No rumble motor here: a pattern plays for no time at all.
		public static void PlayRumbleMotor(int channel, byte[] pattern, int length) { motorOn = false; }
		public static void ControlMotor(int channel, bool on) { motorOn = false; }
		public static void StopRemoteAudio(int channel) { }
		/// <summary>
		/// Has no effect in this stub, and channel 0 stays connected. On the console the remote is
		/// dropped.
		/// </summary>
		public static void Disconnect(uint channel) { }
	}

	public static class WiiOS
	{
		/// <summary>
		/// Always false here, unlike the console, where these report the reset and power buttons.
		/// </summary>
		public static bool resetButtonState { get { return false; } }
		public static bool powerButtonState { get { return false; } }
		public static void Restart(uint code) { StandIn.quitRequested = true; Console.Error.WriteLine("WiiOS.Restart(" + code + ")"); }
		public static void ShutdownSystem() { StandIn.quitRequested = true; Console.Error.WriteLine("WiiOS.ShutdownSystem()"); }
		public static void ReturnToMenu() { StandIn.quitRequested = true; Console.Error.WriteLine("WiiOS.ReturnToMenu()"); }
	}

	public static class WiiHomeMenu
	{
		public enum Select { CANCEL, EXIT_TO_MENU, RESTART_WII_SHOP }
		// The stand-in's HOME menu closes at once, as if the player chose to go back to the game.
		public static Select Show() { return Select.CANCEL; }
	}

	public static class WiiConsoleSettings
	{
		public enum Language { Japanese, English, German, French, Spanish, Italian, Dutch }
		public enum AspectRatio { RatioStandard4to3, RatioWidescreen16to9 }
		/// <summary>
		/// Fixed to English and 4:3 in this stub. On the console both follow the system settings.
		/// </summary>
		public static Language language { get { return Language.English; } }
		public static AspectRatio aspectRatio { get { return AspectRatio.RatioStandard4to3; } }
	}

	public static class WiiPerf
	{
		// Memory use of the .NET heap, reported against the Wii's MEM1 (24 MB) and MEM2 (64 MB).
		public static long Memory1Allocated() { return Math.Min(GC.GetTotalMemory(false), Memory1Total()); }
		public static long Memory1Total() { return 24 * 1024 * 1024; }
		/// <summary>
		/// Always 0 here, so all heap use is reported as MEM1. On the console MEM2 holds
		/// allocations too.
		/// </summary>
		public static long Memory2Allocated() { return 0; }
		public static long Memory2Total() { return 64 * 1024 * 1024; }
	}

	// Wii streamed audio: keeps play state and volume; a stream plays until stopped (looped) or for 1 s.
	public class WiiAudioStream
	{
		readonly float started;
		bool stopped;
		public string path;
		public bool looped;
		public bool paused;
		public float volume;
		public WiiAudioStream(string path, int priority, float volume)
		{
			this.path = path; this.volume = volume;
			started = Time.realtimeSinceStartup;
		}
		public bool playing { get { return !stopped && (looped || Time.realtimeSinceStartup - started < 1f); } }
		public void Stop() { stopped = true; }
	}

	public static class AssetUtility
	{
		// Frees assets no longer referenced; the stand-in's blank assets are left to the garbage collector.
		public static void CleanupUnreferencedAssets() { GC.Collect(); }
	}
}
