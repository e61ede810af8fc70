using UnityEngine;

/// <summary>
/// SimonKeyboard wires this AudioPlay with the game manager and a 1-based id.
/// </summary>
public class SimonKey : MonoBehaviour {
	public AudioPlay audioPlayScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
