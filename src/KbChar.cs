/*
 * Flips between two GameObjects to make a two-frame animation. It freezes on pos1 when the music
 * button turns off and resumes from pos2 when it turns on.
 */
using UnityEngine;

public class KbChar : MonoBehaviour {
	public GameObject pos1;
	public GameObject pos2;
	public float time = 0.5f;
	private float timer;
	private int index;
	private bool animate = true;

	public StopPauseBtn musicButton;

	// Use this for initialization
	void Start () {
		pos2.SetActive (false);
		// The period is jittered by up to ±25%: with time 0.5 it lands between 0.375 and 0.625.
		// The timer starts at a random point, so instances fall out of step.
		time = time + time * (Random.value - 0.5f) / 2f;
		timer = time * Random.value;

		this.musicButton.MusicBtnPressed += OnMusicButtonPressed;
	}
	
	// Update is called once per frame
	void Update () {
		if (animate) {
			timer += Time.deltaTime;
			if (timer > time) {
				timer = 0;
				if (index == 0) {
					index = 1;
					pos2.SetActive (false);
					pos1.SetActive (true);
				} else {
					index = 0;
					pos2.SetActive (true);
					pos1.SetActive (false);
				}
			}
		}
	}

	public void OnMusicButtonPressed( bool isOn )
	{
		if (!isOn)
		{
			animate = false;
			pos1.SetActive (true);
			pos2.SetActive (false);
		} 
		else
		{
			animate = true;
			pos1.SetActive (false);
			pos2.SetActive (true);
		}
	}
}
