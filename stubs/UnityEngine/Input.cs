// Stand-in for UnityEngine's Input, KeyCode, Touch and Screen (Unity 4.6 API): the host feeds keys, mouse, touches and tilt each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		A = 97,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		Q = 113,
		S = 115,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334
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
		public Touch(Vector2 position, TouchPhase phase) : this()
		{
			this.position = position;
			this.phase = phase;
		}

		public Vector2 position { get; }
		public TouchPhase phase { get; set; }
	}

	// Host side: SetKey / SetMouse / SetTouches / SetAcceleration, then PlayerLoop.Frame().
	// A press shows in GetKeyDown (and GetKey) for the frame it was given even if released in the same frame; EndFrame ends that frame.
	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static Vector3 s_MousePosition;
		static List<Touch> s_Touches = new List<Touch>();
		static Vector3 s_Acceleration;

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && s_Held.Add(key))
				s_Down.Add(key);
			else if (!down && s_Held.Remove(key))
				s_Up.Add(key);
		}

		public static void SetMouse(Vector3 position, bool leftDown)
		{
			s_MousePosition = position;
			SetKey(KeyCode.Mouse0, leftDown);
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			s_Acceleration = acceleration;
		}

		public static void SetTouches(params Touch[] touches)
		{
			s_Touches = new List<Touch>(touches);
		}

		// Everything released and still, as at start-up.
		public static void Clear()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_Touches.Clear();
			s_MousePosition = s_Acceleration = Vector3.zero;
		}

		// Called by the player loop at the end of each frame: presses become held keys, ended touches go, the others stand still.
		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			List<Touch> left = new List<Touch>();
			foreach (Touch t in s_Touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					continue;
				Touch still = t;
				still.phase = TouchPhase.Stationary;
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

		public static bool GetButtonDown(string buttonName)
		{
			return GetKeyDown(ButtonKey(buttonName));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return GetKeyUp(ButtonKey(buttonName));
		}

		// Unsmoothed: both are the raw value from the keys.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal")
				return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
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

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Count)
				throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		static KeyCode ButtonKey(string buttonName)
		{
			if (buttonName == "Fire1")
				return KeyCode.Mouse0;
			throw new ArgumentException("Input Button " + buttonName + " is not setup.");
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// A landscape phone: 1280x720 at 320 dpi.
	public static class Screen
	{
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
		public static float dpi { get; } = 320f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
