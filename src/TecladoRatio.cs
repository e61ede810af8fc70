/*
 * Sets a uniform scale from the camera aspect at start; an aspect of 1.5 gives about 0.934.
 */
using UnityEngine;

public class TecladoRatio : MonoBehaviour {
	public Camera cam;

	// Use this for initialization
	void Start () {		
		float aspect = cam.aspect;
		float y = (aspect * 1.543f) + 0.0216f;
		y *= 0.4f;
		Vector3 scale = new Vector3 (y, y, y);
		transform.localScale = scale;
	}
}
