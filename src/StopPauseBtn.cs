/*
 * When clicked, pauses the songs manager if it is playing and resumes it otherwise, then tells any
 * listeners whether music is now playing.
 */
using UnityEngine;

public class StopPauseBtn : MonoBehaviour {
	public SongsManager songsManager;

	public delegate void MusicBtnPressedHandler(bool isOn);
	public event MusicBtnPressedHandler MusicBtnPressed;

	void OnMouseDown()
	{
		if (songsManager.Playing) {
			songsManager.pause ();
		} else {
			songsManager.resume ();
		}
		if (MusicBtnPressed != null) {
			MusicBtnPressed (songsManager.Playing);
		}
	}
}
