/*
 * Plays songs on the attached AudioSource: it starts a random song 3 seconds after load and, when
 * a clip's length has elapsed, moves to a random or the next song depending on random. The static
 * currentSong is read by the characters to choose dance triggers. While playing, it compares the
 * playback time with the song's change windows and changes the avatars' blend.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SongsManager : MonoBehaviour
{
	public List<Song> songs;
	public bool random = true;
	public int index;
	private float nextSongTimer;
	private bool playing;
	public SpotLigthManager spotLigthManager;
	public static Song currentSong;
	public AvatarsManager avatarsManager;
	private bool newBlendSet;
	public GAui songsButtons;
	float startTimer = 3f;
	float introDelay = 3f;
	float defaultBlend = 0.6f;

	void Start()
	{		
		StartCoroutine (EnterButtons ());
	}

	void Update()
	{
		if (startTimer > 0) {
			startTimer -= Time.deltaTime;
			// If a song was started during the first 3 seconds, the automatic random start is
			// skipped.
			if (startTimer <= 0 && !playing) {
				playRandom ();
			}
		}

		if (playing) {
			if (nextSongTimer>0) {
				// The countdown runs only while playing, so pausing also delays the next song.
				nextSongTimer -= Time.deltaTime;
				if (nextSongTimer <= 0) {
					if (random) {
						playRandom ();
					} else {
						next ();
					}
				}
			}
			if (currentSong != null) {
				CurrentTempoController ();
			}

		}
	}

	IEnumerator EnterButtons()
	{
		yield return new WaitForSeconds (introDelay);
		GUIAnimSystem.Instance.MoveIn(songsButtons.transform, true);
	}


	public void CurrentTempoController()
	{
		// Past the window end, SetNextChange is called each frame, but the blend is applied once,
		// because newBlendSet stays true until the time lies inside a window again.
		if (GetComponent<AudioSource> ().time >= currentSong.GetStartChangeTime()
			&& GetComponent<AudioSource> ().time < currentSong.GetEndChangeTime ()) {
			newBlendSet = false;
		} else if (GetComponent<AudioSource> ().time >= currentSong.GetEndChangeTime ()) {			
			currentSong.SetNextChange ();
			if (!newBlendSet) {
				avatarsManager.ChangeCharactersBlend (currentSong.GetNextBlend ());
				newBlendSet = true;
			}
		}
	}

	public void pause()
	{
		GetComponent<AudioSource> ().Pause ();
		playing = false;
	}

	public void resume()
	{
		GetComponent<AudioSource> ().Play ();
		playing = true;
	}

	public void stop()
	{		
		GetComponent<AudioSource> ().Stop ();
		playing = false;
		nextSongTimer = 0;		
		avatarsManager.ChangeCharactersBlend (defaultBlend);
		if (spotLigthManager != null) {
			spotLigthManager.onKey ();
		}
	}

	public void playRandom()
	{
		play (UnityEngine.Random.Range (0, songs.Count));
	}

	public void play(Song song)
	{
		currentSong = song;
		currentSong.ResetTemposIndex ();
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = currentSong.clip;
		GetComponent<AudioSource> ().Play ();
		nextSongTimer = song.clip.length;
		newBlendSet = false;
		playing = true;
		if (spotLigthManager != null) {
			spotLigthManager.onKey ();
		}
		avatarsManager.onSongStart ();
	}

	public void play(int idx)
	{
		index = idx;
		Song song = songs [index];
		play (song);
	}

	public void next()
	{
		int nIndex = index + 1;
		// Wraps from the last song to 0; prev wraps from 0 to the last.
		if (nIndex > songs.Count - 1) {
			nIndex = 0;
		}
		play (nIndex);
	}

	public void prev()
	{
		int nIndex = index - 1;
		if (nIndex < 0) {
			nIndex = songs.Count-1;
		}
		play (nIndex);
		Debug.Log ("pressed prev");
	}

	public bool Playing
	{
		get => this.playing;
	}
}
