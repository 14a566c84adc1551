// Stand-in for the Unity engine's Input: a device that the host sets through Engine (keys and
// mouse buttons, axes, the mouse position and touches). Written for this project from the
// scripts' calls; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space,
		Mouse0
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { { "Fire1", KeyCode.Mouse0 }, { "Jump", KeyCode.Space } };

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey( KeyCode key ) { return held.Contains( key ); }

		/// <summary>
		/// True only in the first frame after the press.
		/// </summary>
		public static bool GetKeyDown( KeyCode key ) { return down.Contains( key ); }

		public static bool GetButton( string buttonName ) { return GetKey( buttons[buttonName] ); }
		public static bool GetButtonDown( string buttonName ) { return GetKeyDown( buttons[buttonName] ); }

		public static float GetAxis( string axisName )
		{
			float value;
			axes.TryGetValue( axisName, out value );
			return value;
		}

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			held.Clear();
			pressed.Clear();
			down.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}
}
