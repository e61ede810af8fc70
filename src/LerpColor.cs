/*
 * Fades the color of an Image and/or SpriteRenderer on this object between From and To over
 * Duration, eased through CEasings. StartLerp runs From to To and StartLerpReverse To to From;
 * both reset the shared elapsed time, and Update advances whichever flag is set, raising
 * LerpFinishEvent once the eased value reaches 1. Start can launch either direction, after
 * DelayLerp via Invoke or immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpColor : MonoBehaviour {

	// Ссылка на начальный и конечный цвет
	public Color From;
	public Color To;
	// Дополнительные параметры
	private float _elapsed;
	
	public CEasings.Functions Easing;

	private Image _image;
	private SpriteRenderer _sprRenderer;

	private bool _lerping;
	private bool _lerpingReverse;
	public float Duration = 1.25f;
	public bool LerpOnStart = false;
	public bool LerpOnReverse = false;
	public bool UseDelay = true;
	public float DelayLerp = 0f;



	// Эвент, который вызывается при окончании перехода цвета.
	public delegate void OnLerpFinish();
	public OnLerpFinish LerpFinishEvent;

	void Start ()
	{
		_image = GetComponent<Image>();
		_sprRenderer = GetComponent<SpriteRenderer>();

		// With UseDelay on, a fade starts after DelayLerp even when LerpOnStart is false;
		// LerpOnStart matters only without delay.
		if(UseDelay){

			if(LerpOnReverse == false){
				Invoke("StartLerp", DelayLerp);
			}else if(LerpOnReverse == true){
				Invoke("StartLerpReverse", DelayLerp);
			}
			
		}else{

			if(LerpOnStart){
				if(LerpOnReverse == false){
					StartLerp();
				}else if(LerpOnReverse == true){
					StartLerpReverse();
				}
			}


		}
		
	}

	void Update ()
	{
	
	  	if (_lerping)
		{

			

		    _elapsed += Time.deltaTime;

			// Raw progress is elapsed over Duration; 0.625 s into 1.25 s gives 0.5 before easing.
			float percentage = CEasings.Interpolate(_elapsed / Duration, Easing);		    
			
			if (_image != null){

		        _image.color = Color.Lerp (From, To, percentage);
			}

			if (_sprRenderer != null){
		        _sprRenderer.color = Color.Lerp (From, To, percentage);
			}


		    // Completion is checked on the eased value, so the fade ends only once Easing returns
		    // at least 1.
		    if (percentage >= 1.0f)
		    {
		      _lerping = false;	

		      	// Если есть эвент - вызвать его
	    		if (LerpFinishEvent != null) { LerpFinishEvent(); }
		    }
		
		}

		
		if (_lerpingReverse)
		{



			_elapsed += Time.deltaTime;

			float percentage = CEasings.Interpolate(_elapsed / Duration, Easing);		    
			
			if (_image != null){

		        _image.color = Color.Lerp (To, From, percentage);
			}

			if (_sprRenderer != null){
		        _sprRenderer.color = Color.Lerp (To, From, percentage);
			}


		    if (percentage >= 1.0f)
		    {
		      _lerpingReverse = false;	

		      	// Если есть эвент - вызвать его
	    		if (LerpFinishEvent != null) { LerpFinishEvent(); }
		    }
		}
	
	}

	public void StartLerp(){

		// Resetting the time and snapping to From means a restart mid-fade jumps back to the start
		// color instead of continuing.
		_elapsed = 0;
		
		if (_image != null){
		    // Enabling the component here lets a hidden Image or sprite appear as the fade begins.
		    _image.enabled = true;
		    _image.color = From;
		}

		if (_sprRenderer != null){
		    _sprRenderer.enabled = true;
		    _sprRenderer.color = From;
		}


		_lerping = true;


	}


	public void StartLerpReverse(){
		
		_elapsed = 0;
		
		if (_image != null){
		    _image.enabled = true;
		    _image.color = To;
		}

		if (_sprRenderer != null){
		    _sprRenderer.enabled = true;
		    _sprRenderer.color = To;
		}

		_lerpingReverse = true;


	}

}
