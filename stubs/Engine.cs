// Stand-in for the Unity engine: the player loop that the host drives frame by frame, scenes,
// time, screen, input and PlayerPrefs. No renderer, no sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		public static Action<string> Log = Console.WriteLine;
		public static List<Touch> touches = new List<Touch>();
		public static List<KeyCode> keys = new List<KeyCode>();
		public static DeviceOrientation orientation;
		public static string scene;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		internal static List<(GameObject target, float due)> destroying = new List<(GameObject, float)>();
		static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int next = -1;
		static int frame;
		static float fixedTime;
		const float Slack = 0.0001f;

		// Back to a fresh start: no scenes, no objects, the clock at zero, the screen at 320 x 480.
		public static void Reset()
		{
			foreach (var list in new IList[] { objects, invokes, coroutines, destroying, scenes, touches, keys })
				list.Clear();
			next = -1;
			frame = 0;
			fixedTime = 0;
			Time.deltaTime = Time.fixedDeltaTime;
			quit = false;
			scene = null;
			orientation = DeviceOrientation.Unknown;
			Time.time = Time.timeSinceLevelLoad = 0;
			Screen.SetResolution(320, 480, true);
			iPhoneKeyboard.open = null;
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Unknown;
			Physics.contacts.Clear();
			GUI.drawn.Clear();
			GUI.windows.Clear();
		}

		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		internal static void Load(int index)
		{
			next = index;
		}

		internal static void Load(string name)
		{
			// An unknown name gives -1 in this stub, so nothing loads and nothing is logged; Unity
			// logs an error instead.
			next = scenes.FindIndex(s => s.name == name);
		}

		// One frame of Time.deltaTime (0.02 s unless the host sets it): Start; FixedUpdate and physics
		// once for each fixed step of 0.02 s that the clock has reached, so none or several in a
		// frame, as in the engine; Update, invokes and coroutines, OnGUI, then the objects whose
		// Destroy time has come and the scene asked for.
		public static void Frame()
		{
			foreach (MonoBehaviour script in All<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			float frameTime = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			for (; fixedTime <= Time.time + Slack; fixedTime += Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = frameTime;
			Send("Update");
			foreach (Invocation call in invokes.Where(i => i.due <= Time.time + Slack).ToList())
			{
				if (call.rate < 0)
					invokes.Remove(call);
				call.due += call.rate;
				call.owner.Send(call.method);
			}
			foreach (var waiting in coroutines.Where(c => c.frame < frame && c.wake <= Time.time + Slack).ToList())
			{
				coroutines.Remove(waiting);
				if (!waiting.owner.gameObject.destroyed)
					Resume(waiting.owner, waiting.routine);
			}
			GUI.Begin();
			Send("OnGUI");
			foreach (var end in destroying.Where(d => d.due <= Time.time + Slack).ToList())
			{
				destroying.Remove(end);
				Remove(objects.Where(o => o == end.target || Under(o.transform, end.target.transform)).ToList());
			}
			frame++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			if (next >= 0)
			{
				Remove(objects.Where(o => !o.Kept()).ToList());
				int count = objects.Count;
				scene = scenes[next].name;
				scenes[next].build();
				next = -1;
				foreach (GameObject made in objects.Skip(count).ToList())
					Awake(made);
				Time.timeSinceLevelLoad = 0;
				Log("scene " + scene);
			}
		}

		internal static void Awake(GameObject made)
		{
			foreach (GameObject o in objects.Where(o => o == made || Under(o.transform, made.transform)).ToList())
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>())
					script.Send("Awake");
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds), frame));
			}
		}

		internal static IEnumerable<T> All<T>() where T : Component
		{
			return objects.SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour script in All<MonoBehaviour>())
				script.Send(message);
		}

		static bool Under(Transform t, Transform ancestor)
		{
			return t.parent != null && (t.parent == ancestor || Under(t.parent, ancestor));
		}

		static void Remove(List<GameObject> gone)
		{
			foreach (GameObject o in gone.Where(o => !o.destroyed))
			{
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>())
					script.Send("OnDisable");
				o.destroyed = true;
				objects.Remove(o);
			}
			invokes.RemoveAll(i => i.owner.gameObject.destroyed);
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Nothing reads timeScale in this stub, so setting it changes no clock; in Unity it scales
		/// Time.time and Time.deltaTime.
		/// </summary>
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public static class Screen
	{
		public static int width = 320;
		public static int height = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}

		public static void LoadLevel(string name)
		{
			Engine.Load(name);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Count; } }
		public static DeviceOrientation deviceOrientation { get { return Engine.orientation; } }

		public static Touch GetTouch(int index)
		{
			return Engine.touches[index];
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	// Ints and strings by key, in memory, or in a file when the host opens one.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static void Open(string path)
		{
			file = path;
			if (File.Exists(path))
			{
				foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
					values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
			}
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		/// <summary>
		/// Every Set and DeleteKey calls this, so the file is rewritten at once in this stub; Unity
		/// keeps changes in memory until PlayerPrefs.Save or quit.
		/// </summary>
		static void Save()
		{
			if (file != null)
				File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}
}
