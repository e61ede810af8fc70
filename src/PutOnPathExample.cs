/*
 * Lets an on-screen slider place this object at a 0 to 1 percentage along an iTween path, facing
 * 0.05 further along or lookAtPoint, and draws the path in the Scene view.
 */
using UnityEngine;

public class PutOnPathExample : MonoBehaviour {
	
	public Transform[] path;
	public float percentage;
	
	public bool lookAtPath = false;
	
	public Transform lookAtPoint;
	
	void OnGUI () {
		percentage = GUI.HorizontalSlider(new Rect(23,194,204,40), percentage, 0, 1);
		iTween.PutOnPath(this.gameObject, path, percentage);
		
		if(lookAtPath){
			transform.LookAt(iTween.PointOnPath(path, percentage + 0.05f));
		}else if(lookAtPoint != null){
			transform.LookAt(lookAtPoint);
		}
	}
	// Draw the path in the Scene view
	void OnDrawGizmos() {
		iTween.DrawPath(path);
	}
}
