// Stand-in for the Unity engine (UnityEngine.dll): Input, whose state the host sets. A Down or Up
// query is true for the one step in which the state changed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, Pause, Menu,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> heldBefore = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();
		static string[] joysticks = new string[0];

		public static Vector3 mousePosition { get; set; }

		internal static void Reset()
		{
			held.Clear();
			heldBefore.Clear();
			axes.Clear();
			touchList = new List<Touch>();
			joysticks = new string[0];
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(held);
		}

		static void Set(string id, bool down) { if (down) held.Add(id); else held.Remove(id); }
		static bool Down(string id) { return held.Contains(id) && !heldBefore.Contains(id); }
		static bool Up(string id) { return !held.Contains(id) && heldBefore.Contains(id); }

		// The host's side.
		public static void SetKey(KeyCode key, bool down) { Set("key:" + key, down); }
		public static void SetButton(string buttonName, bool down) { Set("button:" + buttonName, down); }
		public static void SetMouseButton(int button, bool down) { Set("mouse:" + button, down); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetTouches(params Touch[] touches) { touchList = new List<Touch>(touches); }
		public static void SetJoystickNames(params string[] names) { joysticks = names; }

		public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return Down("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return Up("key:" + key); }
		/// <summary>
		/// A button name that was never set reads as false here; Unity throws an ArgumentException
		/// for a button that is not set up in the input manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.Contains("button:" + buttonName); }
		public static bool GetButtonDown(string buttonName) { return Down("button:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return Up("button:" + buttonName); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse:" + button); }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// GetAxis returns the set value at once, the same as GetAxisRaw, while Unity smooths
		/// GetAxis for keys and buttons by their sensitivity and gravity.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { foreach (string id in held) if (!heldBefore.Contains(id)) return true; return false; } }
	}
}
