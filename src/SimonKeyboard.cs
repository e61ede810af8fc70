using UnityEngine;

public class SimonKeyboard : MonoBehaviour {
	public SimonGameManager gameManager;
	public SimonKey[] keys;

	// Use this for initialization
	void Start () {
		for (int i=0;i<keys.Length;i++) {
			keys [i].audioPlayScript.setGameManager (gameManager);
			// 1-based ids match the manager's notes, where 0 means a rest.
			keys [i].audioPlayScript.setId(i+1);
		}
	}

	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// note is a 0-based index below keys.Length.
	/// </summary>
	public void playNote(int note)
	{
		keys [note].audioPlayScript.play (note+1);
	}
}
