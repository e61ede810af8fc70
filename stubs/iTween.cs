// Stand-in for the iTween asset: paths through points, and MoveTo tweens, written from this game's calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }

	Vector3 from, to;
	float time, elapsed;
	EaseType easeType;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the object from where it is to "position" in "time" seconds, eased, then sends "oncomplete" to it.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween running = target.GetComponent<iTween>();
		if (running) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = args["position"] is Transform t ? t.position : (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"] ?? 1f);
		tween.easeType = (EaseType)(args["easetype"] ?? EaseType.easeInOutQuad);
		tween.onComplete = args["oncomplete"] as string;
		if (tween.time <= 0) tween.Update();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		if (easeType == EaseType.easeInOutQuad) p = p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
		transform.position = from + (to - from) * p;
		if (elapsed < time) return;
		Destroy(this);
		if (onComplete != null) gameObject.SendMessage(onComplete);
	}

	// The point at that fraction of a Catmull-Rom curve through every point of the path, the first at 0 and the last at 1.
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		int n = path.Length - 1;
		float f = Math.Clamp(percent, 0, 1) * n;
		int i = Math.Min((int)f, Math.Max(n - 1, 0));
		float u = f - i;
		Vector3 P(int k) => path[Math.Clamp(k, 0, n)].position;
		Vector3 a = P(i - 1), b = P(i), c = P(i + 1), d = P(i + 2);
		return 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * (u * u) + (3 * b - a - 3 * c + d) * (u * u * u));
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent) => target.transform.position = PointOnPath(path, percent);

	// Editor gizmos: nothing is drawn here.
	public static void DrawPath(Transform[] path) { }
	public static void DrawPath(Transform[] path, Color color) { }
}
