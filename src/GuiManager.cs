/*
 * Switches between GUI screens, each tied to a GUI camera pose and a CameraManager path index.
 * gotoGui looks a screen up by id, activates it, sends the game camera to that screen's path
 * position and tweens the GUI camera to its camPosition, then records the id that
 * showCharacterSelection checks. Start snaps the GUI camera to the "start" screen, and Update
 * moves to "game" once splashDelay counts down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GuiManager : MonoBehaviour {


	public SimonGameManager gameManager;

	public CameraManager gameCameraManager;
	public Transform GuiCameraTransform;
	public Transform GuiCameraLookatTransform;
	public GuiScreen[] GuiScreens;

	private bool onTransition;
	
	[System.Serializable]
	public class GuiScreen
	{
	  	public string id;
	  	public int gameCameraPos;
	  	public GameObject screen;
	  	public Transform camPosition;
	  	public Transform camLookAt;
	  	
	}

	private string currentGuiId = "start";

	public iTween.EaseType Easing;


	public float splashDelay = 2f;
	public float TweenTime = 2f;

	// Use this for initialization
	void Start () {
		
		// Keeps the device screen from dimming while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		setGui(currentGuiId);


		

	}
	
	// Update is called once per frame
	void Update () {

		if(splashDelay > 0f){
			
			splashDelay -= Time.deltaTime;
			// Fires once, since splashDelay stays at or below zero afterwards and the outer check
			// then fails.
			if(splashDelay <= 0f){
				gotoGui("game", 1, Easing);	
			}		
		}

		
		

	}

	bool hasDayGift()
	{
		return false;
	}


	public void setGui(string id){
		GuiScreen scr = getGuiScreen(id);
		
		
		GuiCameraTransform.transform.position =  scr.camPosition.position;

		
		
	}


	public void gotoGui(string id,  iTween.EaseType easetype  = iTween.EaseType.easeInOutQuad){
		gotoGui(id, -1, easetype);
	}

	public void gotoGui(string id){
		gotoGui(id, -1, iTween.EaseType.easeInOutQuad);
	}

	public void gotoGui(string id,  float time, iTween.EaseType easetype = iTween.EaseType.easeInOutQuad){

		GuiScreen scr = getGuiScreen(id);

		// Unknown ids are ignored, leaving screens and cameras unchanged.
		if(scr == null){
			return;
		}

		scr.screen.SetActive(true);
		
		
		gameCameraManager.gotoPosition(scr.gameCameraPos, time);	
		
	    // oncomplete names a method iTween sends to the moved GUI camera object when the tween
	    // ends.
	    iTween.MoveTo(GuiCameraTransform.gameObject, iTween.Hash("position", scr.camPosition , "time", time, "easetype", easetype, "oncomplete", "onMovementComplete", "looktime", TweenTime));


		onTransition = true;

		currentGuiId = id;
		


		
	}


	

	GuiScreen getGuiScreen(string id){
		
		for(int x=0;x < GuiScreens.Length; x++){
			// The first screen with a matching id wins, so a later duplicate id is never returned.
			if(GuiScreens[x].id.Equals(id)){
				return GuiScreens[x];
			}
		}

		return null;
	}

	public bool showCharacterSelection()
	{
		// True only while "home" is the current screen.
		if(!currentGuiId.Equals("home"))
		{
			return false;
		}
		else 
		{
			return true;
		}
	}



}
