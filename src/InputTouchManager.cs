using UnityEngine;
using System.Collections.Generic;

public class InputTouchManager : MonoBehaviour {

	public Camera camera;
	private List<AudioPlay> touchedLastFrame = new List<AudioPlay>();

	public bool allowMouseTouch = false;

	// Use this for initialization
	void Start () {
		// enable/disable multi-touch

		Input.multiTouchEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	    // Built fresh each frame and compared with last frame's list to turn continuous contact
	    // into press and release events.
	    List<AudioPlay> touchedThisFrame = new List<AudioPlay>();
	    
	    // loop through all touches
	    foreach (Touch touch in Input.touches)
	    {
	        // for each finger, get their unique ID
	        int fingerId = touch.fingerId;
	        
	        // check if the finger is down
	        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
	        {
	            // project the finger into the game world to generate a Raycast
	            
	            Ray castRay = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
	            RaycastHit castHit;
	            
				int layerMask = LayerMask.GetMask("teclas");
	            // Only colliders on the "teclas" layer within 100 units can register as touched.
	            if (Physics.Raycast(castRay, out castHit, 100, layerMask))
	            {
				
					var audioPlay = castHit.transform.GetComponent<AudioPlay>();
	                
					if(audioPlay){
						touchedThisFrame.Add(audioPlay);
					}
	                
	           
	            }
	        }
	        
	        // check if the finger was lifted
	        if (touch.phase == TouchPhase.Ended)
	        {
	            
	            // unlike mouse input, which has a special function for when the mouse / finger is released, touch is treated the same as any other phase
	            // therefore it is up to you to decide at what phase you consider the touch to be "released" and call the relevant functions 
	           
	           
	           Debug.Log("ended");
	           
	        }
	    }
		
		// The mouse path feeds the same list, so mouse and finger contact on one key counts as a
		// single holder.
		if(this.allowMouseTouch && Input.GetMouseButton(0)){
			 Ray castRay = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
	         RaycastHit castHit;
	            
			int layerMask = LayerMask.GetMask("teclas");
	         if (Physics.Raycast(castRay, out castHit, 100, layerMask))
	         {
				
					var audioPlay = castHit.transform.GetComponent<AudioPlay>();
	                
					if(audioPlay){
						touchedThisFrame.Add(audioPlay);
					}
	                
	           
	         }
		}
		
	   
	    // loop through all the objects touched THIS frame
	    
	    foreach (AudioPlay obj in touchedThisFrame)
    	{
        	// an object that was not touched last frame is now pressed
        	if (!touchedLastFrame.Contains(obj))
        	{
					// This fires only on the first frame of contact. Holding or sliding within the
					// same key does not press it again.
					obj.onPress();
        	}
    	}
	
	
    	foreach (AudioPlay obj in touchedLastFrame)
    	{
        	// check through a list of objects touched THIS frame, if any of them dont match the objects from last frame, it can now be counted as released
        	if (!touchedThisFrame.Contains(obj))
        	{
				// A key is released once no finger or mouse ray hits it this frame, including when
				// a finger slides onto another key.
				obj.onRelease();
       		}
    	}

   	 	// the list of touched objects from this frame is now saved for next frame
    	touchedLastFrame = touchedThisFrame;
	}
}
