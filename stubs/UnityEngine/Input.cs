// Stand-in for UnityEngine's Input, KeyCode, Touch and Screen (Unity 4.6 API): the host feeds keys, mouse, touches and tilt each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		RightCommand = 309,
		LeftCommand = 310,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
			tapCount = 1;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Host side: SetKey / SetMouse / SetMouseButton / SetMousePosition / SetTouches / SetAcceleration, then PlayerLoop.Frame().
	// A press shows in GetKeyDown (and GetKey) for the frame it was given even if released in the same frame; EndFrame ends that frame.
	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static Vector3 s_MousePosition;
		static Vector3 s_LastMousePosition;
		static List<Touch> s_Touches = new List<Touch>();
		static Vector3 s_Acceleration;
		static Dictionary<string, KeyCode> s_Names;

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && s_Held.Add(key))
				s_Down.Add(key);
			else if (!down && s_Held.Remove(key))
				s_Up.Add(key);
		}

		public static void SetMouseButton(int button, bool down)
		{
			SetKey(KeyCode.Mouse0 + button, down);
		}

		public static void SetMousePosition(Vector3 position)
		{
			s_MousePosition = position;
		}

		public static void SetMouse(Vector3 position, bool leftDown)
		{
			s_MousePosition = position;
			SetKey(KeyCode.Mouse0, leftDown);
		}

		public static void SetTouches(params Touch[] touches)
		{
			s_Touches = new List<Touch>(touches);
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			s_Acceleration = acceleration;
		}

		// Everything released and still, as at start-up.
		public static void Clear()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_Touches.Clear();
			s_MousePosition = s_LastMousePosition = s_Acceleration = Vector3.zero;
		}

		// Called by the player loop at the end of each frame: presses become held keys, ended touches go, the others stand still.
		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			s_LastMousePosition = s_MousePosition;
			List<Touch> left = new List<Touch>();
			foreach (Touch t in s_Touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					continue;
				Touch still = t;
				still.phase = TouchPhase.Stationary;
				still.deltaPosition = Vector2.zero;
				left.Add(still);
			}
			s_Touches = left;
		}

		public static bool GetKey(KeyCode key)
		{
			return s_Held.Contains(key) || s_Down.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_Up.Contains(key);
		}

		public static bool GetKey(string name)
		{
			return GetKey(KeyNamed(name));
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyNamed(name));
		}

		public static bool GetKeyUp(string name)
		{
			return GetKeyUp(KeyNamed(name));
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static bool GetButton(string buttonName)
		{
			return GetKey(ButtonKey(buttonName));
		}

		public static bool GetButtonDown(string buttonName)
		{
			return GetKeyDown(ButtonKey(buttonName));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return GetKeyUp(ButtonKey(buttonName));
		}

		// Unsmoothed: both are the raw value from the keys (or the mouse movement this frame for "Mouse X"/"Mouse Y").
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal":
					return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
				case "Vertical":
					return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
				case "Mouse X":
					return (s_MousePosition.x - s_LastMousePosition.x) * 0.1f;
				case "Mouse Y":
					return (s_MousePosition.y - s_LastMousePosition.y) * 0.1f;
				case "Mouse ScrollWheel":
					return 0f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		static float Pair(KeyCode a, KeyCode b)
		{
			return GetKey(a) || GetKey(b) ? 1f : 0f;
		}

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static Vector3 acceleration
		{
			get { return s_Acceleration; }
		}

		public static int touchCount
		{
			get { return s_Touches.Count; }
		}

		public static Touch[] touches
		{
			get { return s_Touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Count)
				throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		static KeyCode ButtonKey(string buttonName)
		{
			switch (buttonName)
			{
				case "Fire1":
					return KeyCode.Mouse0;
				case "Fire2":
					return KeyCode.Mouse1;
				case "Fire3":
					return KeyCode.Mouse2;
				case "Jump":
					return KeyCode.Space;
				case "Submit":
					return KeyCode.Return;
				case "Cancel":
					return KeyCode.Escape;
			}
			throw new ArgumentException("Input Button " + buttonName + " is not setup.");
		}

		// Unity's key names: "a", "1", "up", "space", "left ctrl", "mouse 0", "joystick button 1", "[1]", "f1"...
		static KeyCode KeyNamed(string name)
		{
			if (s_Names == null)
			{
				Dictionary<string, KeyCode> n = new Dictionary<string, KeyCode>();
				for (int i = 0; i < 26; i++)
					n[((char)('a' + i)).ToString()] = KeyCode.A + i;
				for (int i = 0; i < 10; i++)
				{
					n[i.ToString()] = KeyCode.Alpha0 + i;
					n["[" + i + "]"] = KeyCode.Keypad0 + i;
				}
				for (int i = 0; i < 12; i++)
					n["f" + (i + 1)] = KeyCode.F1 + i;
				for (int i = 0; i < 7; i++)
					n["mouse " + i] = KeyCode.Mouse0 + i;
				for (int i = 0; i < 20; i++)
					n["joystick button " + i] = KeyCode.JoystickButton0 + i;
				string[] words = { "up", "down", "left", "right", "space", "escape", "return", "enter", "backspace", "tab", "delete", "insert", "home", "end", "page up", "page down", "left shift", "right shift", "left ctrl", "right ctrl", "left alt", "right alt", "left cmd", "right cmd" };
				KeyCode[] keys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space, KeyCode.Escape, KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Backspace, KeyCode.Tab, KeyCode.Delete, KeyCode.Insert, KeyCode.Home, KeyCode.End, KeyCode.PageUp, KeyCode.PageDown, KeyCode.LeftShift, KeyCode.RightShift, KeyCode.LeftControl, KeyCode.RightControl, KeyCode.LeftAlt, KeyCode.RightAlt, KeyCode.LeftCommand, KeyCode.RightCommand };
				for (int i = 0; i < words.Length; i++)
					n[words[i]] = keys[i];
				s_Names = n;
			}
			KeyCode k;
			if (name == null || !s_Names.TryGetValue(name, out k))
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return k;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// A landscape phone by default (1280x720 at 320 dpi); the host may set other values.
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
