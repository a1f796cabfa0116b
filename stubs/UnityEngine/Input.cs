// Part of the plain UnityEngine stand-in (not the engine): input state that the host sets
// (mouse, touches, named axes and buttons, acceleration) and the game reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; }
	}

	public static class Input
	{
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static readonly bool[] s_mouseButtons = new bool[3];
		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }
		public static bool compensateSensors { get; set; } = true;
		public static int touchCount { get { return s_touches.Length; } }

		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static bool GetMouseButton(int button) { return button >= 0 && button < s_mouseButtons.Length && s_mouseButtons[button]; }

		// Any name; unset names read 0 / false.
		public static float GetAxis(string axisName)
		{
			return s_axes.TryGetValue(axisName, out float v) ? v : 0f;
		}

		public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }

		// Host extras (not Unity API).
		public static void SetAxis(string name, float value) { s_axes[name] = value; }

		public static void SetMouse(Vector3 position, bool leftDown)
		{
			mousePosition = position;
			s_mouseButtons[0] = leftDown;
		}

		// Host extra: everything released.
		public static void Reset()
		{
			s_axes.Clear();
			for (int i = 0; i < s_mouseButtons.Length; i++)
			{
				s_mouseButtons[i] = false;
			}
			s_touches = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			compensateSensors = true;
		}
	}
}
