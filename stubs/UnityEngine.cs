// Stand-in for the Unity engine (UnityEngine): a plain object model, scripts' callbacks and coroutines,
// and the host loop (Engine) that the example and the tests drive. Not Unity: no renderer, physics engine or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj)
		{
			// Marks the object dead at once, so it compares equal to null and its OnDestroy runs
			// straight away; Unity defers both to the end of the frame.
			obj.destroyed = true;
			if (obj is GameObject g) {
				foreach (Component c in g.comps) { c.destroyed = true; (c as MonoBehaviour)?.Send("OnDestroy"); }
				foreach (Transform child in g.transform) Destroy(child.gameObject);
			}
		}

		// Copies the object, its children and their components into the scene; references inside the copy point into the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			source.Copy(map, null).name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object copy)) f.SetValue(c, copy);
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>()) b.Send("Awake");
			return (T)map[original];
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public int layer;
		bool active = true;
		internal List<Component> comps = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag: unlike Unity, no OnEnable or OnDisable is sent to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is sent right after the component is added, even on an inactive object; Unity
			// waits until the object is activated.
			var c = new T { gameObject = this };
			comps.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary>
		/// A method that no component has is ignored silently here, whereas Unity's default option
		/// logs an error for it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				b.Send(methodName, value == null ? new object[0] : new[] { value });
		}

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(name) { layer = layer, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.SetParent(parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in comps.Where(c => c != transform)) {
				var n = (Component)c.Clone();
				n.gameObject = g;
				if (n is MonoBehaviour b) b.started = false;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform child in transform) child.gameObject.Copy(map, g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal object Clone() => MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position {
			// Adds the parents' positions only, ignoring their rotation and scale, which Unity
			// applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform p)
		{
			Vector3 keep = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = keep;
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
				(float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public void Rotate(Vector3 axis, float angle) => eulerAngles = eulerAngles + axis * angle;
		/// <summary>
		/// Adds to the Euler angles and ignores relativeTo; Unity composes the rotation in the
		/// given space.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public enum Space { World, Self }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed) throw new NullReferenceException(GetType().Name + " has been destroyed");
			var c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) => routine.done = true;
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Debug.Log(message);

		// Calls the method of that name whose parameters take the arguments, as Unity calls a script's messages.
		internal void Send(string method, params object[] args)
		{
			Type t = GetType();
			if (!methods.TryGetValue((t, method), out MethodInfo[] found))
				methods[(t, method)] = found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == method).ToArray();
			MethodInfo call = found.FirstOrDefault(m => m.GetParameters().Length == args.Length
				&& m.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
			if (call != null) Engine.Try(() => call.Invoke(this, args));
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		float wake;
		int frame = -1;

		internal void Step()
		{
			if (done || frame == Engine.frameCount || Time.time < wake || routine.Current is Coroutine c && !c.done) return;
			frame = Engine.frameCount;
			done = true;
			Engine.Try(() => done = !routine.MoveNext());
			wake = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	// The host loop: called only by the example and the tests.
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly List<GameObject> prefabs = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static int frameCount;
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour b, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static bool mouseWasHeld;

		// Keeps the object and its children out of the scene, for Instantiate to copy.
		public static GameObject Prefab(GameObject g)
		{
			void Remove(Transform t) { scene.Remove(t.gameObject); foreach (Transform c in t) Remove(c); }
			Remove(g.transform);
			prefabs.Add(g);
			return g;
		}

		internal static List<T> Live<T>() where T : Behaviour => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();
		static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Try(Action a)
		{
			try { a(); }
			catch (Exception e) { Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e); }
		}

		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (AsyncOperation op in loads.ToList()) op.Step();
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (Alive(b) && !b.started) { b.started = true; b.Send("Start"); }
			if (Input.mouseHeld && !mouseWasHeld && Camera.main
				&& Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue, -1))
				hit.transform.gameObject.SendMessage("OnMouseDown");
			mouseWasHeld = Input.mouseHeld;
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (Alive(b) && b.started) b.Send("Update");
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (Alive(b) && b.started) b.Send("OnGUI");
			routines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (Coroutine c in routines.ToList()) if (c.owner.gameObject.activeInHierarchy) c.Step();
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(i);
				if (!i.b.destroyed) i.b.Send(i.method);
			}
			foreach (Animator a in Live<Animator>()) a.Advance(dt);
			foreach (AudioSource s in Live<AudioSource>()) s.Advance(dt);
			foreach (GameObject g in scene.Where(g => g.destroyed).ToList()) {
				scene.Remove(g);
				g.transform.SetParent(null);
			}
			foreach (GameObject g in scene) g.comps.RemoveAll(c => c.destroyed);
			Input.touches = new Touch[0];
			Input.mouseHeld = false;
			Input.keysDown.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
