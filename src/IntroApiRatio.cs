/*
 * Once at Start, scales this object on each axis in proportion to the camera's aspect ratio, times
 * 0.8.
 */
using UnityEngine;

public class IntroApiRatio : MonoBehaviour {

	public Camera cam;

	// Use this for initialization
	void Start () {

		float x = 21.43232f * cam.aspect * 0.8f;
		float y = 9.622109f * cam.aspect * 0.8f;
		float z = 8.444009f * cam.aspect * 0.8f;

		Vector3 ls = new Vector3(x, y, z);
		transform.localScale = ls;


	}
	
}
