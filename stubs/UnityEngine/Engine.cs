// Stand-in for the Unity 4 engine, not Unity itself: only the members the game's scripts call, run
// the way Unity runs them (messages by name, frames, scaled-time timers, scene loads), and the small
// Player API through which a host registers scenes, runs frames, gives input and reads the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum PlayMode { StopAll }
	public enum ScaleMode { StretchToFill }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2} x {3})", x, y, width, height); }
	}

	public class Object
	{
		public string name;
		internal bool alive = true;

		public static implicit operator bool(Object o) { return (object)o != null && o.alive; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Player.Later(t, null, () => Player.Remove((GameObject)obj)); }

		/// <summary>Copies a GameObject with copies of its components; the copy runs from the next frame.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.components.Clear();
			foreach (var c in source.components)
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Player.Log("create " + copy.name + " at " + position);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the named method, public or not, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Player.Send(this, methodName);
		}

		public static GameObject Find(string name) { return Player.objects.FirstOrDefault(o => o.active && o.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public void Translate(float x, float y, float z) { position = new Vector3(position.x + x, position.y + y, position.z + z); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Player.Later(time, this, () => Player.Call(this, methodName), methodName); }

		public void CancelInvoke(string methodName) { Player.Cancel(this, methodName); }

		public static void print(object message) { Player.Log(message.ToString()); }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) { Player.Log("play " + clip.name + " at volume " + volume); }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation, PlayMode mode) { Player.Log("animation " + gameObject.name + " plays " + animation); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Player.Log("draw " + image.name + " " + position);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static bool showCursor = true;
	}

	/// <summary>What the host gives for the current frame: a key, or a touch that is also mouse button 0 and Fire1.</summary>
	public static class Input
	{
		internal static string key;
		internal static Vector3? touch;

		public static Vector3 mousePosition { get { return touch ?? new Vector3(); } }
		public static bool GetKeyDown(string name) { return key == name; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && touch != null; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touch != null; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Player.Step * timeScale; } }
	}

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.next = name; }

		public static void Quit() { Player.Log("quit"); Player.quit = true; }
	}

	public static class Debug
	{
		public static void LogError(object message) { Player.Log("error: " + message); }
	}

	/// <summary>The host's side of the engine: scenes by name, frames, input, collisions and the log.</summary>
	public static class Player
	{
		public const float Step = 0.02f;
		/// <summary>Scene builders by name, as Unity's build settings list the scenes.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>What a player would see or hear; a line repeated is kept once with its count.</summary>
		public static readonly List<string> log = new List<string>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string next;
		static readonly List<(double due, MonoBehaviour owner, Action act, string method)> timers = new List<(double, MonoBehaviour, Action, string)>();
		static double clock;
		static string last;
		static int repeats;

		/// <summary>The objects of the loaded scene, shown or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>Starts the game afresh, as a new run of the app, at the named scene.</summary>
		public static void Start(string scene)
		{
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Screen.showCursor = true;
			quit = false;
			log.Clear();
			Load(scene);
		}

		/// <summary>An object kept by a scene that runs only once copied.</summary>
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			objects.Remove(prefab);
			return prefab;
		}

		public static void Log(string line)
		{
			if (log.Count > 0 && line == last)
				log[log.Count - 1] = line + " (x" + ++repeats + ")";
			else
			{
				log.Add(line);
				last = line;
				repeats = 1;
			}
		}

		/// <summary>One frame with the given input: Awake, Start, Update, OnGUI, the timers due, then a level load.</summary>
		public static void Frame(string key = null, Vector3? touch = null)
		{
			Input.key = key;
			Input.touch = touch;
			foreach (var b in Behaviours())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in Behaviours())
				if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var name in new[] { "Update", "OnGUI" })
				foreach (var b in Behaviours())
					if (b.enabled && b.started && b.gameObject.active && b.gameObject.alive) Call(b, name);
			Input.key = null;
			Input.touch = null;
			clock += Step * Time.timeScale;
			for (var due = Due(); due != null; due = Due())
			{
				timers.Remove(due.Value);
				due.Value.act();
			}
			if (next != null) Load(next);
		}

		/// <summary>Physics' part: each object is told it hit the other.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			Send(a, "OnCollisionEnter", new Collision(b));
			Send(b, "OnCollisionEnter", new Collision(a));
		}

		static void Load(string scene)
		{
			foreach (var o in objects) o.alive = false;
			objects.Clear();
			timers.Clear();
			next = null;
			Application.loadedLevelName = scene;
			Log("load " + scene);
			scenes[scene]();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static (double due, MonoBehaviour owner, Action act, string method)? Due()
		{
			var due = timers.Where(t => t.due <= clock + 1e-4).OrderBy(t => t.due).ToList();
			return due.Count > 0 ? due[0] : null;
		}

		internal static void Later(float time, MonoBehaviour owner, Action act, string method = null) { timers.Add((clock + time, owner, act, method)); }

		internal static void Cancel(MonoBehaviour owner, string method) { timers.RemoveAll(t => t.owner == owner && t.method == method); }

		internal static void Remove(GameObject o)
		{
			if (!o.alive) return;
			o.alive = false;
			objects.Remove(o);
			timers.RemoveAll(t => t.owner != null && t.owner.gameObject == o);
			Log("destroy " + o.name);
		}

		internal static void Send(GameObject o, string method, params object[] args)
		{
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
		}

		/// <summary>Calls a message by name, public or not; an exception is logged, as Unity's console shows it.</summary>
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Log("error: " + e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + method); }
		}
	}
}
