// Stands in for the engine's Input: no keys, buttons or touches unless the start presses one through StandIn.PressKey;
// a location only where the start sets one (StandIn.SetLocation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }

	public struct LocationInfo
	{
		internal float lat, lon;
		public float latitude { get { return lat; } }
		public float longitude { get { return lon; } }
	}

	// The location device: it reports the position that the setting StandIn.SetLocation gives, and is off (not enabled
	// by the user) without one.
	public class LocationService
	{
		internal LocationService() { }
		internal static LocationInfo? setting;
		bool running;
		public bool isEnabledByUser { get { return setting.HasValue; } }
		public LocationServiceStatus status { get { return running ? LocationServiceStatus.Running : LocationServiceStatus.Stopped; } }
		public LocationInfo lastData { get { return running ? setting.Value : new LocationInfo(); } }
		public void Start() { running = setting.HasValue; }
		public void Stop() { running = false; }
	}

	public static class Input
	{
		static readonly LocationService locationService = new LocationService();
		public static LocationService location { get { return locationService; } }
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		internal static void Press(KeyCode key) { lock (pending) pending.Add(key); }
		internal static void BeginFrame()
		{
			up = new HashSet<KeyCode>(held);
			held.Clear();
			lock (pending) { down = new HashSet<KeyCode>(pending); pending.Clear(); }
			held.UnionWith(down);
			up.ExceptWith(held);
		}
		internal static void Reset()
		{
			lock (pending) pending.Clear();
			down.Clear(); held.Clear(); up.Clear();
		}

		static KeyCode Parse(string name)
		{
			KeyCode k;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			// An unknown key name becomes KeyCode.None, so GetKeyDown gives false; Unity throws an
			// ArgumentException for a key name it doesn't know.
			return Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		/// <summary>
		/// Fixed to zero here; Unity gives the pointer's position in pixels.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		/// <summary>
		/// Every axis reads 0 here; Unity gives the axis value and throws for an axis that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// A blank touch is returned for any index; Unity throws for an index that is not below
		/// touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch(); }
	}
}
