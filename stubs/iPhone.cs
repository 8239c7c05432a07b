// Stand-in for the Unity engine: touches, keys, the device's orientation and keyboard, coroutine
// waits and the one attribute the scripts carry. The host sets the input of each frame.
using System;

namespace UnityEngine
{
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
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode
	{
		Escape
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown
	}

	public enum iPhoneScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown
	}

	public enum iPhoneKeyboardType
	{
		Default
	}

	public static class iPhoneSettings
	{
		public static iPhoneScreenOrientation screenOrientation;
	}

	// The keyboard last opened stays open until the host types into it.
	public class iPhoneKeyboard
	{
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToLandscapeLeft;
		public static iPhoneKeyboard open;
		public string text;
		public bool done;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			open = new iPhoneKeyboard { text = text };
			return open;
		}

		public void Type(string typed)
		{
			text = typed;
			done = true;
			open = null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
