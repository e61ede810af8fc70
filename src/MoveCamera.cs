using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public CameraManager cameraManager;
	public int targetPosition;

	public bool onClick = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a collider on this object to receive clicks, and moves using the camera manager's
	/// default transition time.
	/// </summary>
	void OnMouseDown() {
	     print("asd");
			if(onClick){
				print("asd");
				cameraManager.gotoPosition(targetPosition);

			}
	     
  	}

}
