/*
 * Drives a dancing character's Animator. A coroutine fires a random dance trigger, holds it for 5
 * to 10 seconds and repeats while dancing is set, choosing from the current song's triggers when
 * it has any and from the built-in list otherwise. The music button event stops or restarts the
 * loop, and onSongStart switches to a new random dance at once.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CreadorBehaviour : MonoBehaviour {

	private Animator animator;
	private string[] defaultDanceTriggers = new string[]{
		"ymca_dance",
		"wave_hip_hop_dance_1",
		"wave_hip_hop_dance",
		"swing_dancing",
		"samba_dancing_1",
		"chicken_dance",
		"house_dancing",
		"northern_soul_spin_combo",
		"salsa_dancing",
		"samba_dancing"
	};
	private bool dancing = true;
	private float minSeconds = 5.0f;
	private float maxSeconds = 10.0f;
	private float stopMinSeconds;
	private float stopMaxSeconds = 1.0f;
	private Coroutine dancingRoutine;
	private Coroutine stopDancingRoutine;
	private string currentDance = string.Empty;
	
	public StopPauseBtn musicBtn;
	
	private Vector3 originalPosition;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		this.Dance ();

		// musicBtn must be assigned before Start runs, which is why BandManager copies it from the
		// replaced character right after instantiating.
		this.musicBtn.MusicBtnPressed += OnMusicButtonPressed;

		this.originalPosition = new Vector3 (0, 0, 0);
	}

	void OnDestroy () {
		this.musicBtn.MusicBtnPressed -= OnMusicButtonPressed;
	}
	
	private IEnumerator RandomTrigger()
	{
		// The random wait of up to one second keeps several characters from starting in step.
		yield return new WaitForSeconds (UnityEngine.Random.Range(0f, 1f));
		while (dancing) {
			string[] danceTriggers = defaultDanceTriggers;
			if (SongsManager.currentSong != null && SongsManager.currentSong.danceTriggers != null &&
				SongsManager.currentSong.danceTriggers.Length > 0) {
				danceTriggers = SongsManager.currentSong.danceTriggers;
			}
			currentDance = danceTriggers[UnityEngine.Random.Range(0, danceTriggers.Length)];
			SetAnimation(currentDance);
			yield return new WaitForSeconds(UnityEngine.Random.Range(minSeconds, maxSeconds));
			animator.SetBool(currentDance, false);
		}
		this.dancingRoutine = null;
	}

	private void SetAnimation(string trigger)
	{
		if (animator != null) {
			animator.SetTrigger (trigger);
		}
	}

	protected virtual IEnumerator WaitForAnimation( string animName )
	{
		do{
			yield return null;
		} while ( animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime < 1.0f 
		         && ( animator.GetCurrentAnimatorStateInfo( 0 ).IsName( animName ) ) );
	}

	public void Dance()
	{
		this.dancing = true;
		// Cancelling a pending delayed stop means a quick off-then-on press keeps the character
		// dancing.
		if (this.stopDancingRoutine != null) {
			StopCoroutine (this.stopDancingRoutine);
			this.stopDancingRoutine = null;
		}
		this.dancingRoutine = StartCoroutine (RandomTrigger ());
	}

	public void StopDance()
	{
		this.stopDancingRoutine = StartCoroutine (StopDanceRoutine ());
	}
	
	private IEnumerator StopDanceRoutine()
	{
		// stopMinSeconds keeps its default of 0, so the stop lands 0 to 1 second after the press.
		yield return new WaitForSeconds(UnityEngine.Random.Range(stopMinSeconds, stopMaxSeconds));
		// If the loop has already ended, dancingRoutine is null and the character is left as it
		// is.
		if (this.dancingRoutine != null) {
			this.dancing = false;
			StopCoroutine(dancingRoutine);
			this.SetAnimation ("Idle");
		}
	}
	
	public void OnMusicButtonPressed( bool isOn )
	{
		if (!isOn)
		{
			this.StopDance();
		} 
		else
		{
			this.Dance();
		}
	}

	public void SetOriginalPosition()
	{
		transform.position = originalPosition;
	}

	public void onSongStart()
	{
		string[] danceTriggers = this.defaultDanceTriggers;
		if (SongsManager.currentSong != null && SongsManager.currentSong.danceTriggers != null && 
			SongsManager.currentSong.danceTriggers.Length > 0) {
			danceTriggers = SongsManager.currentSong.danceTriggers;
		}
		// The previous dance parameter is cleared before a new one is picked and fired.
		this.animator.SetBool (currentDance, false);
		this.currentDance = danceTriggers [UnityEngine.Random.Range (0, danceTriggers.Length)];
		SetAnimation(currentDance);
	}
}
