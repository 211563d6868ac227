// Stand-in for the Unity engine: the host's side, which Unity's player would be. Scenes are registered as code that builds
// them; the host loads them, takes keys and the mouse, and runs frames of 1/60 s that call the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1 / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly List<(Func<string, bool> named, Action<string> build)> scenes = new List<(Func<string, bool>, Action<string>)>();
		internal static string sceneName = "", nextScene;
		internal static float time;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static bool clicked;
		static Vector2 mouse;
		static BoxCollider2D hover;

		// What was written to the console: messages, sounds and scene loads.
		public static readonly List<string> Log = new List<string>();

		public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;
		public static string State(Animator animator) => animator.state;

		internal static void Say(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		public static void AddScene(Func<string, bool> named, Action<string> build) => scenes.Add((named, build));

		// Replaces every object but those kept by DontDestroyOnLoad with the scene's own; they wake in the next frame.
		public static void LoadScene(string name)
		{
			Action<string> build = scenes.FirstOrDefault(s => s.named(name)).build;
			if (build == null)
			{
				Say($"Scene '{name}' couldn't be loaded");
				return;
			}
			foreach (GameObject gone in objects.Where(o => !Root(o).kept).ToList()) Remove(gone);
			sceneName = name;
			Say("scene: " + name);
			build(name);
		}

		// Takes an object and its children out of the scene, as a prefab that only Instantiate uses.
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
		}

		public static void Press(KeyCode key)
		{
			Input.held.Add(key);
			pressed.Add(key);
		}

		public static void Release(KeyCode key)
		{
			Input.held.Remove(key);
			released.Add(key);
		}

		public static void Mouse(float x, float y) => mouse = new Vector2(x, y);

		public static void Click() => clicked = true;

		public static void Run(int frames)
		{
			for (int frame = 0; frame < frames; frame++)
			{
				time += FrameTime;
				Input.down.Clear(); Input.down.UnionWith(pressed); pressed.Clear();
				Input.up.Clear(); Input.up.UnionWith(released); released.Clear();
				Input.mouseDown = clicked; clicked = false;

				Awake(objects.ToList());
				List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour b in behaviours.Where(b => Runs(b) && !b.started)) { b.started = true; b.Send("Start"); }
				MouseMessages();
				foreach (MonoBehaviour b in behaviours.Where(b => Runs(b) && b.started)) b.Send("Update");
				foreach (Animator animator in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()))
				{
					animator.played = animator.next == null || animator.next == animator.state ? animator.played + Time.deltaTime : 0;
					animator.state = animator.next ?? animator.state;
					animator.next = null;
				}
				foreach (MonoBehaviour b in behaviours.Where(b => Runs(b) && b.started)) b.Send("LateUpdate");
				foreach (GameObject gone in toDestroy.ToList()) Remove(gone);
				toDestroy.Clear();
				if (nextScene != null)
				{
					string name = nextScene;
					nextScene = null;
					LoadScene(name);
				}
			}
		}

		// Clears everything between runs: objects, scenes, input, prefs, time, the frame time and the console's log.
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList()) Remove(o);
			scenes.Clear();
			toDestroy.Clear();
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			pressed.Clear();
			released.Clear();
			clicked = false;
			mouse = default;
			hover = null;
			Log.Clear();
			sceneName = "";
			nextScene = null;
			time = 0;
			FrameTime = 1 / 60f;
			Time.timeScale = 1;
			Cursor.visible = true;
		}

		static bool Runs(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

		internal static void Awake(IEnumerable<GameObject> woken)
		{
			foreach (MonoBehaviour b in woken.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!b.awoken && !b.destroyed)
				{
					b.awoken = true;
					b.Send("Awake");
				}
			}
		}

		// The nearest collider under the mouse gets OnMouseExit/OnMouseEnter when it changes, and OnMouseDown on a click.
		static void MouseMessages()
		{
			BoxCollider2D under = Physics2D.Colliders(~0).Where(c => c.Contains(mouse)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			if (under != hover)
			{
				if (hover) Send(hover, "OnMouseExit");
				hover = under;
				if (under) Send(under, "OnMouseEnter");
			}
			// Unity also sends OnMouseOver, OnMouseUp and OnMouseDrag, but this host never does.
			if (under && Input.mouseDown) Send(under, "OnMouseDown");
		}

		static void Send(Component target, string message)
		{
			foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message);
		}

		static void Remove(GameObject gone)
		{
			foreach (Transform child in gone.transform.children.ToList()) Remove(child.gameObject);
			gone.transform.parent?.children.Remove(gone.transform);
			objects.Remove(gone);
			gone.destroyed = true;
			foreach (Component c in gone.components) c.destroyed = true;
		}
	}
}
