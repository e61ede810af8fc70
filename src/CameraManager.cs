/*
 * Moves a camera and a look-at target along two iTween paths in step, both placed by one shared
 * path percentage. Start puts both at targetPosition; gotoPosition records the current percentage
 * as the start and takes a new target from cameraPositions. Update then advances a timer, eases
 * it, lerps the percentage and places both objects on their paths. While moving, the camera faces
 * either a point slightly ahead on its own path or the look-at transform.
 */
using UnityEngine;
using DG.Tweening;


public class CameraManager : MonoBehaviour {
	
	/// <summary>
	/// Path percentages (0 to 1 along cameraPath and lookAtPath) that gotoPosition selects by
	/// index.
	/// </summary>
	public float[] cameraPositions;
	public float transitionTime;
	private float transitionTimer;
	private float prevtPosition;
	private float currentPosition;
	public float targetPosition;
	
	
	
	public Transform cameraTransform;
	public Transform[] cameraPath;
	public bool lookAtCameraPath = false;
	public Transform[] lookAtPath;
	public Transform lookAtTransform;
	
	private bool moving = false;
	private float movementPercent;
	
	

	public float defaultTransitionTime = .3f;

	public CEasings.Functions Easing;



	// Use this for initialization
	void Start () {
		
		currentPosition = targetPosition;
		
		//Init Position
		iTween.PutOnPath(this.cameraTransform.gameObject, cameraPath, currentPosition);
		
		//Init LookAt
		iTween.PutOnPath(this.lookAtTransform.gameObject, lookAtPath, currentPosition);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(moving){
			transitionTimer += Time.deltaTime;			
			float percentage = CEasings.Interpolate(transitionTimer/transitionTime, Easing);
			currentPosition = Mathf.Lerp(prevtPosition, targetPosition, percentage);


			// Stops on the first frame the timer passes transitionTime, but that frame's position
			// is still applied below.
			if(transitionTimer > transitionTime)
				moving = false;
		
		
		
			//Position
			iTween.PutOnPath(this.cameraTransform.gameObject, cameraPath, currentPosition);
		
			//LookAt
			iTween.PutOnPath(this.lookAtTransform.gameObject, lookAtPath, currentPosition);
		
			if(lookAtCameraPath){
				// Aims 0.05 further along the camera's own path; at 0.5 the camera looks toward
				// the point at 0.55.
				cameraTransform.transform.LookAt(iTween.PointOnPath(cameraPath, currentPosition + 0.05f));
			}else if(lookAtTransform != null){
				cameraTransform.transform.LookAt(lookAtTransform);
			}
			
			
		
		}
		
	}
	
	
	
	public void gotoPosition(int index){
	
		gotoPosition(index, defaultTransitionTime);
		
	}
	
	
	public void gotoPosition(int index, float time){
		// Starting from currentPosition rather than the old target lets a new move begin
		// mid-transition without a jump.
		prevtPosition = currentPosition;
		targetPosition = cameraPositions[index];

		moving = true;
		transitionTimer = 0;
		
	}


	
	void OnDrawGizmos(){
		iTween.DrawPath(cameraPath, Color.green);
		iTween.DrawPath(lookAtPath, Color.cyan);
	}
	
}
