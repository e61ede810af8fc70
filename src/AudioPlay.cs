/*
 * Plays the key's AudioSource. onPress also marks the key pressed and reports its id to the game
 * manager, which must be set first. play ignores its note.
 */
using UnityEngine;

public class AudioPlay : MonoBehaviour {
	private SimonGameManager gameManager;
	private int id;

	public bool pressed { get; private set; }

	public void setGameManager(SimonGameManager gameManager)
	{
		this.gameManager = gameManager;
	}

	public void setId(int id)
	{
		this.id = id;
	}

	public void onPress()
	{
		pressed = true;
		GetComponent<AudioSource> ().Play ();
		gameManager.playerPlays (id);
	}

	public void onRelease()
	{
		pressed = false;
	}

	public void play(int note)
	{
		GetComponent<AudioSource> ().Play ();
	}
}
