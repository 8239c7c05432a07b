// The start: plays the scenes that Scenes builds, one typed command a line, as a phone's touch
// screen would. Screen points count in pixels from the bottom left, in and out.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static TextWriter output = Console.Out;

	public static void Main(string[] args)
	{
		// Opened before Start because Engine.Reset leaves PlayerPrefs alone, so values read from
		// the file survive every reset.
		PlayerPrefs.Open("prefs.json");
		Start(args.Length > 0 ? args[0] : "MainMenu_Scene", Console.Out);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start(string scene, TextWriter writer)
	{
		// This makes float.TryParse and Look's numbers use a point, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		output = writer;
		// Reset empties the scene list, so Register must follow it.
		Engine.Reset();
		Engine.Log = writer.WriteLine;
		Scenes.Register();
		Run("load " + scene);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Everything after the command word, inner spaces kept: "type Big Name" types "Big Name".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		// Unparsable arguments give 0, and four zeros are appended, so n[0] to n[3] always exist:
		// "tap 160" taps (160, 0).
		float[] n = words.Skip(1).Select(w => float.TryParse(w, out float f) ? f : 0).Concat(new float[4]).ToArray();
		switch (words[0])
		{
			case "tap":
				Tap(n[0], n[1]);
				break;
			case "swipe":
				// Five Moved frames at evenly spaced points: "swipe 160 100 160 400" moves through
				// y 160, 220, 280, 340 and 400.
				Frames(1, Finger(TouchPhase.Began, n[0], n[1]));
				for (int i = 1; i <= 5; i++)
					Frames(1, Finger(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5));
				Frames(1, Finger(TouchPhase.Ended, n[2], n[3]));
				break;
			case "hold":
				Frames(1, Finger(TouchPhase.Began, n[0], n[1]));
				// N is truncated; 0 or less leaves only Began and Ended, which makes a tap.
				Frames((int)n[2], Finger(TouchPhase.Stationary, n[0], n[1]));
				Frames(1, Finger(TouchPhase.Ended, n[0], n[1]));
				break;
			case "press":
				Press(rest);
				break;
			case "key":
				// The argument is ignored, so the key is always Escape. Frames clears it after one
				// frame, so it is seen in that frame only.
				Engine.keys.Add(KeyCode.Escape);
				Frames(1);
				break;
			case "type":
				// With no keyboard open the text is dropped, but the frames still run.
				iPhoneKeyboard.open?.Type(rest);
				Frames(10);
				break;
			case "orient":
				Engine.orientation = rest == "upsidedown" ? DeviceOrientation.PortraitUpsideDown : DeviceOrientation.Portrait;
				Frames(1);
				break;
			case "load":
				// A whole number loads by index in Register's order, anything else by name.
				if (int.TryParse(rest, out int index))
					Application.LoadLevel(index);
				else
					Application.LoadLevel(rest);
				// The first frame ends by building the scene and sending Awake; the second runs
				// the new scripts' Start and first Update.
				Frames(2);
				break;
			case "wait":
				// At 0.02 s a frame, "wait 1.5" runs 75 frames; a negative time runs none.
				Frames((int)Math.Round(n[0] / Time.deltaTime));
				break;
			case "look":
				Look();
				break;
			case "prefs":
				foreach (var pair in PlayerPrefs.values)
					output.WriteLine("'" + pair.Key + "' = " + pair.Value);
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				output.WriteLine("commands: tap X Y, swipe X1 Y1 X2 Y2, hold X Y N, press NAME, key escape, type TEXT, orient portrait|upsidedown, load NAME|INDEX, wait SECONDS, look, prefs, quit");
				break;
		}
	}

	// Runs frames with these fingers on the screen.
	static void Frames(int count, params Touch[] fingers)
	{
		// Stops early once a frame sets Engine.quit; fingers last only these frames.
		for (int i = 0; i < count && !Engine.quit; i++)
		{
			Engine.touches.AddRange(fingers);
			Engine.Frame();
			Engine.touches.Clear();
			Engine.keys.Clear();
		}
	}

	static Touch Finger(TouchPhase phase, float x, float y)
	{
		return new Touch { phase = phase, position = new Vector2(x, y) };
	}

	static void Tap(float x, float y)
	{
		Frames(1, Finger(TouchPhase.Began, x, y));
		Frames(1, Finger(TouchPhase.Ended, x, y));
	}

	// Taps the centre of the GUI button with that label, or of the GUITexture or object of that name.
	static void Press(string name)
	{
		// GUI.drawn holds the last OnGUI's controls with y counted from the top, so y is flipped:
		// a button at (80, 100, 160 x 50) on 480 pixels is tapped at (160, 355).
		foreach (var control in GUI.drawn.Where(c => c.kind == "Button" && c.text == name))
		{
			Tap(control.rect.x + control.rect.width / 2, Screen.height - control.rect.y - control.rect.height / 2);
			return;
		}
		// Only the first object with the name is used, and a GUITexture on it wins over the camera
		// projection.
		GameObject found = Engine.objects.FirstOrDefault(o => o.name == name);
		if (found != null && found.GetComponent<GUITexture>() != null)
		{
			Rect rect = found.GetComponent<GUITexture>().screenRect;
			Tap(rect.x + rect.width / 2, rect.y + rect.height / 2);
		}
		else if (found != null && Camera.main != null)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(found.transform.position);
			Tap(point.x, point.y);
		}
		else
			output.WriteLine("nothing to press named " + name);
	}

	// The scene and time, then what the screen shows, and where the other objects are.
	static void Look()
	{
		output.WriteLine($"scene {Engine.scene} at {Time.timeSinceLevelLoad:0.##} s, screen {Screen.width} x {Screen.height}, orientation {iPhoneSettings.screenOrientation}");
		foreach (GameObject o in Engine.objects)
		{
			string seen = Describe(o);
			// An empty string hides a disabled GUITexture; null prints only the position.
			if (seen != "")
				output.WriteLine(o.name + ": " + (seen ?? "at " + o.transform.position));
		}
		foreach (var control in GUI.drawn)
		{
			Rect rect = control.rect;
			rect.y = Screen.height - rect.y - rect.height;
			output.WriteLine($"GUI {control.kind} \"{control.text}\" {rect}");
		}
		if (iPhoneKeyboard.open != null)
			output.WriteLine("keyboard open");
	}

	/// <summary>
	/// The first matching component decides what is reported.
	/// </summary>
	static string Describe(GameObject o)
	{
		GUITexture picture = o.GetComponent<GUITexture>();
		if (picture != null)
			return picture.enabled ? $"texture {picture.texture?.name} {picture.screenRect} alpha {picture.color.a:0.###}" : "";
		if (o.GetComponent<GUIText>() != null)
			return "text \"" + o.GetComponent<GUIText>().text + "\"";
		if (o.GetComponent<TextMesh>() != null)
			return "text \"" + o.GetComponent<TextMesh>().text + "\" at " + o.transform.position;
		if (o.GetComponent<MeshRenderer>() != null)
			return "texture " + o.GetComponent<MeshRenderer>().materials[0].mainTexture?.name;
		AudioSource sound = o.GetComponent<AudioSource>();
		if (sound != null && o.GetComponent<MonoBehaviour>() != null)
			return $"music volume {sound.volume:0.##}, " + (sound.isPlaying ? "playing" : "stopped");
		Rigidbody body = o.GetComponent<Rigidbody>();
		if (body != null && Camera.main != null)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(o.transform.position);
			return $"body at {o.transform.position}, screen ({point.x:0}, {point.y:0})";
		}
		return null;
	}
}
