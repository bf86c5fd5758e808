// Stand-in for the Unity engine (UnityEngine): objects, components, messages, coroutines, time, input and level
// loading, plus the few host calls (Host) with which player/ and the tests run frames. Unity does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool gone => destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.gone;

		public static Object Instantiate(Object original)
		{
			var from = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, from.transform.position, from.transform.rotation);
		}

		/// <summary>Clones the original's object with a shallow copy of each component, active, into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, the clone keeps the original's name without "(Clone)", copies no child
			// objects, and is always active, even when the original is an inactive prefab.
			var from = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(from.name) { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components.Skip(1))
				copy.components.Add(c.CopyTo(copy));
			return original is Component part ? copy.components[from.components.IndexOf(part)] : copy;
		}

		/// <summary>
		/// With no delay, a GameObject leaves the scene at once, in the middle of the frame, while
		/// Unity destroys it after the current update loop.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0)
				Host.later.Add((Host.now + t, obj));
			else if (obj is GameObject g)
				g.Remove();
			else
				obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool active = true;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public Transform transform { get; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		IEnumerable<GameObject> children => Host.scene.Where(g => g.transform.parent == transform).ToArray();

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in children)
				child.SetActiveRecursively(state);
		}

		/// <summary>Calls the named method on each script of this object, with the value if it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script takes is dropped silently here, while Unity by default
			// reports an error for a message with no receiver.
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				script.Call(methodName, value);
		}

		internal void Remove()
		{
			destroyed = true;
			Host.scene.Remove(this);
			foreach (var child in children)
				child.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool gone => destroyed || gameObject.destroyed;

		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Animation animation => gameObject.GetComponent<Animation>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Light light => gameObject.GetComponent<Light>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();

		public Component GetComponent(string type) => gameObject.GetComponent(type);

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour script)
				script.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			co.Step();
			if (!co.done)
				Host.coroutines.Add(co);
			return co;
		}

		public static void print(object message) => Host.log.Add(message?.ToString());

		internal void Call(string method, object value = null)
		{
			// Only public methods are found, while Unity's messages also reach private ones.
			var m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m == null)
				return;
			try
			{
				if (m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
					StartCoroutine_Auto(routine);
			}
			catch (TargetInvocationException e)
			{
				Host.Fail(e.InnerException);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		double until;
		internal long frame;

		internal void Step()
		{
			frame = Host.frames;
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Host.Fail(e);
			}
			until = !done && routine.Current is WaitForSeconds wait ? Host.now + wait.seconds : 0;
		}

		internal bool due => owner.gameObject.active && frame != Host.frames && Host.now >= until - 1e-6;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time => (float)Host.now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(string name) => Host.keys.Contains(name);
		public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
		public static Vector3 mousePosition => new Vector3(Host.mouse.x, Screen.height - Host.mouse.y, 0);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Host.level = name;
	}

	public static class QualitySettings
	{
		static int level;

		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	/// <summary>What one GUI call drew: rectangle in screen pixels, text or texture name, rotation in degrees.</summary>
	public record Draw(string kind, Rect rect, string text, float angle);

	/// <summary>The host's side of the engine: the scene, the log, the frame loop and the player's input.</summary>
	public static class Host
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly List<string> log = new List<string>();
		public static readonly List<Draw> draws = new List<Draw>();
		/// <summary>Builds the named level's objects; Application.LoadLevel calls it at the end of the frame.</summary>
		public static Action<string> builder;

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(double at, Object obj)> later = new List<(double, Object)>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static double now;
		internal static long frames;
		internal static HashSet<string> keys = new HashSet<string>(), pressed = new HashSet<string>();
		internal static Vector2 mouse;
		internal static bool mouseDown, clicked, guiClick;
		internal static string typed, typing, level;

		/// <summary>Starts afresh: an empty scene, time 0, no input.</summary>
		public static void Reset()
		{
			Clear();
			log.Clear();
			draws.Clear();
			axes.Clear();
			pressed.Clear();
			now = 0;
			Time.timeScale = 1;
			clicked = false;
			typing = level = null;
		}

		static void Clear()
		{
			foreach (var g in scene.ToArray())
				g.Remove();
			coroutines.Clear();
			later.Clear();
		}

		public static void Press(string key) => pressed.Add(key);
		public static void Axis(string name, float value) => axes[name] = value;
		public static void Type(string text) => typing = text;

		/// <summary>Moves the mouse to x, y in screen pixels from the top left, and clicks there if asked.</summary>
		public static void Mouse(float x, float y, bool click)
		{
			mouse = new Vector2(x, y);
			clicked |= click;
		}

		internal static void Fail(Exception e) => log.Add($"exception {e.GetType().Name}: {e.Message}");

		// Start goes once to each script not yet started, before its first Update; the other messages to started ones.
		static void Each(string message, bool starting = false)
		{
			foreach (var g in scene.ToArray())
				foreach (var script in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.active && script.enabled && !script.gone && script.started != starting)
					{
						script.started = true;
						script.Call(message);
					}
		}

		/// <summary>Runs one frame of 0.02 s times Time.timeScale.</summary>
		public static void Frame()
		{
			// Each frame is a fixed 0.02 s and FixedUpdate runs exactly once per frame, while
			// Unity varies deltaTime and may run FixedUpdate zero or several times a frame.
			frames++;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			(keys, pressed) = (pressed, keys);
			pressed.Clear();
			mouseDown = guiClick = clicked;
			clicked = false;
			(typed, typing) = (typing, null);

			// No Awake or OnEnable is ever sent, so Start is the first message a script gets,
			// unlike in Unity.
			Each("Start", true);
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			Each("Update");
			foreach (var co in coroutines.ToArray())
				if (!co.owner.gone && co.due)
					co.Step();
			coroutines.RemoveAll(co => co.done || co.owner.gone);

			draws.Clear();
			GUI.matrix = default;
			Each("OnGUI");
			foreach (var g in scene.Where(g => g.active))
				foreach (var b in g.components.OfType<Behaviour>().Where(b => b.enabled))
					if (b is GUIText text)
						draws.Add(new Draw("GUIText", default, text.text, 0));
					else if (b is GUITexture)
						draws.Add(new Draw("GUITexture", default, b.name, 0));

			foreach (var due in later.Where(d => now >= d.at - 1e-6).ToArray())
			{
				later.Remove(due);
				Object.Destroy(due.obj);
			}
			if (level != null)
			{
				var name = level;
				level = null;
				Clear();
				log.Add("level " + name);
				builder?.Invoke(name);
			}
		}
	}
}
