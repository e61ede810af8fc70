/*
 * Scales the object linearly from zero up to its Awake-time scale after show, and back down to
 * zero after hide, then deactivates it; each takes time seconds.
 */
using UnityEngine;

public class ScaleShowHide : MonoBehaviour {
	public float time = 0.3f;
	private Vector3 scale;
	private float timer;
	private bool showing;

	void Awake () {
		scale = transform.localScale;
		// Setting timer equal to time keeps Update idle until show or hide resets it to zero.
		timer = time;
	}

	void Update () {
		if (timer < time) {
			timer += Time.deltaTime;
			float p = Mathf.Clamp01 (timer / time);
			transform.localScale = scale * (showing ? p : 1 - p);
			if (!showing && p >= 1) {
				gameObject.SetActive (false);
			}
		}
	}

	public void show()
	{
		showing = true;
		timer = 0;
		transform.localScale = scale * 0;
		gameObject.SetActive (true);
	}

	public void hide()
	{
		showing = false;
		timer = 0;
	}
}
