// Stand-in for the Unity engine: sprites, text, animation, sound, camera, time, input and saved preferences.
// There is no renderer or speaker: what would be drawn is kept on the components, and a sound played is written to the console.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour
	{
		internal string state = "", next;
		internal float played;

		// As in Unity, the state asked for is taken in the frame's animation step, after the updates.
		public void Play(string stateName) => next = stateName;

		/// <summary>
		/// The layer and normalized time are ignored here, whereas Unity starts the state at that
		/// time.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) => next = stateName;

		// Every clip here is a placeholder one second long, so the time played is the normalized time.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, played);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public readonly float normalizedTime;

		internal AnimatorStateInfo(string state, float normalizedTime)
		{
			this.state = state;
			this.normalizedTime = normalizedTime;
		}

		public bool IsName(string name) => state == name;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		float playingUntil;

		public bool isPlaying => Host.time < playingUntil;

		/// <summary>
		/// The volume scale is ignored in this stub, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			Host.Say("sound: " + clip.name);
			playingUntil = System.Math.Max(playingUntil, Host.time + clip.length);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5, aspect = 16 / 9f;

		/// <summary>
		/// Takes any camera, whereas Unity's Camera.main needs the MainCamera tag.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, centre.y + (position.y - 0.5f) * 2 * orthographicSize, centre.z + position.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Say(message.ToString());
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float unscaledDeltaTime => Host.FrameTime;
		public static float deltaTime => Host.FrameTime * timeScale;
	}

	public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, B }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseDown;

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool anyKeyDown => down.Count > 0 || mouseDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	// Kept for the run; a key holds one value, and the other type's getter gives its default.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
	}
}
