/*
 * Shows a loading screen while the named scene loads in the background. The first Update starts
 * DelayLoad, which launches the async load with activation held back, a minimum-display timer and
 * an animated "CARGANDO" label. Once loading reaches 90% and minShowTime seconds have passed,
 * LoadLevel triggers "Reverse" on both animators, and Update lets the scene activate when this
 * object's "MundoOutro" state has played to its end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadManager : MonoBehaviour {

	private AsyncOperation op;
	public Text cargandoText;
	public string sceneNameToLoad;

	private string actualText = "CARGANDO";
	private string finalText = "CARGANDO...";
	private float delay = 1f ;

	private bool minTimeExpired;

	public Animator textCargando;

	private int minShowTime = 3;

	private bool isLoading;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isLoading){
			isLoading = true;
			StartCoroutine(DelayLoad(0f));
		}

		if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MundoOutro")){

			// normalizedTime reaches 1 when the state's first full play-through completes.
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime  >= 1){

				op.allowSceneActivation = true;

			}

		}

	}

	IEnumerator LoadLevel(){


		
		this.op = SceneManager.LoadSceneAsync(sceneNameToLoad); 

		op.allowSceneActivation = false;

		// With activation held back Unity stops progress at 0.9 and isDone stays false, so the 0.9
		// check ends the wait; && binds before ||, so the minimum time must also have passed.
		while(!op.isDone && op.progress < 0.9f || minTimeExpired == false){
			
			
			

			yield return new WaitForEndOfFrame();
		}

		
		
		GetComponent<Animator>().SetTrigger("Reverse");
		textCargando.SetTrigger("Reverse");


	}

	IEnumerator WaitForMinTime(){

	    yield return new WaitForSeconds(minShowTime);

		minTimeExpired = true;
		
	}


	IEnumerator WriteCargando(){
		while(true){

			// After three dots the label resets, so it shows "CARGANDO.", "CARGANDO..",
			// "CARGANDO..." and then "CARGANDO." again.
			if(actualText.Equals(finalText)){
				actualText = "CARGANDO";
			}

			yield return new WaitForSeconds(delay);
			actualText = actualText + ".";

			cargandoText.text = actualText;

		}
	
	
	}


	IEnumerator DelayLoad(float seconds){

	    yield return new WaitForSeconds(seconds);

		StartCoroutine(LoadLevel());
		StartCoroutine(WaitForMinTime());
		StartCoroutine(WriteCargando());
		
		
    	

	}

}
