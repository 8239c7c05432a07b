// Stand-in for the Unity engine: objects, components, scripts and transforms, with only the
// members that the game's scripts call, plus what the host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object, like null, counts as false.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = Owner(original);
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		// Copies the object with its components and children, places it and wakes its scripts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Owner(original).Copy();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			if (original is Component)
				return copy.GetComponent(original.GetType());
			return copy;
		}

		public static void Destroy(Object o)
		{
			Destroy(o, 0);
		}

		public static void Destroy(Object o, float t)
		{
			if (o)
				Engine.destroying.Add((Owner(o), Time.time + t));
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Owner(o).kept = true;
		}

		static GameObject Owner(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public string tag { get { return gameObject.tag; } }

		internal Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		public void Invoke(string method, float delay)
		{
			InvokeRepeating(method, delay, -1);
		}

		public void InvokeRepeating(string method, float delay, float rate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Time.time + delay, rate = rate });
		}

		public void CancelInvoke(string method)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public static void print(object message)
		{
			Engine.Log(message.ToString());
		}

		// Calls the message by name, as the engine does, when the script has it.
		internal void Send(string message, params object[] arguments)
		{
			Type type = GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				methods[(type, message)] = method;
			}
			// Disabled scripts get every message in this stub; Unity sends Start, Update,
			// FixedUpdate and OnGUI only to enabled scripts.
			if (method != null && !gameObject.destroyed)
				method.Invoke(this, arguments);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name) : this(name, false)
		{
		}

		// A prefab stays out of the scene; only its copies take part.
		public GameObject(string name, bool prefab)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!prefab)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.position = transform.position;
			foreach (Component component in components)
			{
				if (!(component is Transform))
					copy.components.Add(component.Clone(copy));
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}

		internal bool Kept()
		{
			return kept || transform.parent != null && transform.parent.gameObject.Kept();
		}
	}

	// A position is the parent's plus this transform's own offset; there is no rotation or scale.
	public class Transform : Component
	{
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Vector3 offset;
		Transform up;

		public Vector3 position
		{
			get { return up == null ? offset : up.position + offset; }
			set { offset = up == null ? value : value - up.position; }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 place = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = place;
			}
		}
	}
}
