// Stand-in for the Unity engine: textures, GUI textures and texts, materials, the immediate GUI
// and audio sources. Nothing is drawn or heard; the GUI records what each frame drew.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = { new Material() };
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public bool isPlaying;

		// As in the engine, the volume stays between 0 and 1.
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// Its screen rectangle is its position times the screen size plus its pixel inset.
	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Texture texture;
		public Rect pixelInset;

		public Rect screenRect
		{
			get
			{
				return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 point)
		{
			return screenRect.Contains(point);
		}
	}

	// GUI rectangles have their origin at the top left. A touch that begins in this frame is a click;
	// the first button under it takes it, and a window drawn in the last frame keeps it from the
	// controls outside that window.
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color = Color.white;
		public static List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();
		internal static List<Rect> windows = new List<Rect>();
		static List<Rect> shown = new List<Rect>();
		static Vector3? click;
		static Vector2 offset;

		internal static void Begin()
		{
			drawn.Clear();
			shown = windows;
			windows = new List<Rect>();
			click = null;
			foreach (Touch touch in Engine.touches.Where(t => t.phase == TouchPhase.Began).Take(1))
				click = new Vector3(touch.position.x, Screen.height - touch.position.y, 0);
		}

		public static bool Button(Rect position, string text)
		{
			return Control("Button", text, position);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Control("Button", image.name, position);
		}

		public static void Box(Rect position, string text)
		{
			Control("Box", text, position);
		}

		public static void Label(Rect position, string text)
		{
			Control("Label", text, position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Control("Texture", image.name, position);
		}

		public static void Window(int id, Rect position, WindowFunction function, string text)
		{
			Control("Window", text, position);
			windows.Add(position);
			offset = new Vector2(position.x, position.y);
			function(id);
			offset = Vector2.zero;
		}

		static bool Control(string kind, string text, Rect position)
		{
			bool inWindow = offset.x != 0 || offset.y != 0;
			position.x += offset.x;
			position.y += offset.y;
			drawn.Add((kind, text, position));
			if (kind != "Button" || click == null || !position.Contains(click.Value))
				return false;
			if (!inWindow && shown.Any(w => w.Contains(click.Value)))
				return false;
			click = null;
			return true;
		}
	}
}
