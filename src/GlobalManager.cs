/*
 * On Android, the back (Escape) key quits only if pressed twice within one second; the first press
 * shows a toast and records its time.
 */
using UnityEngine;

public class GlobalManager : MonoBehaviour {

	private float timestamp = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
	    {
	        Back();
	    }
	}

	void Back(){
		if ((Time.time - timestamp) < 1.0f)
        {
            Application.Quit();
        }else{
            timestamp = Time.time;
            ShowToastScript.Inst.showToastOnUiThread("Presione ATRÁS otra vez para salir");
        }
	}

}
