/*
 * Main loads the first scene, then reads standard input line by line until the engine quits or
 * input ends, and passes each line to Command. Each command fakes player input by setting fields
 * of Input, then advances the engine by whole frames of FrameTime seconds. Objects are looked up
 * by name, first in the live scene and then among prefabs. Bad arguments, bad numbers and missing
 * words are printed as errors; other exceptions leave the loop and end the program.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: does the engine's part. Loads 'Loading', then turns typed commands, one a line, into frames and input.
public static class Program
{
	/// <summary>
	/// Fifty frames per simulated second, so "wait 1" runs 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	public static void Main()
	{
		// The stub's package list starts empty, so only packages added here answer
		// getLaunchIntentForPackage with an Intent; any other package gets null.
		AndroidJavaObject.installedPackages.Add("com.google.android.youtube");
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start()
	{
		Application.platform = RuntimePlatform.Android;
		// Both builders are registered before any load, because the Loading scene's LoadManager is
		// set to load "Main" by this name.
		Engine.scenes["Loading"] = Scenes.Loading;
		Engine.scenes["Main"] = Scenes.Main;
		SceneManager.LoadScene("Loading");
	}

	public static void Run(float seconds)
	{
		// The frame count is re-evaluated on each pass and quitting stops the loop early; for
		// example, 1 second divided by 0.02 gives 50 frames.
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) Engine.Frame(FrameTime);
	}

	/// <summary>
	/// If several objects share a name, the first match wins, and a scene object hides a prefab of
	/// the same name; no match throws, and Command catches it.
	/// </summary>
	public static GameObject Find(string name)
		=> Engine.scene.Concat(Engine.prefabs).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

	/// <summary>
	/// Touch and click aim at the object's world position as the main camera projects it, and only
	/// x and y of the result are used.
	/// </summary>
	static Vector3 Seen(string name) => Camera.main.WorldToScreenPoint(Find(name).transform.position);

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Command(string line)
	{
		// Repeated spaces are dropped, so a blank or all-space line does nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
				case "wait": Run(Number(w[1])); break;
				// The key name must match a KeyCode member exactly; one frame is run so the key is
				// seen while it is down.
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); Engine.Frame(FrameTime); break;
				case "touch":
					Vector3 p = Seen(w[1]);
					// Two frames at the same point, Began and then Ended, make a tap.
					foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
						Input.touches = new[] { new Touch { phase = phase, position = new Vector2(p.x, p.y) } };
						Engine.Frame(FrameTime);
					}
					break;
				case "click": Mouse(Seen(w[1])); break;
				case "mouse": Mouse(new Vector3(Number(w[1]), Number(w[2]))); break;
				case "call": Call(w[1], w[2], w.Length > 3 ? Argument(w[3]) : null); break;
				case "show":
					if (w.Length > 1) Show(Find(w[1]));
					else foreach (GameObject g in Engine.scene.Where(g => g.transform.parent == null)) Tree(g.transform, "");
					break;
				default: Console.WriteLine("unknown command: " + w[0] + " (wait S, key K, touch NAME, click NAME, mouse X Y, call NAME METHOD [ARG], show [NAME])"); break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("error: " + e.Message);
		}
	}

	// SendMessage to the object; a static class of the game (AppUtils) is called directly and its answer printed.
	static void Call(string name, string method, object arg)
	{
		// Reflection reports a static class as abstract, so any type that is missing or not
		// abstract is treated as an object name instead.
		Type type = typeof(AppUtils).Assembly.GetType(name);
		if (type == null || !type.IsAbstract) {
			Find(name).SendMessage(method, arg);
			return;
		}
		// With no ARG the method is invoked with no arguments; with one, it gets that single
		// argument.
		object answer = (type.GetMethod(method) ?? throw new ArgumentException("no method " + method)).Invoke(null, arg == null ? null : new[] { arg });
		if (answer != null) Console.WriteLine(answer);
	}

	static void Mouse(Vector3 at)
	{
		// The position is set before the button is marked held, so the one frame sees both.
		Input.mousePosition = at;
		Input.mouseHeld = true;
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Each word is tried as an int, then as a float, then as an object name, and otherwise passed
	/// as text: "3" gives 3, "0.5" gives 0.5f, and "Robot" gives that object if it exists.
	/// </summary>
	static object Argument(string s) => int.TryParse(s, out int i) ? i
		: float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f
		: Engine.scene.Concat(Engine.prefabs).FirstOrDefault(g => g.name == s) ?? (object)s;

	static void Tree(Transform t, string indent)
	{
		Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? " " : " (inactive) ") + t.position);
		// Each level of depth adds two spaces of indent.
		foreach (Transform child in t) Tree(child, indent + "  ");
	}

	/// <summary>
	/// Only public fields and properties without indexes are listed, because GetValue needs index
	/// arguments; members from Component, Object and MonoBehaviour are skipped.
	/// </summary>
	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + (g.activeSelf ? " active" : " inactive") + ", layer " + g.layer);
		foreach (Component c in g.GetComponents<Component>()) {
			Console.WriteLine("  " + c.GetType().Name);
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
				if (m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(MonoBehaviour)
					&& (m is FieldInfo || m is PropertyInfo pi && pi.GetIndexParameters().Length == 0))
					Console.WriteLine("    " + m.Name + " = " + Text(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
		}
	}

	/// <summary>
	/// Strings and Unity objects are matched before IEnumerable, because a string would otherwise
	/// print as a list of characters and a Transform as a list of its children.
	/// </summary>
	static string Text(object v) => v switch {
		null => "null",
		string s => s,
		UnityEngine.Object o => o.ToString(),
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
		_ => v.ToString()
	};
}
