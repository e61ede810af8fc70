// Stand-in for the Unity engine: its plain types, input, camera, physics, lights, audio, animator,
// storage, application and scenes, each doing the little that the game's scripts ask of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green => new Color(0, 1, 0);
		public static Color cyan => new Color(0, 1, 1);
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static float value => (float)random.NextDouble();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	// Set by the host for the next frame, cleared after it.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool multiTouchEnabled;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>
		/// Ignores which button is asked for; Unity reports each mouse button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseHeld;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// A plain orthographic projection from the camera's position, looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// Returns the first live camera, where Unity picks the enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Live<Camera>().FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position + new Vector3((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
			(p.y / Screen.height - 0.5f) * 2 * orthographicSize), new Vector3(0, 0, 1));

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Rays here run along +z, as Camera casts them; boxes are axis-aligned.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
				foreach (BoxCollider box in g.GetComponents<BoxCollider>()) {
					Vector3 p = g.transform.position, s = g.transform.localScale;
					float distance = p.z - box.size.z * s.z / 2 - ray.origin.z;
					if (Math.Abs(ray.origin.x - p.x) <= box.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y * s.y / 2
						&& distance >= 0 && distance <= maxDistance) {
						maxDistance = distance;
						hit.transform = g.transform;
					}
				}
			return hit.transform != null;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
		/// <summary>
		/// An unknown name is given the next free layer number here; Unity returns -1 for it.
		/// </summary>
		public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int l) ? l : layers[layerName] = layers.Count;
		public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>
		/// Channels and stream are ignored and no sample data is kept, only the length in seconds.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// The device's speaker: Play prints what it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		bool playing, paused;
		public bool isPlaying => playing;

		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0;
			paused = false;
			playing = true;
			Debug.Log(name + " plays " + clip.name);
		}

		public void Pause() { paused = playing; playing = false; }
		public void Stop() { playing = paused = false; time = 0; }
		internal void Advance(float dt) { if (playing && (time += dt) >= clip.length) Stop(); }
	}

	// A plain state machine: a trigger enters the state the controller names for it, or the trigger's own name.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state = "Idle";
		public float normalizedTime;
		public Dictionary<string, string> controller = new Dictionary<string, string>();
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			state = controller.TryGetValue(name, out string s) ? s : name;
			normalizedTime = 0;
		}

		public void SetBool(string name, bool value) => bools[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };

		internal void Advance(float dt)
		{
			normalizedTime += dt * speed;
			foreach (StateMachineBehaviour b in behaviours) Engine.Try(() => b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0));
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => name == state;
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// The device's storage, kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; Debug.Log("PlayerPrefs " + key + " = " + value); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal string sceneName;

		internal void Step()
		{
			progress = 0.9f;
			if (!allowSceneActivation) return;
			Engine.loads.Remove(this);
			SceneManagement.SceneManager.LoadScene(sceneName);
			progress = 1;
			isDone = true;
		}
	}

	public static class GUI
	{
		// While the mouse button is held inside the rect (GUI y runs down), the value follows the mouse along it.
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (Input.mouseHeld && x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height)
				value = leftValue + (rightValue - leftValue) * (x - r.x) / r.width;
			return value;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Destroys the current scene and builds the new one at once, throwing for an unregistered
		/// name; Unity completes the load in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject g in Engine.scene) Object.Destroy(g);
			Engine.scene.Clear();
			Engine.scenes[sceneName]();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName };
			Engine.loads.Add(op);
			return op;
		}
	}
}
